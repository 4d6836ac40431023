// Stands in for the Unity engine: the static services (Time, Input, Application, Screen, Debug, PlayerPrefs, GUI) and enums.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Virtual time only, advanced by EngineHost.Frame.
	public static class Time
	{
		internal static double now, levelLoad;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
		/// <summary>
		/// Reads the same virtual clock as time, while Unity's realtimeSinceStartup follows the
		/// real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	// Key downs and touches last one frame; EngineHost.KeyDown and EngineHost.Touch queue them for the next frame.
	public static class Input
	{
		internal static readonly List<KeyCode> keys = new List<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Uses the same list as GetKeyDown, so a key reads as held only on the frame it was
		/// queued, while Unity's GetKey stays true every frame the key is down.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always 0 whatever the axis, where Unity returns that axis's current raw input.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return 0; }
		public static Vector3 acceleration { get; set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
	}

	public static class Screen
	{
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 800;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { System.Console.Error.WriteLine("Error: " + message); }
	}

	// Typed values in memory; with FilePath set they are loaded from that file, and Save writes it.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string path;

		public static string FilePath
		{
			get { return path; }
			set
			{
				path = value;
				prefs.Clear();
				if (path == null || !File.Exists(path)) return;
				Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
				foreach (KeyValuePair<string, int> kv in s.ints) prefs[kv.Key] = kv.Value;
				foreach (KeyValuePair<string, float> kv in s.floats) prefs[kv.Key] = kv.Value;
				foreach (KeyValuePair<string, string> kv in s.strings) prefs[kv.Key] = kv.Value;
			}
		}

		public static void Save()
		{
			// Without FilePath nothing is written and values last only for the process, while
			// Unity's Save writes to the platform's preference storage.
			if (path == null) return;
			Store s = new Store();
			foreach (KeyValuePair<string, object> kv in prefs)
			{
				if (kv.Value is int i) s.ints[kv.Key] = i;
				else if (kv.Value is float f) s.floats[kv.Key] = f;
				else s.strings[kv.Key] = (string)kv.Value;
			}
			File.WriteAllText(path, JsonSerializer.Serialize(s));
		}

		static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Layout = 8 }

	// Current only while OnGUI runs (one Repaint per frame), null otherwise, as in Unity.
	public class Event
	{
		public EventType type { get; set; }
		public static Event current { get; internal set; }
	}

	public class GUIStyle { }

	// The stand-in screen is blank: nothing is drawn.
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}
}

namespace UnityEngine.WSA { }
