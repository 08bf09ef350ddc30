/*
 * Enters a level through Level.Enter with a mode index (0 the timed score run, 1 S-K-A-T-E, 2 Free
 * Run), sometimes after seeding preferences. It then drives the rider with timed holds, clicks,
 * tilts and waits, and checks positions, scores, drawn text and stored results. Level.GrindLine,
 * Ollie and Bail are the scripted moves that the cases share, and Play.NewData gives a data folder
 * whose results can be read back after the run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests {
	[Fact]
	public void TheRiderStartsAtSpawnWithTheSkatersItemsAndTheCameraOptions() {
		// Digits 2 and 1 pick Hat3 and Shirt2, each item number one above its digit, and the
		// stored distance 4 reaches the third person camera, which follows the rider's CamPos.
		Game game = Level.Enter(0, () => { PlayerPrefs.SetString("CustomSetup", "21000"); PlayerPrefs.SetFloat("CamDistance", 4); });
		Transform board = Level.Rider.transform.Find("SaltoObj/NewSkateboard3");
		Assert.True(board.Find("Hat3").gameObject.activeSelf && board.Find("Shirt2").gameObject.activeSelf);
		Assert.False(board.Find("Hat1").gameObject.activeSelf);
		Assert.Equal(Vector3.zero, Level.Rider.transform.position);
		SmoothFollow follow = GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>();
		Assert.True(follow.enabled && follow.distance == 4 && follow.target == Level.Rider.CamPos);
		Assert.Equal("RampTextures[4]", Level.Carrier.Ramp1Mat.GetTexture("_MainTex").name);
	}

	[Fact]
	public void ScoreRunScoresLinesCompletesChallengesAndEndsWithResultsAndSkillPoints() {
		string data = Play.NewData();
		Game game = Level.Enter(0, data: data);
		Level.GrindLine(game);
		// The grind line's combo passes 1,000 points, which completes the first tier of challenge
		// 4 and adds a bonus of 1,000 points.
		Assert.True(Play.Shows("Challenge Completed!\r\nLand a combo of 1000 points\r\n+1000 points!"));
		Assert.True(int.Parse(Level.Score) > 1000);
		Assert.Equal(1, PlayerPrefs.GetFloat("Chal4"));
		// The run lasts about 150 s, so the score is read at 140 s, before the results replace it.
		game.Wait(140);
		int score = int.Parse(Level.Score);
		game.Wait(10);
		Assert.True(Play.Shows("You scored " + score.ToString("n0") + " points!\r\n\r\nThats a new record!"));
		Assert.Equal(score, PlayerPrefs.GetInt("HighScoreMap1"));
		// Accumulated points gain the score plus the 1,000 bonus, and the next skill point is
		// shown as 14,000 minus both.
		Assert.Equal(score + 1000, PlayerPrefs.GetInt("AccPoints"));
		game.Run("click Continue");
		Assert.True(Play.Shows("Get another " + (14000 - score - 1000).ToString("n0") + " accumulated points to earn a new skill point!"));
		game.Run("click Back to menu", "wait 0.1", "click More..", "click Challenges");
		Assert.Equal(0, Engine.ActiveScene);
		// With its first tier done, challenge 4 now asks for 1,500.
		Assert.True(Play.Shows("Land a combo of 1500 points"));
	}

	[Fact]
	public void ARestartedScoreRunAddsOnlyItsOwnChallengePoints() {
		Game game = Level.Enter(0);
		Level.GrindLine(game);
		game.Wait(150);
		int saved = PlayerPrefs.GetInt("AccPoints");
		MenuToMap carrier = Level.Carrier;
		// Re-initialises the carrier, reloads scene 1 and restarts its Start coroutine by hand, so
		// the same carrier runs a second score run.
		carrier.InitializeThis();
		SceneManager.LoadScene(1);
		game.Frames(1);
		carrier.StartCoroutine(carrier.Start());
		game.Wait(151);
		Assert.True(Play.Shows("Continue"));
		// The second run scores nothing, so accumulated points must not move, and any repeat of
		// the earlier challenge bonus would show up here.
		Assert.Equal(saved, PlayerPrefs.GetInt("AccPoints"));
	}

	[Fact]
	public void SkateShowsTheTrickToDoAndLandingItOpensTheProgressWindow() {
		Game game = Level.Enter(1);
		// S-K-A-T-E starts with the Ollie and spawns the rider at -10 on x.
		Assert.True(Play.Shows("Trick To Do: \r\nOllie"));
		Assert.Equal(new Vector3(-10, 0, 0), Level.Rider.transform.position);
		Level.Ollie(game);
		// A landed trick disables the rider and opens the progress window, and Next re-enables the
		// rider at the spawn point with the next trick.
		Assert.True(Play.Shows("Trick Landed!") && Play.Shows("Spot  1/4") && Play.Shows("Trick 2/5") && Play.Shows("Next Trick:\r\n180 Ollie"));
		Assert.False(Level.Rider.enabled);
		game.Run("click Next");
		Assert.True(Level.Rider.enabled && Play.Shows("Trick To Do: \r\n180 Ollie"));
		Assert.Equal(new Vector3(-10, 0, 0), Level.Rider.transform.position);
	}

	[Fact]
	public void SkateBailsGiveLettersAndFiveLose() {
		string data = Play.NewData();
		Game game = Level.Enter(1, data: data);
		Level.Ollie(game);
		game.Run("click Next");
		// Four bails follow the first landed trick, and the letters T and E are then checked by
		// colour, T with full red and E with full green.
		for (int i = 0; i < 4; i++) Level.Bail(game);
		Assert.True(Play.Drawn("T").Color.r == 1 && Play.Drawn("E").Color.g == 1);
		Level.Bail(game);
		// The fifth bail loses the game, and one landed trick of 20 beats the stored 0, so it is
		// saved as SkateScoreMap1, which the menu then shows.
		Assert.True(Play.Shows("You lost the game...") && Play.Shows("Completed 1/20 Tricks") && Play.Shows("You beat your own S-K-A-T-E score!"));
		Assert.Equal(1, PlayerPrefs.GetInt("SkateScoreMap1"));
		game.Run("click Continue", "click Back to menu", "wait 0.1");
		Assert.True(Play.Shows("S-K-A-T-E 1/20"));
	}

	[Fact]
	public void FreeRunShowsTheLabelAndTheLastLinesPoints() {
		Game game = Level.Enter(2);
		Assert.True(Play.Shows("Free Run Mode"));
		Level.GrindLine(game);
		Assert.True(int.Parse(Level.Score) > 1000);
		Level.Ollie(game);
		// Free Run shows only the last line's points, so a lone ollie after the grind line reads
		// 100.
		Assert.Equal("100", Level.Score);
	}

	[Fact]
	public void PauseMenuTrickListRespawnPointsAndQuit() {
		Game game = Level.Enter(0);
		game.Run("hold Push 1", "key Escape");
		// Escape pauses the game, which stops time and disables the rider, and Set RP is allowed
		// while the rider is on the ground.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Drawn("Set RP").Disabled || Level.Rider.enabled);
		game.Run("click Show Trick List");
		Assert.True(Play.Shows("TrickListText"));
		game.Run("key Escape", "click Set RP", "click Yes");
		Vector3 rp = GameObject.Find("SpawnPos").transform.position;
		// The respawn point is moved forward, past z 1, to where the rider stood after a second of
		// pushing.
		Assert.True(Level.Rider.enabled && Time.timeScale == 1 && rp.z > 1);
		game.Run("hold Push 1", "click Ollie", "key Escape");
		// In the air after an ollie, Set RP is disabled.
		Assert.True(Play.Drawn("Set RP").Disabled);
		game.Run("click Go to RP", "click Yes");
		Assert.Equal(rp, Level.Rider.transform.position);
		// Going to the point also leaves the rider on the ground and at rest.
		Assert.True(Level.Rider.Grounded && Level.Rider.Speed == 0);
		game.Run("key Escape", "click Resume");
		Assert.True(Level.Rider.enabled && Time.timeScale == 1);
		game.Run("key Escape", "click Quit", "click No");
		Assert.True(Play.Shows("Resume"));
		// No returns to the pause menu, and Yes shows a loading text, with scene 0 appearing 0.1 s
		// later.
		game.Run("click Quit", "click Yes");
		Assert.True(Play.Shows("Loading main menu..."));
		game.Wait(0.1f);
		Assert.True(Engine.ActiveScene == 0 && Play.Shows("Play Map"));
	}

	[Fact]
	public void FallingDropsTheLineRagdollsAndCountsAFall() {
		Game game = Level.Enter(0);
		// Holding Grab1 through the landing makes the rider fall: a ragdoll replaces the model and
		// the line's points are lost.
		game.Run("hold Push 0.5", "click Ollie", "press Grab1", "wait 1");
		Assert.NotNull(GameObject.Find("RagDollPfb(Clone)"));
		Assert.Null(GameObject.Find("SaltoObj"));
		game.Run("release Grab1", "wait 2");
		Assert.True(Level.Rider.Model.gameObject.activeSelf && Level.Rider.enabled);
		Assert.Equal("0", Level.Score);
		game.Wait(150);
		// The results list ends with 1, for the single fall.
		Assert.Equal("0\r\n\r\n0\r\n\r\n0\r\n\r\n1", GUI.Drawn.First(c => c.Text != null && c.Text.StartsWith("0\r\n")).Text);
	}

	[Fact]
	public void ButtonsModeFirstPersonSkillsAndTextColourAreCarriedIn() {
		Game game = Play.Start(prefs: () => {
			PlayerPrefs.SetInt("ControlWith", 1);
			PlayerPrefs.SetInt("IsCamFirstPerson", 1);
			PlayerPrefs.SetInt("Skills0", 5);
		});
		// Two clicks on 890,504 make the text red, which is checked on the label at 58 % of the
		// 720 px height, that is y 417.6.
		game.Run("click More..", "click Options", "click GUI Options", "click 890,504", "click 890,504", "click Save And Exit");
		game.Run("key Escape", "key Escape", "click Play Map", "wait 0.2");
		Assert.True(Play.Shows("Left") && Play.Shows("Right"));
		game.Run("hold Push 4", "hold Right 0.5");
		// Five levels in Skills0 let four seconds of pushing reach a speed from 11.5 to 12.
		Assert.InRange(Level.Rider.Speed, 11.5f, 12);
		Assert.True(Level.Rider.transform.position.x > 0.5f);
		Transform cam = GameObject.FindWithTag("MainCamera").transform;
		Assert.False(cam.GetComponent<SmoothFollow>().enabled);
		// First person places the camera 1.6 units above the rider and turns SmoothFollow off.
		Assert.Equal(Level.Rider.transform.position + Vector3.up * 1.6f, cam.position);
		Assert.Equal(Color.red, GUI.Drawn.First(c => c.Kind == "Label" && c.Rect.y == 720 * 0.58f).Color);
	}

	[Fact]
	public void TiltTurnsAndTheTurnButtonsAreHidden() {
		Game game = Level.Enter(0);
		Assert.False(Play.Shows("Left") || Play.Shows("Right"));
		// A tilt of -1 steers toward negative x, and no turn buttons are needed.
		game.Run("tilt -1", "hold Push 1");
		Assert.True(Level.Rider.transform.position.x < -0.1f);
	}

	[Theory]
	[InlineData(0, false, true)]
	[InlineData(0, true, false)]
	[InlineData(1, false, false)]
	[InlineData(1, true, true)]
	public void FlyOutAtTheRampFollowsTheChoice(int toFlyOut, bool down, bool flies) {
		// The rider flies out past z 47 at the ramp with ToFlyOut 0 unless Down is held, and with
		// ToFlyOut 1 only when Down is held.
		Game game = Level.Enter(0, () => PlayerPrefs.SetInt("ToFlyOut", toFlyOut));
		game.Run("hold Push 4");
		if (down) game.Run("press Down");
		game.Wait(3);
		if (down) game.Run("release Down");
		game.Wait(1.5f);
		Assert.Equal(flies, Level.Rider.transform.position.z > 47);
	}

	[Fact]
	public void TheBoardShapeChosenInTheMenuShowsOnTheRider() {
		Game game = Play.Start();
		game.Run("click More..", "click Customize Board", "click Board Shape", "click >", "click Back", "key Escape", "key Escape", "click Play Map", "wait 0.2");
		Transform board = Level.Rider.transform.Find("SaltoObj/NewSkateboard3");
		// The second board shape, picked with one step in the menu, carries into the level as
		// Board2.
		Assert.True(board.Find("Board2").gameObject.activeSelf);
		Assert.False(board.Find("Board1").gameObject.activeSelf || board.Find("Board3").gameObject.activeSelf);
	}

	[Fact]
	public void FreeRunBreaksForTheKeepPlayingPromptEveryHundredFiftySecondsUnlessAdsAreRemoved() {
		Game game = Level.Enter(2);
		// The prompt comes at 150 s: it is absent at 149 s but shown by 150.1 s, with time and the
		// rider paused.
		game.Wait(149);
		Assert.False(Play.Shows("Keep Playing"));
		game.Wait(1.1f);
		Assert.True(Play.Shows("Keep Playing") && !Level.Rider.enabled && Time.timeScale == 0);
		game.Run("click Keep Playing");
		Assert.True(Play.Logged("Ad RequestInterstitialShow") && Play.Shows("Click to resume game"));
		game.Run("click Click to resume game");
		Assert.True(Level.Rider.enabled && Time.timeScale == 1 && Play.Logged("Ad DestroyInterstitial"));
		Engine.Events.Clear();
		// An interstitial is requested 91 s after resuming, and the next prompt follows at 150.2
		// s.
		game.Wait(91);
		Assert.True(Play.Logged("Ad RequestInterstitialLoad"));
		game.Wait(59.2f);
		Assert.True(Play.Shows("Keep Playing"));

		game = Level.Enter(2, () => PlayerPrefs.SetInt("AdsRemoved", 1));
		// With AdsRemoved set, no prompt appears and no Ad event is logged for 160 s.
		game.Wait(160);
		Assert.False(Play.Shows("Keep Playing") || Play.Logged("Ad"));
	}
}
