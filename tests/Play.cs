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
