// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.GUI, GUISkin, GUIStyle, Event).
// Nothing is drawn: every call is recorded for the frame with its kind, text or texture name,
// rect, colour and whether GUI.enabled was false, so the host can print the screen. A finger
// that goes down this frame taps the first enabled Button drawn under it; later ones don't fire.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public float fixedHeight;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
		public GUIStyle GetStyle(string styleName) {
			switch (styleName.ToLowerInvariant()) {
				case "label": return label;
				case "button": return button;
				case "box": return box;
				case "horizontalslider": return horizontalSlider;
				case "horizontalsliderthumb": return horizontalSliderThumb;
			}
			return GUIStyle.none;
		}
	}

	public class Event {
		public Vector2 mousePosition;
		public static Event current = new Event();
	}

	public static class GUI {
		public sealed class Control {
			public string Kind, Text, Texture;
			public Rect Rect;
			public Color Color;
			public bool Disabled;
			public override string ToString() {
				string what = Texture != null ? Texture : "\"" + (Text ?? "").Replace("\r\n", "\\n") + "\"";
				return Kind + " " + what + " " + Rect + (Color != Color.white ? " " + Color : "") + (Disabled ? " disabled" : "");
			}
		}

		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;
		public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }
		public static Color color = Color.white;
		public static bool enabled = true;

		/// <summary>What the frame drew, in order.</summary>
		public static List<Control> Drawn = new List<Control>();
		static List<Vector2> taps = new List<Vector2>();
		static List<Vector2> held = new List<Vector2>();

		static Vector2 ToGui(Vector2 screen) { return new Vector2(screen.x, Screen.height - screen.y); }

		internal static void Reset() { Drawn = new List<Control>(); taps.Clear(); held.Clear(); currentSkin = defaultSkin; }

		internal static void BeginFrame() {
			Drawn = new List<Control>();
			taps = Input.All.Where(t => t.phase == TouchPhase.Began).Select(t => ToGui(t.position)).ToList();
			held = Input.All.Where(t => t.phase != TouchPhase.Ended).Select(t => ToGui(t.position)).ToList();
			if (held.Count > 0) Event.current.mousePosition = held[0];
		}
		internal static void BeginCall() { color = Color.white; enabled = true; currentSkin = defaultSkin; }

		static string Name(Texture image) { return image != null ? image.name : "(none)"; }
		static Control Record(string kind, Rect rect, string text, string texture) {
			Control c = new Control { Kind = kind, Rect = rect, Text = text, Texture = texture, Color = color, Disabled = !enabled };
			Drawn.Add(c);
			return c;
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null); }
		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, Name(image)); }

		static bool Tap(Control c) {
			if (c.Disabled) return false;
			int i = taps.FindIndex(p => c.Rect.Contains(p));
			if (i < 0) return false;
			taps.RemoveAt(i);
			return true;
		}
		/// <summary>
		/// The button fires on the frame a finger goes down. Unity's Button fires when the press is
		/// released over it.
		/// </summary>
		public static bool Button(Rect position, string text) { return Tap(Record("Button", position, text, null)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
		public static bool Button(Rect position, Texture image) { return Tap(Record("Button", position, null, Name(image))); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image); }

		public static bool RepeatButton(Rect position, string text) {
			Control c = Record("RepeatButton", position, text, null);
			if (c.Disabled) return false;
			foreach (Vector2 p in held)
				if (position.Contains(p)) { Event.current.mousePosition = p; return true; }
			return false;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			Control c = Record("HorizontalSlider", position, null, null);
			// Any held finger inside the rect moves the value, even one that went down elsewhere.
			// Unity's slider only follows a drag that began on it.
			if (!c.Disabled)
				foreach (Vector2 p in held)
					if (position.Contains(p))
						value = leftValue + (rightValue - leftValue) * Mathf.Clamp01((p.x - position.x) / position.width);
			c.Text = value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}
	}
}
