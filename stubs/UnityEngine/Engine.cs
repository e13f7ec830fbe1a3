// The engine stand-in's own loop, in place of the engine's player: scene registry, lifecycle calls
// by method name, fixed-step frames, Invoke, coroutines, Destroy, Instantiate and level loading.
// The host and the tests drive it; the game's scripts reach it only through the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> s_scene = new List<GameObject>();
		static readonly Dictionary<string, Action> s_levels = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<(Object obj, float time)> s_destroyQueue = new List<(Object, float)>();
		static List<MonoBehaviour> s_pendingAwake;
		static string s_pendingLevel;
		static bool s_inFrame;

		/// <summary>While true, new GameObjects are prefabs: templates that never run.</summary>
		public static bool BuildingPrefab { get; private set; }

		/// <summary>Empties the scene and the registries and sets the clock back to zero.</summary>
		public static void Reset()
		{
			// The program quits: its objects are told, as the engine tells them when it quits.
			foreach (GameObject go in s_scene.ToArray())
				if (go.transform.m_parent == null) DestroyNow(go);
			// Unlike the engine, which sends OnApplicationQuit before it quits, this sends that
			// message to nothing: the roots destroyed above get only OnDisable and OnDestroy, and
			// whatever is left is then marked destroyed without any call.
			foreach (GameObject go in s_scene.ToArray())
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_scene.Clear();
			s_levels.Clear();
			s_destroyQueue.Clear();
			s_invokes.Clear();
			s_coroutines.Clear();
			s_pendingAwake = null;
			s_nativeMessages.Clear();
			s_pendingLevel = null;
			s_inFrame = false;
			BuildingPrefab = false;
			Time.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
		}

		public static void RegisterLevel(string name, Action builder) { s_levels[name] = builder; }

		/// <summary>Builds a prefab: the objects the builder makes stay out of the scene.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build = null)
		{
			bool was = BuildingPrefab;
			BuildingPrefab = true;
			try
			{
				GameObject go = new GameObject(name);
				build?.Invoke(go);
				return go;
			}
			finally { BuildingPrefab = was; }
		}

		internal static void Register(GameObject go) { s_scene.Add(go); }
		public static IEnumerable<GameObject> SceneObjects() { return s_scene.Where(go => !go.m_destroyed).ToArray(); }

		// ---- lifecycle ----

		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Find(Type type, string name, int args)
		{
			if (s_methods.TryGetValue((type, name + args), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethod);
			s_methods[(type, name + args)] = m;
			return m;
		}
		static object Run(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m == null) return false;
			object r = Run(mb, m, null);
			if (r is IEnumerator e && mb) mb.StartCoroutine(e);
			return true;
		}
		internal static object CallReturning(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name, value == null ? 0 : 1) ?? Find(mb.GetType(), name, 1);
			if (m == null) return null;
			return Run(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
		}
		internal static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name, 1);
			if (m == null || (value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) m = Find(mb.GetType(), name, 0) ?? m;
			if (m == null) return false;
			object r = Run(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
			if (r is IEnumerator e && mb) mb.StartCoroutine(e);
			return true;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && mb && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (s_pendingAwake != null) s_pendingAwake.Add(mb);
			else Wake(mb);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			var behaviours = new List<MonoBehaviour>();
			CollectBehaviours(go, behaviours);
			foreach (MonoBehaviour mb in behaviours)
			{
				if (nowActive)
				{
					if (s_pendingAwake != null) s_pendingAwake.Add(mb);
					else Wake(mb);
				}
				else if (mb.m_awoken && mb.enabled && !mb.m_destroyed)
				{
					StopCoroutines(mb, null);
					Call(mb, "OnDisable");
				}
			}
		}
		// The object whose activity changed, and those below it that are active themselves.
		static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
		{
			list.AddRange(go.m_components.OfType<MonoBehaviour>());
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf) CollectBehaviours(child.gameObject, list);
		}

		/// <summary>Runs the builder with Awake held back, so the fields it sets are in place, as a loaded scene's are.</summary>
		public static void Build(Action builder)
		{
			var outer = s_pendingAwake;
			s_pendingAwake = new List<MonoBehaviour>();
			List<MonoBehaviour> pending;
			try { builder(); }
			finally { pending = s_pendingAwake; s_pendingAwake = outer; }
			foreach (MonoBehaviour mb in pending.Distinct().ToArray()) Wake(mb);
		}

		// ---- levels ----

		internal static void LoadLevel(string name)
		{
			if (s_inFrame) { s_pendingLevel = name; return; }
			if (!s_levels.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_scene.ToArray())
				if (!go.m_destroyed && go.transform.parent == null && !go.m_keepOnLoad) DestroyNow(go);
			s_destroyQueue.Clear();
			Application.loadedLevelName = s_levels.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			Time.LevelLoaded();
			Build(builder);
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) go.SendMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
		}

		// ---- frames ----

		static readonly List<(string, string, string)> s_nativeMessages = new List<(string, string, string)>();
		/// <summary>A message from the device's code to the object of that name, delivered at the next frame.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message) { s_nativeMessages.Add((objectName, methodName, message)); }

		/// <summary>Runs one frame: Start, the devices' messages, Update, Invoke, coroutines, LateUpdate, OnGUI, Destroy.</summary>

		public static void RunFrame()
		{
			Time.Advance();
			s_inFrame = true;
			try
			{
				MonoBehaviour[] live = Live();
				foreach (MonoBehaviour mb in live)
					if (!mb.m_started && IsRunning(mb)) { mb.m_started = true; Call(mb, "Start"); }
				// Messages the device's plugins sent since the last frame reach their objects now.
				var messages = s_nativeMessages.ToArray();
				s_nativeMessages.Clear();
				foreach (var m in messages)
				{
					GameObject target = GameObject.Find(m.Item1);
					if (target != null) target.SendMessage(m.Item2, m.Item3, SendMessageOptions.DontRequireReceiver);
				}
				foreach (MonoBehaviour mb in live) if (mb.m_started && IsRunning(mb)) Call(mb, "Update");
				RunInvokes();
				RunCoroutines(false);
				foreach (MonoBehaviour mb in Live()) if (mb.m_started && IsRunning(mb)) Call(mb, "LateUpdate");
				// OnGUI runs once per frame here. Unity calls it several times a frame, once for
				// each GUI event such as layout and repaint.
				foreach (MonoBehaviour mb in Live()) if (mb.m_started && IsRunning(mb)) Call(mb, "OnGUI");
				RunCoroutines(true);
				GUI.EndFrame();
				Input.EndFrame();
				foreach (var d in s_destroyQueue.ToArray())
					if (d.time <= Time.time) { s_destroyQueue.Remove(d); DestroyNow(d.obj); }
			}
			finally { s_inFrame = false; }
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				LoadLevel(level);
			}
		}
		public static void RunFor(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f);
			for (int i = 0; i < frames; i++) RunFrame();
		}
		static MonoBehaviour[] Live()
		{
			return s_scene.Where(go => !go.m_destroyed).SelectMany(go => go.m_components.OfType<MonoBehaviour>()).ToArray();
		}
		static bool IsRunning(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float time)
		{
			if (s_destroyQueue.Any(d => ReferenceEquals(d.obj, obj))) return;
			s_destroyQueue.Add((obj, time));
			// Outside a frame, a destroy that is already due runs at once. Unity always waits for
			// the end of the current frame.
			if (!s_inFrame && time <= Time.time) { s_destroyQueue.RemoveAt(s_destroyQueue.Count - 1); DestroyNow(obj); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c, active);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.m_destroyed = true;
				s_scene.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}
		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
			{
				if (active && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			if (c is MonoBehaviour m) { StopCoroutines(m, null); CancelInvoke(m, null); }
			c.m_destroyed = true;
		}

		// ---- Invoke ----

		class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			s_invokes.Add(new Invocation { target = mb, method = method, time = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return s_invokes.Any(i => i.target == (object)mb && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(inv) || inv.time > Time.time + 1e-4f) continue;
				if (inv.target.m_destroyed) { s_invokes.Remove(inv); continue; }
				if (inv.repeat >= 0f) inv.time += Mathf.Max(inv.repeat, FrameTime);
				else s_invokes.Remove(inv);
				if (inv.target.gameObject.activeInHierarchy || inv.repeat < 0f) Call(inv.target, inv.method);
			}
		}

		// ---- coroutines ----

		class Routine
		{
			public MonoBehaviour owner;
			public Coroutine handle;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitingFor;
			public float resumeAt;
			public bool endOfFrame;
		}
		static readonly List<Routine> s_coroutines = new List<Routine>();

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var r = new Routine { owner = mb, handle = new Coroutine { m_routine = routine } };
			r.stack.Push(routine);
			s_coroutines.Add(r);
			Step(r);
			return r.handle;
		}
		internal static void StopCoroutine(IEnumerator routine)
		{
			foreach (Routine r in s_coroutines.Where(r => r.handle.m_routine == routine).ToArray()) Finish(r);
		}
		internal static void StopCoroutines(MonoBehaviour mb, string method)
		{
			foreach (Routine r in s_coroutines.Where(r => r.owner == (object)mb).ToArray())
				if (method == null || r.handle.m_routine.GetType().Name.Contains("<" + method + ">")) Finish(r);
		}
		static void Finish(Routine r)
		{
			s_coroutines.Remove(r);
			r.handle.m_done = true;
		}
		static bool Ready(Routine r, bool endOfFrame)
		{
			if (r.endOfFrame != endOfFrame) return false;
			switch (r.waitingFor)
			{
				case null: return true;
				case WaitForSeconds _: return Time.time + 1e-4f >= r.resumeAt;
				case Coroutine c: return c.m_done;
				case WWW w: return w.isDone;
				default: return true;
			}
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Routine r in s_coroutines.ToArray())
			{
				if (!s_coroutines.Contains(r)) continue;
				if (r.owner.m_destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
				if (Ready(r, endOfFrame)) Step(r);
			}
		}
		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(r); return; }
				if (!s_coroutines.Contains(r)) return;
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.waitingFor = y;
				r.endOfFrame = y is WaitForEndOfFrame;
				if (y is WaitForSeconds w) r.resumeAt = Time.time + w.m_seconds;
				return;
			}
			Finish(r);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return (Object)CloneValue(original, new Dictionary<object, object>(), true);
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyTree(source, null, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			});
			return original is Component oc ? (Object)map[oc] : copy;
		}
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.m_activeSelf = source.m_activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				go.m_components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.m_children) CopyTree(child.gameObject, t, map);
			foreach (Component nc in go.m_components) if (go.activeInHierarchy) ComponentAdded(nc);
			return go;
		}
		static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
						yield return f;
		}
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType(), typeof(MonoBehaviour)))
				if (f.DeclaringType.Assembly != typeof(Engine).Assembly || f.IsPublic)
					f.SetValue(to, CloneValue(f.GetValue(from), map, false));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			if (from is Renderer r) ((Renderer)to).CopyFrom(r);
		}
		static object CloneValue(object value, Dictionary<object, object> map, bool asset)
		{
			switch (value)
			{
				case null: return null;
				case string _: return value;
				case Object o when !asset: return map.TryGetValue(o, out object mapped) ? mapped : o;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, false), i);
					return na;
				case IList list when value.GetType().IsGenericType:
					IList nl = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) nl.Add(CloneValue(item, map, false));
					return nl;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || (type.IsValueType && !type.IsDefined(typeof(SerializableAttribute), false))) return value;
			// An instance of a class without [Serializable] is shared by reference between the
			// original and the clone. Unity's copy does not carry such fields over.
			if (!type.IsDefined(typeof(SerializableAttribute), false) && !asset) return value;
			object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
			foreach (FieldInfo f in SerializedFields(type, typeof(object)))
				f.SetValue(copy, CloneValue(f.GetValue(value), map, false));
			if (copy is Object co) co.name = ((Object)value).name;
			return copy;
		}
	}
}
