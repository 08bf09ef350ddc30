using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host, as a player would, on a fresh data folder.</summary>
public static class Play {
	public static string NewData() { return Directory.CreateTempSubdirectory("skate").FullName; }

	/// <summary>Starts the game; prefs, when given, are saved first, as an earlier run would have.</summary>
	public static Game Start(string data = null, Action prefs = null) {
		data = data ?? NewData();
		if (prefs != null) { Engine.Reset(data); prefs(); }
		return new Game(data);
	}
	public static MenuScript Menu { get { return GameObject.FindWithTag("MainCamera").GetComponent<MenuScript>(); } }
	public static GUI.Control Drawn(string name) {
		return GUI.Drawn.FirstOrDefault(c => c.Text == name || c.Texture == name);
	}
	public static bool Shows(string name) { return Drawn(name) != null; }
	public static bool Logged(string what) { return Engine.Events.Any(e => e.StartsWith(what)); }
	public static void Run(this Game game, params string[] commands) {
		foreach (string c in commands) Assert.DoesNotContain("cannot", game.Do(c));
	}
}

/// <summary>The level's parts as the host built them, and the lines a player rides.</summary>
public static class Level {
	/// <summary>Starts the game on map 1 in the given mode (0 score run, 1 S-K-A-T-E, 2 free run).</summary>
	public static Game Enter(int mode, System.Action prefs = null, string data = null) {
		Game game = Play.Start(data, () => { PlayerPrefs.SetInt("LastPlayedMode", mode); prefs?.Invoke(); });
		game.Run("click Play Map", "wait 0.2");
		return game;
	}
	public static MenuToMap Carrier { get { return GameObject.Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>(); } }
	public static PlayerScript Rider { get { return GameObject.Find("PlayerPfb(Clone)").GetComponent<PlayerScript>(); } }
	public static string Score { get { return GUI.Drawn.First(c => c.Kind == "Label" && c.Rect.x == 512).Text; } }

	/// <summary>Ollie onto the rail, grind it to its end, manual, and let the line close.</summary>
	public static void GrindLine(Game game) { game.Run("hold Push 2", "click Ollie", "wait 2", "hold Up 1", "wait 1.2"); }
	public static void Ollie(Game game) { game.Run("hold Push 1", "click Ollie", "wait 1", "wait 1.1"); }
	/// <summary>Lands with a grab held, then waits out the fall.</summary>
	public static void Bail(Game game) { game.Run("hold Push 0.5", "click Ollie", "press Grab1", "wait 1", "release Grab1", "wait 2.2"); }
}
