/*
 * Uses the menu to edit a custom map, checks that the layout is saved in the CustomMap preference
 * and drawn again on the next start, then plays it in scene 10 as Free Run with the pieces placed.
 * A second case checks that an untouched layout places no rails or ramps but still spawns the
 * player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomMapTests {
	[Fact]
	public void EditedCellsAreKeptAndPlayedAsFreeRunWithThePiecesAtTheirCells() {
		string data = Play.NewData();
		Game game = Play.Start(data);
		// One, two and three clicks on three cells give the digits 1, 2 and 3 in the saved string,
		// and they become a Rail, a Ramp and a Box.
		game.Run("click More..", "click Custom Maps", "click 96,598", "click 192,598", "click 192,598", "click 288,502", "click 288,502", "click 288,502", "click Back");
		Assert.True(Play.Shows("Custom Maps") && Play.Menu.enabled);
		Assert.StartsWith("120000003", PlayerPrefs.GetString("CustomMap"));

		game = Play.Start(data);
		game.Run("click More..", "click Custom Maps");
		Assert.True(Play.Drawn("Rail").Rect.x == 64 && Play.Drawn("Ramp").Rect.x == 160 && Play.Drawn("Box").Rect.y == 456);
		game.Run("key Escape");
		Assert.True(Play.Shows("Custom Maps"));
		game.Run("click Custom Maps", "click Play", "wait 0.2");
		Assert.Equal(10, Engine.ActiveScene);
		Assert.True(Play.Shows("Free Run Mode"));
		// The rail is at x 0, the ramp at x 8 and the box at x 16 and z 18, so neighbouring cells
		// sit 8 world units apart.
		Assert.Equal(new Vector3(0, 0.25f, 10), GameObject.FindWithTag("Rail").transform.position);
		Assert.Equal(new Vector3(8, 1, 10), GameObject.FindWithTag("Ramp").transform.position);
		Assert.Equal(new Vector3(16, 0.5f, 18), GameObject.Find("Box(Clone)").transform.position);
		game.Run("hold Push 1.5", "click Ollie", "wait 0.8");
		Assert.True(Play.Shows("50-50 Grind"));
	}

	[Fact]
	public void AnEmptyLayoutPlacesNothingAndTheLevelStillStarts() {
		Game game = Play.Start();
		game.Run("click More..", "click Custom Maps", "click Play", "wait 0.2");
		Assert.Equal(10, Engine.ActiveScene);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Rail").Concat(GameObject.FindGameObjectsWithTag("Ramp")));
		Assert.NotNull(GameObject.Find("PlayerPfb(Clone)"));
		Assert.True(Play.Shows("Free Run Mode") && Play.Shows("Push"));
	}
}
