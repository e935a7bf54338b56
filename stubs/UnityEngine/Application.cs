// Stand-in for the Unity 4 engine (UnityEngine.dll): Application, Time (a clock the host drives),
// Input (keys the host feeds in for one frame), PlayerPrefs (in memory, saved to a file on Save),
// Debug (standard output) and the physics query the battle makes (a touch hits the collider of the
// object touched, nothing else is ever hit).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		internal static int s_iLoadedLevel;

		/// <summary>Set by the host: the Player's --editor flag plays the editor's part.</summary>
		public static bool isEditor { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int loadedLevel { get { return s_iLoadedLevel; } }

		/// <summary>Replaces every object not kept by DontDestroyOnLoad at the end of this frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLoadLevel(index, false); }
		public static void LoadLevelAdditive(int index) { Engine.RequestLoadLevel(index, true); }

		public static void Quit() { Engine.QuitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return Engine.FrameCount; } }

		internal static void Advance(float realDelta)
		{
			realtimeSinceStartup += realDelta;
			deltaTime = realDelta * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Escape = 27, UpArrow = 273, DownArrow = 274 }

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Frame = new HashSet<KeyCode>();
		static readonly HashSet<int> s_NextButtons = new HashSet<int>();
		static readonly HashSet<int> s_FrameButtons = new HashSet<int>();

		static GameObject s_NextTouched, s_Touched;

		public static Vector3 mousePosition { get; set; }

		/// <summary>Host side: the key is down during the next frame only.</summary>
		public static void Press(KeyCode key) { s_Next.Add(key); }
		public static void PressMouseButton(int button) { s_NextButtons.Add(button); }
		/// <summary>Host side: the object under the touch of the next frame (what a ray from it hits).</summary>
		public static void Touch(GameObject touched) { s_NextTouched = touched; }
		internal static GameObject touched { get { return s_Touched; } }

		public static bool GetKeyDown(KeyCode key) { return s_Frame.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return s_FrameButtons.Contains(button); }

		internal static void BeginFrame()
		{
			s_Frame.UnionWith(s_Next);
			s_Next.Clear();
			s_FrameButtons.UnionWith(s_NextButtons);
			s_NextButtons.Clear();
			s_Touched = s_NextTouched;
			s_NextTouched = null;
		}

		internal static void EndFrame()
		{
			s_Frame.Clear();
			s_FrameButtons.Clear();
			s_Touched = null;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		/// <summary>Host side: the file beside the program that Save writes and Load reads; none in tests.</summary>
		public static string FilePath { get; set; }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
		public static void DeleteKey(string key) { s_Values.Remove(key); }
		public static void DeleteAll() { s_Values.Clear(); }

		internal static void Clear() { s_Values.Clear(); FilePath = null; }

		/// <summary>One line a key: key, tab, type letter (i, f, s), tab, value.</summary>
		public static void Save()
		{
			if (FilePath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(Escape(kv.Key) + "\t" + kind + "\t" + Escape(text));
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static void Load()
		{
			if (FilePath == null || !File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string text = Unescape(p[2]);
				s_Values[Unescape(p[0])] = p[1] == "i" ? int.Parse(text) : p[1] == "f" ? (object)float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return System.Text.RegularExpressions.Regex.Unescape(s); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }
	}

	public static class Physics
	{
		/// <summary>No geometry or layers are simulated: a ray hits the enabled collider of the object
		/// touched this frame (Input.Touch), and nothing else.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			GameObject touched = Input.touched;
			Collider collider = (object)touched != null && touched ? touched.GetComponent<Collider>() : null;
			if ((object)collider == null || !collider || !collider.enabled) return false;
			hitInfo.collider = collider;
			return true;
		}
	}
}
