// Stand-in for the engine's services (UnityEngine): time, application, logging, player prefs kept
// in a file, resources from the game's Resources folder, screen, input set by the host, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get { return time - s_levelStart; } }
		/// <summary>
		/// Returns the scaled game time, so it stops when timeScale is 0 and advances only as
		/// frames run; Unity's realtimeSinceStartup is wall-clock time that ignores timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime = 0.02f;
		static float s_levelStart;
		internal static void Reset() { frameCount = 0; time = 0f; unscaledTime = 0f; deltaTime = 0f; timeScale = 1f; s_levelStart = 0f; }
		internal static void Advance()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			unscaledTime += Engine.FrameTime;
		}
		internal static void LevelLoaded() { s_levelStart = time; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English, French, German, Italian, Spanish, Russian, Japanese, Korean, Chinese, Portuguese, Dutch, Swedish, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; }
		public static bool quitRequested { get; private set; }
		public static string persistentDataPath = DefaultDataPath();
		public static string temporaryCachePath { get { return Directory.CreateDirectory(Path.Combine(persistentDataPath, "cache")).FullName; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static readonly List<string> openedUrls = new List<string>();
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = 30;

		static string DefaultDataPath() { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".puzzletown"); }
		internal static void Reset() { platform = RuntimePlatform.Android; quitRequested = false; loadedLevelName = null; openedUrls.Clear(); internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		public static bool isDebugBuild = false;
		/// <summary>Every line logged, kept for the host and tests to read.</summary>
		public static readonly List<string> lines = new List<string>();
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			lines.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }
		/// <summary>
		/// Break and DrawLine do nothing in this stub, where Unity pauses the editor and draws a
		/// line in the Scene view.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color), float d = 0f) { }
	}

	/// <summary>Kept in a file under Application.persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> s_prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Reset() { s_prefs = null; }
		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (s_prefs == null)
					s_prefs = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string[]>();
				return s_prefs;
			}
		}
		/// <summary>
		/// Each Set writes the whole file at once, while Unity keeps changes in memory until Save
		/// or a normal quit.
		/// </summary>
		static void Set(string key, string type, string value) { Prefs[key] = new[] { type, value }; Save(); }
		static string Get(string key, string type) { return Prefs.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s", value); }
		public static int GetInt(string key, int def = 0) { string v = Get(key, "i"); return v == null ? def : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float def = 0f) { string v = Get(key, "f"); return v == null ? def : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string def = "") { return Get(key, "s") ?? def; }
	}

	/// <summary>Files under the game's Resources folder; anything else is a blank placeholder of the asked type.</summary>
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(root, path));
			string file = Directory.Exists(dir)
				? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
				: null;
			// Art files: a picture is a texture of its size, a sound a clip of its length, a material
			// file a material.
			if (file != null && file.EndsWith(".png") && type.IsAssignableFrom(typeof(Texture2D)))
			{
				byte[] png = File.ReadAllBytes(file);
				return new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = Path.GetFileName(path) };
			}
			if (file != null && file.EndsWith(".wav") && type.IsAssignableFrom(typeof(AudioClip)))
			{
				byte[] wav = File.ReadAllBytes(file);
				return new AudioClip { name = Path.GetFileName(path), length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
			}
			if (file != null && file.EndsWith(".mat") && type.IsAssignableFrom(typeof(Material)))
				return new Material { name = Path.GetFileName(path) };
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			// A path with no matching file gives a new blank object of the requested type, or a
			// prefab for GameObject, where Unity's Resources.Load returns null; only the plain
			// Object type gives null here.
			if (type == typeof(Object)) return null;
			Object blank = type == typeof(GameObject) ? Engine.Prefab(Path.GetFileName(path)) : (Object)Activator.CreateInstance(type, true);
			blank.name = Path.GetFileName(path);
			return blank;
		}
		public static void UnloadUnusedAssets() { }
		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	/// <summary>
	/// The device's screen, 640x960 when upright. It turns with the device while it may rotate
	/// (orientation AutoRotation and autorotateTo... set for that way), or to the orientation it is
	/// given; its width and height swap as it turns.
	/// </summary>
	public static class Screen
	{
		public static int width = 640, height = 960;
		static ScreenOrientation s_orientation = ScreenOrientation.Portrait;
		public static ScreenOrientation orientation { get { return s_orientation; } set { s_orientation = value; Turn(); } }
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static float dpi = 326f;
		internal static void Reset() { width = 640; height = 960; s_orientation = ScreenOrientation.Portrait; }

		internal static void Turn()
		{
			bool landscape;
			if (s_orientation == ScreenOrientation.AutoRotation)
			{
				switch (Input.deviceOrientation)
				{
				case DeviceOrientation.LandscapeLeft: if (!autorotateToLandscapeLeft) return; landscape = true; break;
				case DeviceOrientation.LandscapeRight: if (!autorotateToLandscapeRight) return; landscape = true; break;
				case DeviceOrientation.Portrait: if (!autorotateToPortrait) return; landscape = false; break;
				case DeviceOrientation.PortraitUpsideDown: if (!autorotateToPortraitUpsideDown) return; landscape = false; break;
				default: return;
				}
			}
			else
				landscape = s_orientation == ScreenOrientation.LandscapeLeft || s_orientation == ScreenOrientation.LandscapeRight;
			int longSide = Mathf.Max(width, height), shortSide = Mathf.Min(width, height);
			width = landscape ? longSide : shortSide;
			height = landscape ? shortSide : longSide;
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in device";
		public static string deviceUniqueIdentifier = "stand-in-device-0";
		public static string operatingSystem = "Android OS stand-in";
	}

	public enum KeyCode { None, Escape, Menu, Return, Space, Backspace, Tab, UpArrow, DownArrow, LeftArrow, RightArrow }

	/// <summary>Mouse and keys as the host set them for the next frame.</summary>
	public static class Input
	{
		static bool s_down, s_wasDown;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		static DeviceOrientation s_deviceOrientation = DeviceOrientation.Portrait;
		/// <summary>How the device is held; the host turns it, and the screen follows as it may.</summary>
		public static DeviceOrientation deviceOrientation { get { return s_deviceOrientation; } set { s_deviceOrientation = value; Screen.Turn(); } }
		public static bool multiTouchEnabled;
		/// <summary>
		/// touchCount is fixed at 0, so code that reads touches never sees any, unlike on a Unity
		/// device.
		/// </summary>
		public static int touchCount { get { return 0; } }

		public static void SetMouse(Vector3 position, bool down) { mousePosition = position; s_down = down; }
		public static void PressKey(KeyCode key) { s_keys.Add(key); }
		internal static void Reset() { s_down = s_wasDown = false; s_keys.Clear(); mousePosition = Vector3.zero; s_deviceOrientation = DeviceOrientation.Portrait; }
		internal static void EndFrame() { s_wasDown = s_down; s_keys.Clear(); }

		public static bool GetMouseButton(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down && !s_wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_down && s_wasDown; }
		/// <summary>
		/// Only the name Fire1 is known, and it is tied to the left mouse button; any other name
		/// gives false, where Unity looks the name up in the Input Manager.
		/// </summary>
		public static bool GetButton(string name) { return name == "Fire1" && GetMouseButton(0); }
		public static bool GetButtonDown(string name) { return name == "Fire1" && GetMouseButtonDown(0); }
		public static bool GetButtonUp(string name) { return name == "Fire1" && GetMouseButtonUp(0); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		/// <summary>
		/// GetKeyUp is always false, and GetKey is true only until EndFrame clears the pressed
		/// keys; Unity reports when a key is released and keeps GetKey true while it is held.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
	}

	/// <summary>A real GET of an http:// or file:// URL, usable as a coroutine yield.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task m_task;
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return m_task.IsCompleted; } }
		/// <summary>
		/// Progress jumps from 0 to 1, where Unity's WWW reports fractions during the download.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }

		public WWW(string url)
		{
			this.url = url;
			m_task = Task.Run(async () =>
			{
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
					else if (uri.Scheme == "http" || uri.Scheme == "https")
					{
						HttpResponseMessage response = await s_client.GetAsync(uri);
						if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode) + " " + response.ReasonPhrase;
						else bytes = await response.Content.ReadAsByteArrayAsync();
					}
					else error = "Unsupported URL";
				}
				catch (Exception e) { error = e.Message; }
			});
		}
		/// <summary>
		/// Gives a new blank 2x2 texture named after the URL and does not decode the downloaded
		/// bytes as Unity does.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2) { name = url }; } }
		public void Dispose() { }
	}
}
