/*
 * Drives the main menu as a player would, by clicking named buttons or screen points, holding,
 * dragging and pressing Escape. It then checks what the menu draws, logs and stores in
 * PlayerPrefs. Several cases start twice on one folder from Play.NewData to show that a choice
 * survives a restart, and others seed preferences before the start. Ads, purchases and links are
 * checked only through the logged events.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void StartShowsPriceRequestsBannerAndRestoresTheSavedMenu() {
		// Stored map 3 shows as Map4 and mode 1 as S-K-A-T-E. Graphics choice 1 becomes quality
		// level 4, mute gives volume 0, and board shape 2 makes Board3 the visible board.
		Play.Start(prefs: () => {
			PlayerPrefs.SetInt("LastPlayedMap", 3);
			PlayerPrefs.SetInt("LastPlayedMode", 1);
			PlayerPrefs.SetInt("GraphicsQuality", 1);
			PlayerPrefs.SetInt("Mute", 1);
			PlayerPrefs.SetInt("PartsBody", 2);
		});
		Assert.Equal("$0.99", GUI.Drawn.Last(c => c.Kind == "Label" && c.Text.StartsWith("$")).Text);
		Assert.True(Play.Shows("NoAdsIcon"));
		Assert.True(Play.Logged("Ad RequestSmartBanner"));
		Assert.True(Play.Shows("Map4") && Play.Shows("S-K-A-T-E") && Play.Shows("S-K-A-T-E 0/20"));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(0, Play.Menu.GetComponent<AudioSource>().volume);
		Assert.True(GameObject.Find("Board3").activeSelf);
		Assert.Null(GameObject.Find("Board1"));
	}

	[Fact]
	public void MapAndModeArrowsShowTheHighScoreAndPlayMapLoadsTheLevel() {
		Game game = Play.Start(prefs: () => PlayerPrefs.SetInt("HighScoreMap2", 12000));
		game.Run("click >");
		Assert.True(Play.Shows("Map2") && Play.Shows("Highscore: 12,000"));
		// The click on 384,612 opens the description of the current mode, which Okay closes.
		game.Run("click 384,612");
		Assert.True(Play.Shows("Okay") && Play.Shows(Play.Menu.GameModeText[0]));
		game.Run("click Okay", "click Play Map");
		Assert.True(Play.Shows("Loading... Get ready!"));
		// Map2 is stored as index 1 and loads scene 2, one above the stored index.
		Assert.Equal(1, PlayerPrefs.GetInt("LastPlayedMap"));
		game.Wait(0.2f);
		Assert.Equal(2, Engine.ActiveScene);
		Assert.NotNull(GameObject.Find("MenuToMapPfb(Clone)"));
		Assert.NotNull(GameObject.Find("PlayerPfb(Clone)"));
	}

	[Fact]
	public void ModeArrowsStepThroughTheThreeModes() {
		Game game = Play.Start();
		// On the first mode the left arrow is disabled. Each click on 582,594 steps forward, and
		// on Free Run, the third and last mode, the right arrow is disabled and no high score
		// shows.
		Assert.True(GUI.Drawn.Where(c => c.Text == "<").Last().Disabled);
		game.Run("click 582,594");
		Assert.True(Play.Shows("S-K-A-T-E 0/20"));
		game.Run("click 582,594");
		Assert.True(Play.Shows("Free Run") && !GUI.Drawn.Any(c => c.Text != null && c.Text.StartsWith("Highscore")));
		Assert.True(GUI.Drawn.Where(c => c.Text == ">").Last().Disabled);
	}

	[Fact]
	public void SkaterChoicesAndColoursAreSavedByAcceptAndDroppedByCancel() {
		string data = Play.NewData();
		Game game = Play.Start(data);
		// The '>' click moves the hat from item 1 to item 2, which is stored as the first digit of
		// CustomSetup. The picker is held on a colour and accepted before the screen's own Accept.
		game.Run("click More..", "click Customize Skater", "click >", "click colorPicker", "hold 300,300 0.2", "click Accept");
		Color picked = Play.Menu.CustomMats[0].color;
		Assert.NotEqual(Color.white, picked);
		game.Run("click Accept");
		Assert.Equal("10000", PlayerPrefs.GetString("CustomSetup"));
		// The click on 499,317 changes the shirt, and Cancel and Escape both drop that change, so
		// the setup stays 10000 and Shirt 1 shows again.
		game.Run("click Customize Skater", "click 499,317", "click Cancel");
		Assert.Equal("10000", PlayerPrefs.GetString("CustomSetup"));
		game.Run("click Customize Skater", "click 499,317", "key Escape", "click Customize Skater");
		Assert.True(Play.Shows("Hat 2") && Play.Shows("Shirt 1"));

		// A new start on the same folder restores the hat and the picked colour, and the colours
		// are compared by their text.
		Play.Start(data).Run("click More..", "click Customize Skater");
		Assert.True(Play.Shows("Hat 2"));
		Assert.Equal(picked.ToString(), Play.Menu.CustomMats[0].color.ToString());
		Assert.True(GameObject.Find("Hat2").activeSelf);
	}

	[Fact]
	public void SecondColourPickerOpensFromTheFifthShirt() {
		Game game = Play.Start();
		game.Run("click More..", "click Customize Skater");
		// Four steps reach shirt 5, which enables the third colour picker. The click on 682,317
		// opens it, and its colour is stored under ShirtCol2.
		for (int i = 0; i < 4; i++) game.Run("click 499,317");
		Assert.False(GUI.Drawn.Where(c => c.Texture == "colorPicker").ElementAt(2).Disabled);
		game.Run("click 682,317", "hold 300,300 0.2", "click Accept", "click Accept");
		Assert.NotEqual("RGBA(1.000, 1.000, 1.000, 1.000)", PlayerPrefs.GetString("ShirtCol2"));
	}

	[Fact]
	public void BoardShapeColoursAndDesignAreSavedAndRestored() {
		string data = Play.NewData();
		Game game = Play.Start(data);
		// The second board shape is stored as PartsBody 1 and shows as Board2 after the restart,
		// and the colour and design index 1 come back too.
		game.Run("click More..", "click Customize Board", "click Board Shape", "click >", "click Back");
		Assert.Equal(1, PlayerPrefs.GetInt("PartsBody"));
		game.Run("click Board Colors", "click BikePartIcons[0]", "hold 100,600 0.2", "click Accept");
		string board = PlayerPrefs.GetString("BoardCol");
		Assert.NotEqual("RGBA(1.000, 1.000, 1.000, 1.000)", board);
		game.Run("click BikePartIcons[4]", "click >", "click Accept");
		Assert.Equal(1, PlayerPrefs.GetInt("BoardDesign"));

		Play.Start(data);
		Assert.Equal(board, Play.Menu.BoardMat.color.ToString());
		Assert.Equal("BoardDesignTextures[1]", Play.Menu.BoardDesignMat.mainTexture.name);
		Assert.True(GameObject.Find("Board2").activeSelf);
	}

	[Fact]
	public void OptionsSetSoundFlyOutAndCameraAndTheLayoutEditorMovesAndSaves() {
		Game game = Play.Start();
		game.Run("click More..", "click Options", "click Disabled", "click Press Down");
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Assert.Equal(1, PlayerPrefs.GetInt("ToFlyOut"));
		// Holding 300,340 moves the distance slider to about 3.07, which is checked to two decimal
		// places.
		game.Run("click Camera Options", "click Third Person Camera Options", "hold 300,340 0.1", "click Accept");
		Assert.Equal(3.07f, PlayerPrefs.GetFloat("CamDistance"), 2);
		game.Run("click First Person");
		Assert.Equal(1, PlayerPrefs.GetInt("IsCamFirstPerson"));
		// One click on 890,504 sets GUIColor to 1, and after the drag from 200,500 to 300,400 the
		// stored positions begin with 0.098.
		game.Run("click Back", "click GUI Options", "click Buttons", "click 890,504", "click Move GUI Objects", "drag 200,500 300,400", "key Escape", "click Save And Exit");
		Assert.Equal(1, PlayerPrefs.GetInt("ControlWith"));
		Assert.Equal(1, PlayerPrefs.GetInt("GUIColor"));
		Assert.StartsWith("0.098", PlayerPrefs.GetString("GUIPositions"));
		Assert.True(Play.Shows("GUI Options") && Play.Shows("Camera Options"));
	}

	[Fact]
	public void CameraTuningResetToDefault() {
		Game game = Play.Start();
		// Reset To Default returns the distance to 2.9 even after the slider was moved.
		game.Run("click More..", "click Options", "click Camera Options", "click Third Person Camera Options", "hold 500,340 0.1", "click Reset To Default", "click Accept");
		Assert.Equal(2.9f, PlayerPrefs.GetFloat("CamDistance"));
	}

	[Fact]
	public void GraphicsQualityIsSetAndKept() {
		string data = Play.NewData();
		// High sets quality level 4, and the same level is set again on the next start.
		Play.Start(data).Run("click More..", "click Graphics Options", "click High");
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Play.Start(data);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SkillPointsAreSpentAndTakenBackAndAcceptKeepsThem() {
		Game game = Play.Start(prefs: () => PlayerPrefs.SetInt("AccPoints", 50000));
		Assert.True(Play.Shows("2/30(+2)") && Play.Shows("36,000") && Play.Shows("66,000"));
		// 50,000 points give two free points. Both + clicks use them up and disable +, then -
		// gives one back, and Accept stores one point in Skills0 and leaves one free in the button
		// label.
		game.Run("click More..", "click Skater Skills (2)", "click +", "click +");
		Assert.True(Play.Shows("Free Skill Points: 0") && GUI.Drawn.First(c => c.Text == "+").Disabled);
		game.Run("click -", "click Accept");
		Assert.Equal(1, PlayerPrefs.GetInt("Skills0"));
		Assert.True(Play.Shows("Skater Skills (1)"));
	}

	[Fact]
	public void ChallengesShowTheNextTierAndProgress() {
		Game game = Play.Start(prefs: () => { PlayerPrefs.SetFloat("Chal0", 2); PlayerPrefs.SetFloat("Chal4", 5); });
		game.Run("click More..", "click Challenges");
		// Two and five completed tiers make 7 of 25.
		Assert.True(Play.Shows("Challenges Completed 7/25") && Play.Shows("Manual for 15 seconds") && Play.Shows("Challenge Completed"));
	}

	[Fact]
	public void TrickListShowsBothPicturesAndHowToPlayOpensTheVideo() {
		Game game = Play.Start();
		game.Run("click More..", "click Trick List");
		Assert.True(Play.Shows("TrickListText"));
		game.Run("click Grind List");
		Assert.True(Play.Shows("GrindListText"));
		game.Run("click Back", "click How To Play");
		Assert.True(Play.Logged("OpenURL https://www.youtube.com/"));
	}

	[Fact]
	public void BackKeyGoesOneScreenBackEachPressThenOpensTheQuitOverlay() {
		Game game = Play.Start();
		game.Run("click More..", "click Options", "click Camera Options", "key Escape");
		Assert.True(Play.Shows("GUI Options"));
		game.Run("key Escape");
		Assert.True(Play.Shows("Customize Skater"));
		game.Run("key Escape");
		Assert.True(Play.Shows("Play Map"));
		game.Run("key Escape");
		// At the top screen Escape opens the quit overlay and disables the menu behind it. Cancel
		// enables the menu again, and Exit Game ends the run and records Quit.
		Assert.True(Play.Shows("Exit Game") && Play.Drawn("Play Map").Disabled);
		game.Run("click Cancel");
		Assert.False(Play.Drawn("Play Map").Disabled);
		game.Run("key Escape", "click Exit Game");
		Assert.True(game.Ended && Play.Logged("Quit"));
	}

	[Fact]
	public void NewGameNoticeAndFullPageOpenTheLinkOrClose() {
		Game game = Play.Start(prefs: () => PlayerPrefs.SetInt("AccPoints", 60000));
		Assert.True(Play.Shows("Not Now"));
		// 60,000 points bring up the new game notice, its link is only recorded, and Okay returns
		// to the main screen.
		game.Run("click Try it", "click Okay");
		Assert.True(Play.Logged("OpenURL market://details?id=newgame") && Play.Shows("Play Map"));
		game.Run("click NewIconRound");
		Assert.True(Play.Shows("NewGameFullPageAd"));
		game.Run("click BlackCloseButton");
		Assert.True(Play.Shows("Play Map"));
	}

	[Fact]
	public void RemoveAdsAsksThePurchaseObjectWhichAnswersUnpaid() {
		string data = Play.NewData();
		Game game = Play.Start(data);
		game.Run("click NoAdsIcon");
		// The purchase object answers not paid, so the icon stays and AdsRemoved stays false.
		Assert.True(Play.Logged("IAP BuyNoAds: not paid") && Play.Shows("NoAdsIcon"));
		Assert.False(Play.Menu.AdsRemoved);

		Play.Menu.BoughtNoAds();
		// With preferences wiped, only PlayerData.dat is left to carry the purchase. The next
		// start skips the banner, the price request and the icon, and it writes AdsRemoved back as
		// 1.
		PlayerPrefs.DeleteAll();
		Assert.True(File.Exists(Path.Combine(data, "PlayerData.dat")));
		Play.Start(data);
		Assert.False(Play.Shows("NoAdsIcon") || Play.Logged("Ad RequestSmartBanner") || Play.Logged("IAP GetPrices"));
		Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
	}
}
