/*
 * Checks the menu's rules on stored data rather than its screens: colour text that reads back,
 * layouts under a decimal comma culture, bad CustomSetup digits, skill point thresholds,
 * migrations keyed on LastLoadedVersion and a damaged PlayerData.dat. Each case seeds preferences
 * through Play.Start before the menu runs, then reads back PlayerPrefs or the drawn text.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuRuleTests {
	[Fact]
	public void StringToColorReadsBackWhatColorToStringWrote() {
		Play.Start();
		Color c = new Color(1, 0.5f, 0.25f, 0.75f);
		Assert.Equal("RGBA(1.000, 0.500, 0.250, 0.750)", c.ToString());
		Assert.Equal(c, Play.Menu.StringToColor(c.ToString()));
	}

	[Fact]
	public void TheLayoutAndColoursReadBackOnADecimalCommaDevice() {
		CultureInfo device = CultureInfo.CurrentCulture;
		// de-DE writes one half as 0,5, and the finally block puts the culture back so it does not
		// carry into later code on this thread.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			string data = Play.NewData();
			Game game = Play.Start(data);
			game.Run("click More..", "click Options", "click GUI Options", "click Move GUI Objects", "drag 200,500 300,400", "key Escape");
			Rect moved = Play.Drawn("Push").Rect;
			game.Run("click Save And Exit");
			game = Play.Start(data);
			game.Run("click More..", "click Options", "click GUI Options");
			Assert.Equal(moved, Play.Drawn("Push").Rect);
			Color c = new Color(1, 0.5f, 0.25f, 0.75f);
			Assert.Equal(c, Play.Menu.StringToColor(c.ToString()));
		}
		finally { CultureInfo.CurrentCulture = device; }
	}

	[Fact]
	public void CustomSetupFallsBackToTheFirstItemForMissingBadOrTooLargeDigits() {
		// Here '0' picks Hat 1, 'x' is not a digit, '3' and '9' are past the last pants and shoes,
		// and the fifth digit is missing, so every part falls back to item 1. Otherwise a digit d
		// picks item d + 1, as "2132" shows with Hat 3, Shirt 2 and Shoes 3.
		Game game = Play.Start(prefs: () => PlayerPrefs.SetString("CustomSetup", "0x39"));
		game.Run("click More..", "click Customize Skater");
		Assert.True(Play.Shows("Hat 1") && Play.Shows("Shirt 1") && Play.Shows("Pants 1") && Play.Shows("Shoes 1") && Play.Shows("Accessory 1"));
		Play.Start(prefs: () => PlayerPrefs.SetString("CustomSetup", "2132")).Run("click More..", "click Customize Skater");
		Assert.True(Play.Shows("Hat 3") && Play.Shows("Shirt 2") && Play.Shows("Pants 4") == false && Play.Shows("Pants 1") && Play.Shows("Shoes 3") && Play.Shows("Accessory 1"));
	}

	[Theory]
	[InlineData(0, 0, "0/30", "0", "14,000")]
	[InlineData(13999, 0, "0/30", "0", "14,000")]
	[InlineData(14000, 0, "1/30(+1)", "14,000", "36,000")]
	[InlineData(50000, 1, "2/30(+1)", "36,000", "66,000")]
	[InlineData(50000, 2, "2/30", "36,000", "66,000")]
	public void SkillPointThresholdsAndFreePoints(int points, int spent, string count, string from, string to) {
		Play.Start(prefs: () => { PlayerPrefs.SetInt("AccPoints", points); PlayerPrefs.SetInt("Skills3", spent); });
		Assert.True(Play.Shows(count) && Play.Shows(from) && Play.Shows(to));
	}

	[Fact]
	public void AccumulatedPointsAreSeededFromTheHighScores() {
		Play.Start(prefs: () => { PlayerPrefs.SetInt("HighScoreMap1", 9000); PlayerPrefs.SetInt("HighScoreMap9", 6000); });
		// 9,000 + 6,000 = 15,000, which passes the 14,000 threshold for one skill point.
		Assert.Equal(15000, PlayerPrefs.GetInt("AccPoints"));
		Assert.True(Play.Shows("1/30(+1)"));
	}

	[Fact]
	public void OldVersionMigrationsRunOnceEach() {
		string data = Play.NewData();
		Play.Start(data, () => {
			// Version 148 triggers the migrations. Afterwards the version is 157, the four digit
			// setup gains a fifth 0, the old GUI positions stay at the front with a pair added at
			// the end, and 12,000 is lowered to 10,000.
			PlayerPrefs.SetInt("LastLoadedVersion", 148);
			PlayerPrefs.SetString("CustomSetup", "1111");
			PlayerPrefs.SetString("GUIPositions", "0.5,0.5");
			PlayerPrefs.SetInt("HighScoreMap1", 12000);
		});
		Assert.Equal(157, PlayerPrefs.GetInt("LastLoadedVersion"));
		Assert.Equal("11110", PlayerPrefs.GetString("CustomSetup"));
		Assert.EndsWith("-0.02,0.38", PlayerPrefs.GetString("GUIPositions"));
		Assert.StartsWith("0.5,0.5-", PlayerPrefs.GetString("GUIPositions"));
		Assert.Equal(10000, PlayerPrefs.GetInt("HighScoreMap1"));
		Assert.True(Play.Shows("Not Now"));
		// A second start on the same data repeats none of this: the score stays at 10,000 and the
		// notice is gone.
		Play.Start(data);
		Assert.Equal(10000, PlayerPrefs.GetInt("HighScoreMap1"));
		Assert.False(Play.Shows("Not Now"));
	}

	[Fact]
	public void FirstStartMigratesOnlyAHighScoringPlayer() {
		// With 50,000 points the version stays 0 and no notice shows, while 50,001 sets it to 153
		// and hides the banner, so the check is strictly above 50,000.
		Play.Start(prefs: () => PlayerPrefs.SetInt("AccPoints", 50000));
		Assert.Equal(0, PlayerPrefs.GetInt("LastLoadedVersion"));
		Assert.False(Play.Shows("Not Now"));
		Play.Start(prefs: () => PlayerPrefs.SetInt("AccPoints", 50001));
		Assert.Equal(153, PlayerPrefs.GetInt("LastLoadedVersion"));
		Assert.True(Play.Logged("Ad HideBanner"));
	}

	[Fact]
	public void ADamagedSaveFileMeansAdsAreNotRemoved() {
		string data = Play.NewData();
		// Content that cannot be read in the save file must leave ads on and keep the remove-ads
		// icon shown.
		File.WriteAllText(Path.Combine(data, "PlayerData.dat"), "not a save file");
		Play.Start(data);
		Assert.False(Play.Menu.IsAdsRemoved());
		Assert.True(Play.Shows("NoAdsIcon"));
	}

	[Fact]
	public void BackKeyLeavesSubScreensOneLevelAtATime() {
		Game game = Play.Start();
		game.Run("click More..", "click Customize Board", "click Board Colors", "click BikePartIcons[1]", "key Escape");
		Assert.True(Play.Shows("BikePartIcons[0]"));
		game.Run("key Escape");
		Assert.True(Play.Shows("Board Shape"));
		game.Run("key Escape");
		Assert.True(Play.Shows("Customize Board"));
		game.Run("click Trick List", "key Escape");
		Assert.True(Play.Shows("Customize Board") && !Play.Shows("TrickListText"));
		game.Run("click Options", "click GUI Options", "click Move GUI Objects", "key Escape");
		Assert.True(Play.Shows("Save And Exit"));
		game.Run("key Escape");
		Assert.True(Play.Shows("Camera Options"));
	}
}
