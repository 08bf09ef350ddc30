// Stand-in for the Unity engine (UnityEngine): time, screen, input (touches, mouse, keys, tilt),
// application, saved preferences, quality, assets (materials, blank textures, audio) and the
// physics and animation components that the scripts touch. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 1280 by 720 pixels in this stub and never changes, unlike Unity,
		/// where these values report the current display size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Fingers are set by the host in screen pixels, origin bottom-left as on a device. The lowest
	/// finger stands for the mouse.
	/// </summary>
	public static class Input {
		static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Vector3 lastMouse;
		public static Vector3 acceleration;

		internal static void Clear() { fingers.Clear(); keysDown.Clear(); lastMouse = Vector3.zero; acceleration = Vector3.zero; }

		public static void SetFinger(int id, Vector2 position) {
			Touch t;
			bool held = fingers.TryGetValue(id, out t) && t.phase != TouchPhase.Ended;
			t.fingerId = id;
			t.phase = held ? (t.position == position ? TouchPhase.Stationary : TouchPhase.Moved) : TouchPhase.Began;
			t.position = position;
			fingers[id] = t;
		}
		public static void LiftFinger(int id) {
			if (!fingers.TryGetValue(id, out Touch t)) return;
			t.phase = TouchPhase.Ended;
			fingers[id] = t;
		}
		public static bool IsHeld(int id) { return fingers.TryGetValue(id, out Touch t) && t.phase != TouchPhase.Ended; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame() {
			foreach (int id in fingers.Keys.ToList()) {
				Touch t = fingers[id];
				if (t.phase == TouchPhase.Ended) fingers.Remove(id);
				else { t.phase = TouchPhase.Stationary; fingers[id] = t; }
			}
			keysDown.Clear();
		}

		internal static IEnumerable<Touch> All { get { return fingers.Values; } }
		public static int touchCount { get { return fingers.Count; } }
		public static Touch GetTouch(int index) { return fingers.Values.ElementAt(index); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		static bool Mouse(out Touch t) {
			t = fingers.Values.FirstOrDefault();
			return fingers.Count > 0;
		}
		public static Vector3 mousePosition {
			get {
				if (Mouse(out Touch t)) lastMouse = t.position;
				return lastMouse;
			}
		}
		public static bool GetMouseButton(int button) { return button == 0 && Mouse(out Touch t) && t.phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Mouse(out Touch t) && t.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Mouse(out Touch t) && t.phase == TouchPhase.Ended; }
	}

	public static class Application {
		public static string persistentDataPath = ".";
		public static bool quitting;
		/// <summary>
		/// Quit here only sets the quitting flag and records the event, so the program keeps
		/// running; Unity instead closes the player outside the editor.
		/// </summary>
		public static void Quit() { quitting = true; Engine.Record("Quit"); }
		/// <summary>
		/// The address is only recorded, not opened as Unity would open it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Record("OpenURL " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Record("Log " + message); }
	}

	public static class QualitySettings {
		internal static int level;
		/// <summary>
		/// The second argument is ignored in this stub, while Unity uses it to decide whether
		/// costly changes such as anti-aliasing are applied at once.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	/// <summary>Kept in a file in Application.persistentDataPath, written through on each set.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load() {
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}
		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		/// <summary>
		/// Each set rewrites the whole file at once in this stub, whereas Unity keeps changes in
		/// memory until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public class Texture : Object {
		public int width, height;
	}

	/// <summary>A blank placeholder: a name, a size and pixels that are all clear unless set.</summary>
	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) {
			x = (int)Mathf.Clamp(x, 0, width - 1); y = (int)Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying, paused;
		public void Play() { isPlaying = true; paused = false; }
		public void Pause() { if (isPlaying) paused = true; isPlaying = false; }
		public void UnPause() { if (paused) isPlaying = true; paused = false; }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Animator : Behaviour {
		public float speed = 1;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
