// The start: does the Unity player's part. It builds scene 0, runs fixed frames and takes a
// player's input as typed commands, then prints what the last frame drew and what was recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Game {
	/// <summary>
	/// Target text of each Press not yet released, mapped to its finger id; FreeFinger skips these
	/// ids.
	/// </summary>
	readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
	int printedEvents;
	public bool Ended { get; private set; }

	/// <summary>
	/// The screen size is set before scene 0 is built, and two frames run so the first Print has
	/// drawn controls to show.
	/// </summary>
	public Game(string dataPath, int width = 1280, int height = 720) {
		Engine.Reset(dataPath);
		UnityEngine.Screen.width = width;
		UnityEngine.Screen.height = height;
		Engine.BuildScene = Scenes.Build;
		Scenes.Build(0);
		Frames(2);
	}

	public void Frames(int count) {
		for (int i = 0; i < count && !Application.quitting; i++) Engine.Frame();
		if (Application.quitting) Ended = true;
	}
	/// <summary>
	/// Thirty frames a second, rounded: 0.5 s gives 15 frames, and a negative time gives none.
	/// </summary>
	public void Wait(float seconds) { Frames((int)Math.Round(seconds * 30)); }

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>A GUI point: "X,Y", or the centre of the first enabled button (else any control) named so.</summary>
	public Vector2 Point(string target) {
		string[] xy = target.Split(',');
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			return new Vector2(x, y);
		// A control matches by texture name, exact text, text with each CR LF written as a literal
		// \n, or its text before the first CR.
		Func<GUI.Control, bool> named = c => c.Texture == target || c.Text != null &&
			(c.Text == target || c.Text.Replace("\r\n", "\\n") == target || c.Text.Split('\r')[0] == target);
		// Enabled buttons come first; otherwise the first drawn control of any kind matches,
		// disabled or not.
		GUI.Control hit = GUI.Drawn.FirstOrDefault(c => (c.Kind == "Button" || c.Kind == "RepeatButton") && !c.Disabled && named(c))
			?? GUI.Drawn.FirstOrDefault(named);
		if (hit == null) throw new ArgumentException("nothing named " + target + " on the screen");
		// The centre in GUI space: Rect(100, 200, 50, 20) gives (125, 210).
		return new Vector2(hit.Rect.x + hit.Rect.width / 2, hit.Rect.y + hit.Rect.height / 2);
	}
	/// <summary>
	/// GUI y runs down from the top and touch y up from the bottom: at height 720, GUI y 210
	/// becomes 510.
	/// </summary>
	static Vector2 ToScreen(Vector2 gui) { return new Vector2(gui.x, UnityEngine.Screen.height - gui.y); }
	int FreeFinger() { int id = 0; while (Input.IsHeld(id) || pressed.ContainsValue(id)) id++; return id; }

	public void Press(string target) {
		Vector2 p = ToScreen(Point(target));
		int id = FreeFinger();
		pressed[target] = id;
		Input.SetFinger(id, p);
		Frames(1);
	}
	public void Release(string target) {
		if (!pressed.TryGetValue(target, out int id)) throw new ArgumentException(target + " is not pressed");
		pressed.Remove(target);
		Input.LiftFinger(id);
		Frames(1);
	}
	public void Click(string target) {
		Vector2 p = ToScreen(Point(target));
		int id = FreeFinger();
		Input.SetFinger(id, p);
		Frames(1);
		Input.LiftFinger(id);
		Frames(1);
	}
	/// <summary>
	/// Press already ran one frame, so 1 s gives 1 + 29 frames down, then the release frame.
	/// </summary>
	public void Hold(string target, float seconds) {
		Press(target);
		Wait(seconds - 1f / 30);
		Release(target);
	}
	public void Drag(Vector2 from, Vector2 to) {
		int id = FreeFinger();
		// Seven positions at sixths of the way, one frame each: going from 0 to 60 in x visits 0,
		// 10, ..., 60, and lifting adds an eighth frame.
		for (int step = 0; step <= 6; step++) {
			Input.SetFinger(id, ToScreen(from + (to - from) * (step / 6f)));
			Frames(1);
		}
		Input.LiftFinger(id);
		Frames(1);
	}

	/// <summary>Runs one typed command and returns what the host prints for it.</summary>
	public string Do(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string verb = words[0], rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		try {
			switch (verb) {
				case "click": Click(rest); break;
				case "press": Press(rest); break;
				case "release": Release(rest); break;
				case "hold": {
					// The seconds follow the last space, so names may hold spaces; with no space,
					// Substring throws ArgumentOutOfRangeException, which the ArgumentException
					// filter catches.
					int cut = rest.LastIndexOf(' ');
					Hold(rest.Substring(0, cut), Num(rest.Substring(cut + 1)));
					break;
				}
				case "drag": {
					// Each end is one word, a point or a name without spaces; a missing second end
					// throws IndexOutOfRangeException.
					string[] ends = rest.Split(' ');
					Drag(Point(ends[0]), Point(ends[1]));
					break;
				}
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					Frames(1);
					break;
				case "tilt": Input.acceleration.x = Num(rest); Frames(1); break;
				case "wait": Wait(Num(rest)); break;
				case "screen": break;
				case "quit": Ended = true; return string.Empty;
				case "": return string.Empty;
				default: return "unknown command: " + verb + "\n";
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException) {
			return "cannot " + line.Trim() + ": " + e.Message + "\n";
		}
		return Print();
	}

	/// <summary>The last frame's controls, then what was recorded since the last print.</summary>
	public string Print() {
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "== scene {0}, time {1:F2} s", Engine.ActiveScene, Time.time));
		foreach (GUI.Control c in GUI.Drawn) sb.AppendLine("  " + c);
		List<string> events = Engine.Events.Skip(printedEvents).ToList();
		printedEvents = Engine.Events.Count;
		// A call made every frame (the level hides the banner each frame) is printed once a run.
		for (int i = 0; i < events.Count;) {
			// Periods of one and two events are tried, and the one covering more events wins,
			// period one on ties: A A A A prints A (x4), and A B A B A B prints A (x3) then B
			// (x3).
			int period = 1, repeats = 1;
			for (int p = 1; p <= 2; p++) {
				int n = 1;
				while (i + (n + 1) * p <= events.Count && events.Skip(i + n * p).Take(p).SequenceEqual(events.Skip(i).Take(p))) n++;
				if (n > 1 && n * p > repeats * period) { period = p; repeats = n; }
			}
			foreach (string e in events.Skip(i).Take(period)) sb.AppendLine("> " + e + (repeats > 1 ? " (x" + repeats + ")" : ""));
			i += period * repeats;
		}
		return sb.ToString();
	}
}
