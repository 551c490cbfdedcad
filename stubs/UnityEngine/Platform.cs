// Stand-in for Unity's platform services: Time, Input, Screen, Camera, Application, PlayerPrefs
// (kept in a file under persistentDataPath), Resources (text files beside the program), Debug
// (standard output) and Handheld. Time and Input are driven by UnityHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
	public enum KeyCode
	{
		None = 0, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, D = 100, E = 101, L = 108, P = 112, Q = 113, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static Vector3 s_mousePosition;
		internal static readonly bool[] s_down = new bool[3], s_up = new bool[3];
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>(), s_keysHeld = new HashSet<KeyCode>();
		internal static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static bool GetMouseButtonDown(int button) { return s_down[button]; }
		public static bool GetMouseButtonUp(int button) { return s_up[button]; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_keysHeld.Contains(key); }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 1136 here; Unity reports the size of the real screen or window.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public class Camera : Behaviour
	{
		static Camera s_main;
		/// <summary>
		/// Made on first use with no GameObject behind it, whereas Unity returns the enabled camera
		/// tagged MainCamera, or null when there is none.
		/// </summary>
		public static Camera main { get { return s_main ?? (s_main = new Camera()); } }

		/// <summary>Screen and world coordinates are one to one.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Debug
	{
		public static void Log(object message) { UnityHost.WriteLog("" + message); }
		public static void LogWarning(object message) { UnityHost.WriteLog("Warning: " + message); }
		public static void LogError(object message) { UnityHost.WriteLog("Error: " + message); }
	}

	public static class Handheld
	{
		internal static AndroidActivityIndicatorStyle s_style;
		internal static bool s_indicator;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { s_style = style; }
		public static void StartActivityIndicator() { s_indicator = true; }
		public static void StopActivityIndicator() { s_indicator = false; }
	}

	public static class Application
	{
		internal static RuntimePlatform s_platform = RuntimePlatform.Android;
		internal static NetworkReachability s_reachability = NetworkReachability.NotReachable;
		internal static string s_loadedLevelName = "";
		internal static string s_dataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		internal static string s_pendingLevel;

		public static RuntimePlatform platform { get { return s_platform; } }
		public static NetworkReachability internetReachability { get { return s_reachability; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static string persistentDataPath { get { return s_dataPath; } }

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) { s_pendingLevel = name; }

		/// <summary>
		/// Only logs the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		/// <summary>Writes a blank screen-sized PNG; a relative name goes under persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(s_dataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
			Debug.Log("Application.CaptureScreenshot: " + path);
		}
	}

	/// <summary>Kept in "playerprefs.txt" under persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string s_loadedFrom;

		static string FilePath { get { return Path.Combine(Application.s_dataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values != null && s_loadedFrom == FilePath) return s_values;
				s_loadedFrom = FilePath;
				s_values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return s_values;
			}
		}

		static void Store()
		{
			Directory.CreateDirectory(Application.s_dataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines, new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		internal static void Forget() { s_values = null; }

		public static int GetInt(string key)
		{
			string v;
			int i;
			// Ints and strings share one table of text here, so GetInt parses a number stored by
			// SetString. Unity keeps the types apart and gives the default for a key of another
			// type.
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Store(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Store(); }
		public static void DeleteAll() { Values.Clear(); Store(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The TextAsset of "Resources/&lt;path&gt;.txt" beside the program, or null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset asset = new TextAsset { text = File.ReadAllText(file, Encoding.UTF8) };
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
