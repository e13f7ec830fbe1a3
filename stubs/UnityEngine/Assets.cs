// Stand-in for the engine's assets, render components and attributes (UnityEngine). Nothing is
// drawn: these hold the values the scripts set and read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type a) { m_Type0 = a; }
		public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
		public RequireComponent(Type a, Type b, Type c) { m_Type0 = a; m_Type1 = b; m_Type2 = c; }
	}

	public class TextAsset : Object
	{
		public TextAsset() { bytes = new byte[0]; }
		public TextAsset(byte[] data) { bytes = data; }
		public byte[] bytes { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, where Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Color32[] m_pixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Color32[] GetPixels32() { return m_pixels == null ? new Color32[width * height] : (Color32[])m_pixels.Clone(); }
		public void SetPixels32(Color32[] pixels) { m_pixels = (Color32[])pixels.Clone(); }
		public void Apply() { }
		/// <summary>
		/// Any non-empty data counts as a decoded image, and the width, height and pixels stay as
		/// they were. Unity decodes PNG or JPG data, resizes the texture to fit it, and returns
		/// false for data it can't read.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
		/// <summary>
		/// The property name is ignored, so every property shares the one color field. Unity keeps
		/// each named property apart.
		/// </summary>
		public void SetColor(string property, Color c) { color = c; }
		public Color GetColor(string property) { return color; }
	}

	public class Mesh : Object
	{
		Vector2[] m_uv = new Vector2[4];
		public Vector3[] vertices = new Vector3[4];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
		/// <summary>
		/// Colors are kept here, whereas Unity's Clear empties all vertex data, colors included.
		/// </summary>
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; m_uv = new Vector2[0]; }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;
		public Mesh sharedMesh;
		public Mesh mesh
		{
			// Unity's instanced mesh is a full copy of the shared one. Here only vertices and uv
			// are taken, and the vertices array is the shared mesh's own array object, so
			// triangles and colors start empty.
			get { if (m_mesh == null) m_mesh = sharedMesh != null ? new Mesh { vertices = sharedMesh.vertices, uv = sharedMesh.uv } : new Mesh(); return m_mesh; }
			set { m_mesh = value; sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		Material m_shared, m_own;
		public bool enabled = true;
		public int sortingOrder;
		/// <summary>As the engine does, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (m_own == null) { m_own = m_shared != null ? new Material(m_shared) : new Material(); m_shared = m_own; }
				return m_own;
			}
			set { m_own = value; m_shared = value; }
		}
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_own = null; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get { return new[] { m_shared }; } set { sharedMaterial = value.Length > 0 ? value[0] : null; } }
		/// <summary>
		/// Unity's isVisible is true only while some camera renders the renderer. Here it is just
		/// enabled and in an active hierarchy, whatever the cameras see.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>A unit quad under the object's transform.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal void CopyFrom(Renderer r) { enabled = r.enabled; m_shared = r.m_shared; sortingOrder = r.sortingOrder; }
	}

	public class MeshRenderer : Renderer { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }
		public void SetMinMax(Vector3 min, Vector3 max) { center = (min + max) * 0.5f; size = max - min; }
		public void Encapsulate(Bounds other) { SetMinMax(Vector3.Min(min, other.min), Vector3.Max(max, other.max)); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	/// <summary>Text shown in the world; the host's screen dump reads it.</summary>
	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;
		public int fontSize;
		public float characterSize = 1f;
		public Color color = Color.white;
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Values at key times, straight lines between them.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() { keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
		public float Evaluate(float t)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, t));
			return keys[keys.Length - 1].value;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>The world box, from the corners of the local one.</summary>
		public override Bounds bounds
		{
			get { WorldBox(out Vector3 min, out Vector3 max); Bounds b = new Bounds(); b.SetMinMax(min, max); return b; }
		}
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint(corner);
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	/// <summary>Orthographic cameras looking down +z, as the game's are.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				// Unity returns null when no camera carries the MainCamera tag. This falls back to
				// any Camera in the scene.
				return tagged != null ? tagged.GetComponent<Camera>() : (Camera)FindObjectOfType(typeof(Camera));
			}
		}
		public bool orthographic = true;
		public float orthographicSize = 5f;
		float? m_aspect;
		/// <summary>The screen's width over height, unless set.</summary>
		public float aspect { get { return m_aspect ?? pixelWidth / pixelHeight; } set { m_aspect = value; } }
		public float depth;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = ((p.x - Screen.width * rect.x) / pixelWidth - 0.5f) * 2f * orthographicSize * aspect;
			float y = ((p.y - Screen.height * rect.y) / pixelHeight - 0.5f) * 2f * orthographicSize;
			return transform.position + new Vector3(x, y, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position;
			return new Vector3(
				Screen.width * rect.x + (d.x / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth,
				Screen.height * rect.y + (d.y / (2f * orthographicSize) + 0.5f) * pixelHeight,
				d.z);
		}
		/// <summary>
		/// Divides by the whole screen rather than by the camera's pixel rect as Unity does, so the
		/// two agree only when rect covers the full screen.
		/// </summary>
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 WorldToViewportPoint(Vector3 w) { return ScreenToViewportPoint(WorldToScreenPoint(w)); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward); }
	}

	public static class Physics
	{
		/// <summary>Every enabled box collider whose world box holds the ray's x,y, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			var hits = new System.Collections.Generic.List<RaycastHit>();
			foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)o;
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				box.WorldBox(out Vector3 min, out Vector3 max);
				Vector3 o2 = ray.origin;
				// The ray's direction is ignored and only the origin's x and y are tested. Unity
				// casts along the direction and against every collider type, not only boxes.
				if (o2.x < min.x || o2.x > max.x || o2.y < min.y || o2.y > max.y) continue;
				float d = min.z - o2.z;
				if (max.z < o2.z || d > distance) continue;
				hits.Add(new RaycastHit { collider = box, distance = Mathf.Max(d, 0f), point = new Vector3(o2.x, o2.y, Mathf.Max(min.z, o2.z)) });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute;
		/// <summary>Nothing sounds; the clips asked for are counted.</summary>
		public int playCount;
		public AudioClip lastClip;
		public void Play() { lastClip = clip; playCount++; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { lastClip = c; playCount++; }
		public void Stop() { }
		/// <summary>
		/// Always false, so code waiting for a clip to end never sees it playing, and Stop does
		/// nothing. Unity reports true while the source plays.
		/// </summary>
		public bool isPlaying { get { return false; } }
	}

	public class UnityException : System.Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>The immediate-mode controls drawn in OnGUI: a control is clicked by its label, for one frame.</summary>
	public static class GUI
	{
		internal static string s_pendingClick;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>The controls drawn in the last frame, as "label" or "label: on/off".</summary>
		public static readonly List<string> drawn = new List<string>();
		static readonly List<string> s_drawing = new List<string>();
		public static void Click(string label) { s_pendingClick = label; }
		internal static void Reset() { s_pendingClick = null; drawn.Clear(); s_drawing.Clear(); matrix = Matrix4x4.identity; }
		internal static void EndFrame() { s_pendingClick = null; drawn.Clear(); drawn.AddRange(s_drawing); s_drawing.Clear(); matrix = Matrix4x4.identity; }
		internal static bool Draw(string control, string label)
		{
			s_drawing.Add(control);
			if (s_pendingClick != label) return false;
			s_pendingClick = null;
			return true;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return GUI.Draw(text, text); }
		public static bool Toggle(bool value, string text) { return GUI.Draw(text + ": " + (value ? "on" : "off"), text) ? !value : value; }
	}

	/// <summary>The editor's scene drawing aids; nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>A scale, the only transform the game's GUI uses.</summary>
	public struct Matrix4x4
	{
		public Vector3 scale;
		public static Matrix4x4 identity { get { return new Matrix4x4 { scale = Vector3.one }; } }
		public static Matrix4x4 Scale(Vector3 v) { return new Matrix4x4 { scale = v }; }
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) { return new Matrix4x4 { scale = Vector3.Scale(a.scale, b.scale) }; }
	}
}
