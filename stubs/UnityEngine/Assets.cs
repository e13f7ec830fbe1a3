// Stand-in for the engine's assets, render components and attributes (UnityEngine). Nothing is
// drawn: these hold the values the scripts set and read back.
using System;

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
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_pixels = new Color32[width * height]; }
		public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
		public void SetPixels32(Color32[] pixels) { m_pixels = (Color32[])pixels.Clone(); }
		public void Apply() { }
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
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; m_uv = new Vector2[0]; }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;
		public Mesh sharedMesh;
		public Mesh mesh
		{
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
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		internal void CopyFrom(Renderer r) { enabled = r.enabled; m_shared = r.m_shared; sortingOrder = r.sortingOrder; }
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public float depth;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>The debug menu's immediate-mode GUI: a Button or Toggle answers the host's pending click for its label.</summary>
	public static class GUI
	{
		internal static string s_pendingClick;
		public static void Click(string label) { s_pendingClick = label; }
		internal static void Reset() { s_pendingClick = null; }
		internal static void EndFrame() { s_pendingClick = null; }
	}
}
