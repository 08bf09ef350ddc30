/*
 * Exercises the rider's scoring rules by playing through the real menu and level and reading back
 * what the GUI drew and what PlayerPrefs holds. Each test enters map 1 through Level.Enter,
 * optionally seeding prefs first, drives input with game commands, and then asserts on labels or
 * saved values. TrickLabel reads the label drawn at 58% of a 720-pixel screen height, where the
 * current trick name appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RiderRuleTests {
	static string TrickLabel { get { return GUI.Drawn.First(c => c.Kind == "Label" && c.Rect.y == 720 * 0.58f).Text; } }

	[Fact]
	public void SwitchedGrabsAreJoinedWithToAndTheSpinIsRoundedTo180() {
		Game game = Level.Enter(2);
		// The tilt held through both grabs gives the spin, and releasing Grab1 before pressing
		// Grab3 makes the two grabs join with "to".
		game.Run("hold Push 1", "tilt 0.5", "click Ollie", "press Grab1", "wait 0.2", "release Grab1", "press Grab3", "wait 0.2", "release Grab3", "wait 0.6", "tilt 0");
		Assert.Equal("180 Nosegrab to Method", TrickLabel);
		// A 0.1 tilt gives too little spin to name, so only "Ollie" shows.
		game.Run("wait 1.2", "tilt 0.1", "click Ollie", "wait 1", "tilt 0");
		Assert.Equal("Ollie", TrickLabel);
	}

	[Fact]
	public void TheGrindIsNamedByTheButtonHeldWhenLandingOnTheRail() {
		Game game = Level.Enter(2);
		// The screen point is still held when the board meets the rail, and that picks the grind's
		// name.
		game.Run("hold Push 2", "click Ollie", "press 1152,424", "wait 0.8");
		Assert.Equal("Boardslide", TrickLabel);
		game.Run("release 1152,424", "wait 1.5");
		Assert.True(Play.Shows("Ollie + Boardslide"));
	}

	[Fact]
	public void ALineIsItsTricksPointsTimesTheirCountAndClosesAfterASecondOnTheGround() {
		Game game = Level.Enter(2);
		game.Run("hold Push 1", "click Ollie", "wait 0.9", "click Ollie", "wait 0.9");
		Assert.True(Level.Rider.PointsLabel && Play.Shows("Ollie + Ollie") && Play.Shows("x2"));
		// Half a second after landing the line is still open; about 1.1 seconds after, it has
		// closed.
		game.Run("wait 0.5");
		Assert.True(Level.Rider.PointsLabel);
		game.Run("wait 0.6");
		Assert.False(Level.Rider.PointsLabel);
		// The two Ollies' points times the x2 count give 400.
		Assert.Equal("400", Level.Score);
	}

	[Fact]
	public void ChallengesPassTheirNextTierOnlyAndRetireAfterTheFifth() {
		Game game = Level.Enter(0, () => PlayerPrefs.SetFloat("Chal1", 5));
		MenuToMap carrier = Level.Carrier;
		carrier.StartCoroutine(carrier.ChallengeTry(0, 100, 451, 0, 0));
		game.Wait(2);
		// A try at 451 earns neither Chal2 nor anything that changes Chal1, which is already at 5.
		Assert.Equal(0, PlayerPrefs.GetFloat("Chal2"));
		Assert.Equal(5, PlayerPrefs.GetFloat("Chal1"));
		carrier.StartCoroutine(carrier.ChallengeTry(5.5f, 0, 452, 0, 0));
		// Chal0 is set at once, but Chal2 only after the coroutine has waited.
		Assert.Equal(1, PlayerPrefs.GetFloat("Chal0"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Chal2"));
		game.Wait(1.6f);
		Assert.Equal(1, PlayerPrefs.GetFloat("Chal2"));
		Assert.True(Play.Shows("Challenge Completed!\r\nLand a 540 degree spin\r\n+1000 points!"));
		carrier.StartCoroutine(carrier.ChallengeTry(10.5f, 0, 0, 0, 0));
		game.Wait(0.1f);
		Assert.True(Play.Shows("Challenge Completed!\r\nManual for 10 seconds\r\n+2000 points!"));
	}

	[Fact]
	public void AScoreRunThatPassesTheNextThresholdEarnsASkillPoint() {
		Game game = Level.Enter(0, () => PlayerPrefs.SetInt("AccPoints", 13000));
		Level.GrindLine(game);
		// The 150-second wait runs out the score run so that its results and the Continue button
		// show.
		game.Run("wait 150", "click Continue");
		Assert.True(Play.Shows("You earned a new skill point!"));
	}

	[Fact]
	public void SkateTakesOnlyTheExactLineAndKeepsABetterRecord() {
		Game game = Level.Enter(1, () => PlayerPrefs.SetInt("SkateScoreMap1", 3));
		game.Run("hold Push 1", "hold Up 0.5", "wait 1.2");
		Assert.False(Play.Shows("Trick Landed!"));
		Assert.True(Play.Shows("Trick To Do: \r\nOllie"));
		// Five bails use up every letter, which ends the run.
		for (int i = 0; i < 5; i++) Level.Bail(game);
		Assert.True(Play.Shows("Completed 0/20 Tricks") && Play.Shows("Your best S-K-A-T-E score is 3/20"));
		Assert.Equal(3, PlayerPrefs.GetInt("SkateScoreMap1"));
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void TheChallengeSoundPlaysAndPausesUnlessMuted(int mute, bool heard) {
		Game game = Level.Enter(0, () => PlayerPrefs.SetInt("Mute", mute));
		Level.GrindLine(game);
		AudioSource sounds = Level.Rider.transform.Find("Sounds").GetComponent<AudioSource>();
		Assert.Equal(heard, sounds.isPlaying && sounds.clip.name == "Clip3");
		// Escape pauses the sound; Resume brings it back only when it was playing before.
		game.Run("key Escape");
		Assert.False(sounds.isPlaying);
		game.Run("click Resume");
		Assert.Equal(heard, sounds.isPlaying);
	}
}
