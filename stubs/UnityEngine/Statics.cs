// Stand-in for the engine's static services (UnityEngine.dll): Time (advanced per frame by EngineHost), Input
// (fed by EngineHost), Screen (a 720x1280 portrait phone), Application, Debug (to EngineHost.Output),
// PlayerPrefs (a JSON file in EngineHost.PrefsFolder), Resources, WWW (a real HTTP GET), LayerMask, and a
// do-nothing AndroidJavaClass.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Ended = 3 }
	public enum RuntimePlatform { Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Portrait = 1 }
	public enum TextureFormat { RGBA32 = 4 }

	public static class Time
	{
		internal static double s_Time, s_Unscaled;
		static float s_Delta, s_Smooth, s_Scale = 1f;
		internal const float s_FixedDelta = 0.02f;
		public static float deltaTime => Engine.s_InFixed ? s_FixedDelta : s_Delta;
		public static float smoothDeltaTime => s_Smooth;
		public static float time => (float)s_Time;
		public static float timeScale { set => s_Scale = value < 0 ? 0 : value; }
		internal static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			s_Unscaled += dt;
			s_Delta = dt * s_Scale; s_Time += s_Delta;
			s_Smooth = frameCount == 1 ? s_Delta : s_Smooth + (s_Delta - s_Smooth) * 0.2f;
		}
		internal static void Reset() { s_Time = s_Unscaled = 0; s_Delta = s_Smooth = 0; s_Scale = 1f; frameCount = 0; }
	}

	public struct Touch
	{
		public int tapCount;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Mouse button 0 and keys; a press or release set between frames shows as Down/Up during the next frame.
	public static class Input
	{
		static Vector3 s_Mouse;
		static bool s_Held, s_DownNext, s_UpNext, s_Down, s_Up;
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDownNext = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition => s_Mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
		public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];

		internal static void SetMouse(Vector3 p, bool down)
		{
			s_Mouse = p;
			if (down && !s_Held) s_DownNext = true;
			if (!down && s_Held) s_UpNext = true;
			s_Held = down;
		}
		internal static void SetKey(KeyCode key, bool down)
		{
			if (down && s_Keys.Add(key)) s_KeysDownNext.Add(key);
			if (!down) s_Keys.Remove(key);
		}
		internal static void BeginFrame()
		{
			s_Down = s_DownNext; s_Up = s_UpNext; s_DownNext = s_UpNext = false;
			s_KeysDown.Clear(); s_KeysDown.UnionWith(s_KeysDownNext); s_KeysDownNext.Clear();
		}
		internal static void Reset()
		{
			s_Mouse = Vector3.zero; s_Held = s_DownNext = s_UpNext = s_Down = s_Up = false;
			s_Keys.Clear(); s_KeysDownNext.Clear(); s_KeysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
		public static float dpi => 320f;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	// An Android device: isEditor false; StreamingAssets is the build's folder beside the program, and the
	// app's own writable folder is the PlayerPrefs folder.
	public static class Application
	{
		internal static bool s_QuitRequested;
		public static int targetFrameRate { get; set; } = 30;
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string streamingAssetsPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")).FullName;
		public static string persistentDataPath => EngineHost.PrefsFolder ?? Directory.GetCurrentDirectory();
		public static NetworkReachability internetReachability =>
			EngineHost.Network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static void OpenURL(string url) => EngineHost.Output?.Invoke("open " + url);
		public static void Quit() => s_QuitRequested = true;

		// Inside a frame the load happens at the end of it; outside one, at once.
		public static void LoadLevel(string name)
		{
			if (!Registered(name)) return;
			Engine.RequestLoad(name);
		}
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!Registered(name)) return null;
			var op = new AsyncOperation { m_Scene = name };
			Engine.s_Loads.Add(op);
			return op;
		}
		static bool Registered(string name)
		{
			if (Engine.s_Scenes.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return false;
		}
		internal static void Reset() { s_QuitRequested = false; targetFrameRate = 30; }
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Output?.Invoke(message == null ? "Null" : message.ToString());
		public static void LogError(object message) => Log(message);
		public static void LogException(Exception e)
		{
			var at = e.StackTrace?.Split('\n')[0].Trim();
			Log(e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(at) ? "" : " (" + at + ")"));
		}
	}

	// Kept in <PrefsFolder>/playerprefs.json and written through on every change; changes made during a
	// frame or a scene load are written once at its end (the game saves hundreds of keys at a time).
	public static class PlayerPrefs
	{
		internal class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		internal static Store s_Store;
		static string s_Path;
		static bool s_Dirty;

		static Store Data
		{
			get
			{
				var path = Path.Combine(EngineHost.PrefsFolder ?? Directory.GetCurrentDirectory(), "playerprefs.json");
				if (s_Store == null || path != s_Path)
				{
					s_Path = path;
					try { s_Store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), s_Json) : null; }
					catch (JsonException) { s_Store = null; }
					s_Store = s_Store ?? new Store();
				}
				return s_Store;
			}
		}
		internal static void Changed() { if (Engine.s_Busy > 0) s_Dirty = true; else Save(); }
		internal static void Flush() { if (s_Dirty) Save(); }
		public static void Save()
		{
			s_Dirty = false;
			var data = Data;
			Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
			File.WriteAllText(s_Path, JsonSerializer.Serialize(data, s_Json));
		}
		static void Put<T>(string key, T value, Func<Store, Dictionary<string, T>> dict)
		{
			var d = Data;
			d.ints.Remove(key); d.floats.Remove(key); d.strings.Remove(key);
			dict(d)[key] = value;
			Changed();
		}
		public static void DeleteAll() { Data.ints.Clear(); Data.floats.Clear(); Data.strings.Clear(); Changed(); }
		public static void SetInt(string key, int value) => Put(key, value, d => d.ints);
		public static void SetFloat(string key, float value) => Put(key, value, d => d.floats);
		public static void SetString(string key, string value) => Put(key, value, d => d.strings);
		public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
	}

	// Prefabs come from EngineHost.RegisterPrefab, ScriptableObjects from Resources/<path>.json beside the
	// program, and art (textures, sprites, audio clips) is a blank placeholder named after the path's last
	// segment. There is no asset database, so an untyped Load of art guesses the type from the folder name.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, string[]> s_SpriteNames = new Dictionary<string, string[]>();
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true };

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			var prefab = Engine.Prefab(path);
			if (prefab != null)
				return type.IsInstanceOfType(prefab) ? prefab : typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
			if (type == typeof(Object))
				type = path.IndexOf("sound", StringComparison.OrdinalIgnoreCase) >= 0 || path.IndexOf("audio", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(AudioClip) : typeof(Texture2D);
			if (type == typeof(Texture)) type = typeof(Texture2D);
			string key = type.FullName + ":" + path, name = path.Substring(path.LastIndexOf('/') + 1);
			if (s_Cache.TryGetValue(key, out var o) && !o.m_Dead) return o;
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (!File.Exists(file)) return null;
				o = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, s_Json);
			}
			else if (type == typeof(Texture2D)) o = new Texture2D(64, 64, TextureFormat.RGBA32, true);
			else if (type == typeof(Sprite)) o = new Sprite { texture = new Texture2D(64, 64, TextureFormat.RGBA32, true) { name = name } };
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else return null;
			o.name = name;
			return s_Cache[key] = o;
		}

		// Sprites exist only where the host registered their names (EngineHost.RegisterSprites).
		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = path.TrimEnd('/');
			if (!typeof(T).IsAssignableFrom(typeof(Sprite)) || !s_SpriteNames.TryGetValue(path, out var names)) return new T[0];
			return Array.ConvertAll(names, n => (T)(Object)Load<Sprite>(path + "/" + n));
		}
		public static void UnloadAsset(Object asset)
		{
			foreach (var pair in new List<KeyValuePair<string, Object>>(s_Cache))
				if (ReferenceEquals(pair.Value, asset)) s_Cache.Remove(pair.Key);
		}
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_Progress = 1f, m_Done = true };
	}

	// A real HTTP GET on a background task; with EngineHost.WwwHost set, the URL's host[:port] is replaced.
	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url)
		{
			if (EngineHost.WwwHost != null && Uri.TryCreate(url, UriKind.Absolute, out var u))
				url = u.Scheme + "://" + EngineHost.WwwHost + u.PathAndQuery;
			Task.Run(async () =>
			{
				try
				{
					using (var r = await s_Client.GetAsync(url))
					{
						m_Bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { m_Error = e.Message; }
				m_Done = true;
			});
		}
		public string error => m_Done ? m_Error : null;
		public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";
		public Texture2D texture => new Texture2D(2, 2, TextureFormat.RGBA32, true);

		// Form URL encoding as Unity does it: space as '+', lower-case %xx for bytes outside printable ASCII
		// and for the reserved characters.
		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				if (b == ' ') sb.Append('+');
				else if (b < 32 || b > 126 || "@&;:<>=?\"'/\\!#%+$,{}|^[]`".IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers; any other name gets the next free user layer (8..31) on first use.
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name)) return -1;
			int i = s_Names.IndexOf(name);
			if (i >= 0) return i;
			if (s_Names.Count >= 32) return -1;
			s_Names.Add(name);
			return s_Names.Count - 1;
		}
	}

	// The Java bridge of an Android device; calls do nothing here.
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		public void CallStatic(string methodName, params object[] args) { }
	}
}
