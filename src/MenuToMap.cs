/*
 * Runs one level's play session. On start it picks ramp textures for the scene, spawns the player
 * and camera, turns on the chosen board items and loads saved progress. It then drives the mode
 * set in GameMode: 0 is a timed run that adds up trick points, awards tiered challenges and saves
 * scores when the clock runs out; 1 is an S-K-A-T-E game over spots and tricks, with a letter
 * added on each fall; 2 is a free run with repeating ad breaks. Update runs the clock, the pause
 * key and ad timing, and OnGUI draws every screen from shared flags such as TimeUp, ShowQuit,
 * QuitTo, ShowAd and Exitting. LoadProgress works out skill-point progress, ShowExitScreen
 * displays it, and returning to the menu loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Boo.Lang.Runtime;
using System.Collections;
using System;
using UnityScript.Lang;
using System.Collections.Generic;

[Serializable]
public class MenuToMap : MonoBehaviour
{
	/// <summary>
	/// Start writes one pair of RampTextures into the _MainTex of this material and Ramp2Mat.
	/// </summary>
	public Material Ramp1Mat;

	/// <summary>
	/// Challenge descriptions, in the same order as the ChallengeVals rows. ChallengeTry splits
	/// each one at '#' and puts the tier's target between the two halves, so row 0 at tier 0 reads
	/// "Manual for 5 seconds".
	/// </summary>
	[NonSerialized]
	private static string[] ChallengeTexts = new string[]
	{
		"Manual for # seconds",
		"Slide/Grind for # seconds",
		"Land a # degree spin",
		"Hold a grab for # seconds",
		"Land a combo of # points"
	};

	/// <summary>
	/// Five tier targets per challenge, one row per ChallengeTexts entry. ChallengeBoard[k] picks
	/// the column, so a challenge is finished once its counter reaches 5. ChallengeTry compares row
	/// 2 with an 89 degree allowance.
	/// </summary>
	[NonSerialized]
	private static float[][] ChallengeVals = new float[][]
	{
		new float[]
		{
			5F,
			10F,
			15F,
			20F,
			25F
		},
		new float[]
		{
			5F,
			10F,
			15F,
			20F,
			25F
		},
		new float[]
		{
			540F,
			720F,
			900F,
			1080F,
			1260F
		},
		new float[]
		{
			1F,
			1.3F,
			1.6F,
			1.9F,
			2.2F
		},
		new float[]
		{
			1000F,
			1500F,
			2000F,
			2500F,
			3000F
		}
	};

	public Material Ramp2Mat;

	/// <summary>
	/// Three pairs in order: indices 0-1, 2-3 and 4-5 go to Ramp1Mat and Ramp2Mat for text packs 0,
	/// 1 and 2.
	/// </summary>
	public Texture2D[] RampTextures = new Texture2D[6];

	public GameObject TrannyPfb;

	/// <summary>
	/// Build index of the custom-map scene. Start skips the texture swap there and runs the custom
	/// map setup instead, and mode 0 saves no high score for it.
	/// </summary>
	[NonSerialized]
	private static int LastLevel = 10;

	/// <summary>
	/// Highest zero-based spot index, so S-K-A-T-E runs through spots 0 to 3. That is four spots,
	/// matching the "/4" shown in the landed window.
	/// </summary>
	[NonSerialized]
	private static int SkateMaxSpots = 3;

	/// <summary>
	/// Highest zero-based trick index per spot. This gives five tricks per spot and, with four
	/// spots, the 20 tricks behind the "/20" score.
	/// </summary>
	[NonSerialized]
	private static int SkateMaxTricks = 4;

	/// <summary>
	/// Free-run seconds (TimePlayed) after which Update asks for an interstitial load.
	/// </summary>
	[NonSerialized]
	private static float AdLoadAfter = 90F;

	[NonSerialized]
	private static float AdShowAfter = 150F;

	public Texture2D greytext;

	public Texture2D yeltext;

	public Texture2D blacktext;

	public Texture2D PauseText;

	/// <summary>
	/// Child path under the spawned player where the board model sits; Start looks up the
	/// ItemNamesEnabled children beneath it.
	/// </summary>
	[NonSerialized]
	private static string ModelName = "SaltoObj/NewSkateboard3";

	/// <summary>
	/// Names of model children to turn on at start. The list ends at the first empty string, so any
	/// entries after a gap are ignored.
	/// </summary>
	public string[] ItemNamesEnabled = new string[10];

	public GameObject PlayerPfb;

	public GameObject MainCamPfb;

	/// <summary>
	/// Ramp text pack (0, 1 or 2) for each build index from 0 to 9. Index 10 is LastLevel and is
	/// never looked up.
	/// </summary>
	[NonSerialized]
	private static int[] WantedTextPack = new int[]
	{
		0,
		2,
		1,
		0,
		0,
		1,
		2,
		1,
		0,
		0
	};

	/// <summary>
	/// Start sets this true once the player is spawned. While it is false, Update and OnGUI return
	/// at once.
	/// </summary>
	private bool RightPlace;

	private bool ShowQuit;

	/// <summary>
	/// Seconds left in the mode 0 countdown. Update lowers it each frame and InitializeThis puts it
	/// back to 150.
	/// </summary>
	public float TimeLeft = 150F;

	private string TimeString;

	private int PointsEarned;

	private bool TimeUp;

	private Transform player;

	private bool BeatRecord;

	private string EndString;

	private SoundScript Sounds;

	/// <summary>
	/// Pending confirmation in the pause menu: 0 none, 1 quit to menu, 2 set respawn here, 3 go to
	/// respawn.
	/// </summary>
	private int QuitTo;

	/// <summary>
	/// ShowExitScreen greys out its button until this time. OnGUI writes it on every call while the
	/// break overlay is in state 1.
	/// </summary>
	private float EnableAtTime;

	/// <summary>
	/// End-of-run stats for the mode 0 summary: the largest single AddPoints value, the largest
	/// trickline and the number of Fallen calls.
	/// </summary>
	private int HighestTrick;

	private int FallenDownTimes;

	private int BestTrickLine;

	[HideInInspector]
	public GameObject Commercial;

	private bool TriedToLoadAd;

	private bool ShowAd;

	private bool Exitting;

	/// <summary>
	/// LoadProgress sets this when this run's points cross the next skill-point threshold.
	/// ShowExitScreen then shows the earned message instead of the points still needed.
	/// </summary>
	private bool EarnedSkillPoint;

	/// <summary>
	/// Skill points already earned, from 0 to 30, computed by LoadProgress from AcumTotal.
	/// </summary>
	private int HaveSkillPoints;

	/// <summary>
	/// Points gathered across runs, read from and saved to the AccPoints PlayerPrefs key.
	/// </summary>
	private int AcumTotal;

	[HideInInspector]
	public int[] ChallengeBoard = new int[5];

	private string ChallengeCompleted;

	private int ChallengePoints;

	private int ChallengePointsAll;

	/// <summary>
	/// OnGUI shows the challenge popup while Time.time is below this. A completion sets it 4
	/// seconds ahead.
	/// </summary>
	private float ChallengeTime;

	/// <summary>
	/// Whole second last shown on the clock. It starts at 1000 so that, with the default 150
	/// seconds, the first countdown frame builds TimeString.
	/// </summary>
	private int LastSecTime = 1000;

	private string PointsEarnedText = "0";

	[HideInInspector]
	public int GameMode;

	/// <summary>
	/// Seconds played in modes 1 and 2. Mode 1 uses it to time the letter fade and mode 2 to time
	/// ad loads and breaks; resuming from a break resets it.
	/// </summary>
	private float TimePlayed;

	/// <summary>
	/// Free-run break overlay state: 0 hidden, 1 Keep Playing button, 2 full-screen resume button.
	/// </summary>
	private int ShowFreeModeAd;

	private GameObject SkateParent;

	/// <summary>
	/// Up to three lines of the current trick, taken from SKATEScript.AllTricks. Entries 1 and 2
	/// are skipped when empty as SkateCurrentTrickText is built.
	/// </summary>
	private string[] SkateCurrentTrickArray = new string[5];

	private string SkateCurrentTrickText;

	private int SkateCurrentSpotInt;

	private int SkateCurrentTrickInt;

	/// <summary>
	/// 0.3 shows the small trick prompt and leaves the player free to move; 1 means the landed
	/// window fills the screen. The value also scales that window's box, and Escape only pauses
	/// while it is below 0.8.
	/// </summary>
	private float SkateGUIShow = 0.3F;

	/// <summary>
	/// Names of tricks released since the last landing or fall, joined with "\r\n". AddPoints
	/// compares this with SkateCurrentTrickText.
	/// </summary>
	private string LastTricksText = string.Empty;

	/// <summary>
	/// S-K-A-T-E letters picked up by falling in mode 1; the fifth one ends the game.
	/// </summary>
	private int SkateLetters;

	/// <summary>
	/// TimePlayed when the last letter was gained. OnGUI fades the letters in and out over the
	/// following 3 seconds.
	/// </summary>
	private float SkateLetterTime;

	private bool ShowTrickList;

	private bool ShowGrindList;

	public Texture2D TrickListText;

	public Texture2D GrindListText;

	[HideInInspector]
	public Vector2[] GUIPositions = new Vector2[15];

	[HideInInspector]
	public Color GUIColor;

	[HideInInspector]
	public Vector2[] GUISizes = new Vector2[15];

	public bool DoneFlag;

	public GUISkin CustomSkin;

	public bool AdsRemoved;

	public virtual System.Collections.IEnumerator Start()
	{
		// Because of this null yield, everything below runs one frame after Start begins.
		yield return null;
		this.DoneFlag = false;
		int BuildIndex = SceneManager.GetActiveScene().buildIndex;
		// Every scene except the custom map picks a texture pack from WantedTextPack by build
		// index; the custom map keeps its own textures.
		if (BuildIndex != MenuToMap.LastLevel)
		{
			int WantTextPack = MenuToMap.WantedTextPack[BuildIndex];
			switch (WantTextPack)

			{
				case 0:
					this.Ramp1Mat.SetTexture("_MainTex", this.RampTextures[0]);
					this.Ramp2Mat.SetTexture("_MainTex", this.RampTextures[1]);
					break;
				case 1:
					this.Ramp1Mat.SetTexture("_MainTex", this.RampTextures[2]);
					this.Ramp2Mat.SetTexture("_MainTex", this.RampTextures[3]);
					break;
				case 2:
					this.Ramp1Mat.SetTexture("_MainTex", this.RampTextures[4]);
					this.Ramp2Mat.SetTexture("_MainTex", this.RampTextures[5]);
					break;
				}
		}
		// On the custom map, the Playable coroutine of an object named CustomMap is started, if
		// that object exists.
		if (BuildIndex == MenuToMap.LastLevel)
		{
			GameObject CustomMap = GameObject.Find("CustomMap");
			if (CustomMap)
				this.StartCoroutine(CustomMap.GetComponent<CreateCostumMapScript>().Playable());
		}

		// Fills AcumTotal and HaveSkillPoints from PlayerPrefs. Mode 0 calls this again when time
		// runs out, while a mode 1 exit screen shows these start-of-run values.
		this.LoadProgress();
		// Asks for an interstitial load up front unless ads are removed. TriedToLoadAd tells the
		// quit path that a load was requested.
		if (!this.AdsRemoved)
		{
			if (this.Commercial)
			{
				this.Commercial.SendMessage("RequestInterstitialLoad");
				this.TriedToLoadAd = true;
			}
		}
		Transform SpawnObj = GameObject.Find("SpawnPos").transform;
		if (SpawnObj)
		{
			// Setting RightPlace lets Update and OnGUI run, and the new player copies this
			// component's HUD layout and color.
			this.RightPlace = true;
			this.player = GameObject.Instantiate(this.PlayerPfb, SpawnObj.position,SpawnObj.rotation).transform;
			this.player.GetComponent<PlayerScript>().GUIPositions = this.GUIPositions;
			this.player.GetComponent<PlayerScript>().GUIColor = this.GUIColor;
			this.player.GetComponent<PlayerScript>().GUISizes = this.GUISizes;
			// In mode 1 the player is moved straight to the first S-K-A-T-E spot, and that move
			// needs SkateParent to be found first.
			if (this.GameMode == 1)
			{
				this.SkateParent = GameObject.Find("SKATE-Parent");
				this.LoadSkateSpot();
			}
			// Reuses a camera tagged MainCamera if the scene has one, or else spawns MainCamPfb at
			// the spawn point. Either way the camera then follows the player.
			GameObject iscam = GameObject.FindWithTag("MainCamera");
			Transform cam = null;
			if (!iscam)
				cam = GameObject.Instantiate(this.MainCamPfb,SpawnObj.position,SpawnObj.rotation).transform;
			else
				cam = iscam.transform;
			cam.GetComponent<SmoothFollow>().target = this.player;
			this.Sounds = this.player.Find("Sounds").GetComponent<SoundScript>();
			Transform Model = this.player.Find(MenuToMap.ModelName);
			// The empty check in the body runs before the increment clause, so entry i is turned
			// on only after it is seen to be non-empty. With {"A", "B", ""}, two children are
			// enabled and the loop stops at index 2.
			for (int i = 0; i < this.ItemNamesEnabled.Length; Model.Find(this.ItemNamesEnabled[i]).gameObject.SetActive(true), i++)
			{
				if (RuntimeServices.EqualityOperator(this.ItemNamesEnabled[i], string.Empty))
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Resets per-run state: clock, scores, stats, ad flags and S-K-A-T-E progress, and it removes
	/// a leftover ragdoll clone. RightPlace goes false here, so Update and OnGUI stay idle until it
	/// is set true again.
	/// </summary>
	public virtual void InitializeThis()
	{
		this.TimeUp = false;
		this.RightPlace = false;
		this.ShowQuit = false;
		this.TimeLeft = 150F;
		this.PointsEarned = 0;
		this.PointsEarnedText = "0";
		this.BeatRecord = false;
		this.QuitTo = 0;
		this.HighestTrick = 0;
		this.FallenDownTimes = 0;
		this.BestTrickLine = 0;
		this.ChallengePointsAll = 0;
		this.TriedToLoadAd = false;
		this.ShowAd = false;
		this.Exitting = false;
		GameObject tmpRagDoll = GameObject.Find("RagDollPfb(Clone)");
		if (tmpRagDoll)
			GameObject.Destroy(tmpRagDoll);
		this.TimePlayed = 0;
		this.ShowFreeModeAd = 0;
		this.SkateCurrentSpotInt = 0;
		this.SkateCurrentTrickInt = 0;
		this.SkateGUIShow = 0.3F;
		this.SkateLetters = 0;
		this.SkateLetterTime = 0;
		// Mode 1 also sends the player back to spot 0 and reloads the first trick.
		if (this.GameMode == 1)
			this.LoadSkateSpot();
	}

	/// <summary>
	/// Scores S-K-A-T-E progress as spot*5 + trick, which is the number of tricks completed: spot
	/// 2, trick 3 gives 13. The best score for each scene is kept under SkateScoreMap plus the
	/// build index, and PointsEarned holds this run's value for the end screen.
	/// </summary>
	public virtual void SkateRecord()
	{
		int TheVal = (this.SkateCurrentSpotInt * 5) + this.SkateCurrentTrickInt;
		int HighScore = PlayerPrefs.GetInt("SkateScoreMap" + SceneManager.GetActiveScene().buildIndex);
		this.EndString = "Your best S-K-A-T-E score is " + HighScore + "/20";
		if (TheVal > HighScore)
		{
			this.BeatRecord = true;
			PlayerPrefs.SetInt("SkateScoreMap" + SceneManager.GetActiveScene().buildIndex,TheVal);
			this.EndString = "You beat your own S-K-A-T-E score!";
		}
		this.PointsEarned = TheVal;
	}

	/// <summary>
	/// Counts every fall. In mode 1 it also adds a letter, clears the partial trick sequence and
	/// ends the game at the fifth letter.
	/// </summary>
	public virtual void Fallen()
	{
		this.FallenDownTimes++;
		if (this.GameMode == 1)
		{
			float Dist = Vector3.Distance(this.player.transform.position, this.SkateParent.GetComponent<SkateParentScript>().SkateSpots[this.SkateCurrentSpotInt].position);
			// A fall more than 18 units from the current spot puts the player back at that spot;
			// closer falls leave the player where they are.
			if (Dist > 18F)
				this.LoadSkatePlayerPos();
			this.LastTricksText = string.Empty;
			this.SkateLetters++;
			// Starts the 3-second letter fade drawn in OnGUI.
			this.SkateLetterTime = this.TimePlayed;
			if (this.SkateLetters >= 5)
			{
				this.player.GetComponent<PlayerScript>().enabled = false;
				this.TimeUp = true;
				this.SkateRecord();
			}
		}
	}

	/// <summary>
	/// After wait seconds, opens the break overlay in state 1, disables player control and freezes
	/// time.
	/// </summary>
	public virtual System.Collections.IEnumerator FreeModePause(float wait)
	{
		yield return new WaitForSeconds(wait);
		this.ShowFreeModeAd = 1;
		this.player.GetComponent<PlayerScript>().enabled = false;
		Time.timeScale = 0F;
	}

	/// <summary>
	/// Opens the landed window 0.3 seconds after a trick is landed and blocks player input until
	/// ContractWindow runs.
	/// </summary>
	public virtual System.Collections.IEnumerator ExpandWindow()
	{
		yield return new WaitForSeconds(0.3F);
		this.SkateGUIShow = 1F;
		this.player.GetComponent<PlayerScript>().enabled = false;
	}

	/// <summary>
	/// Called by the Next button: the prompt shrinks back and the player regains control.
	/// </summary>
	public virtual void ContractWindow()
	{
		this.SkateGUIShow = 0.3F;
		this.player.GetComponent<PlayerScript>().enabled = true;
	}

	/// <summary>
	/// Entry point for trick scores, ignored once the run has ended. Mode 0 adds values up and mode
	/// 2 keeps only the latest one, and both track the best trick and trickline. Mode 1 ignores val
	/// and only checks whether the released tricks match the target.
	/// </summary>
	public virtual void AddPoints(int val, int trickline)
	{
		if (this.TimeUp)
			return;
		if (this.GameMode == 0)
		{
			this.PointsEarned += val;
			this.PointsEarnedText = this.PointsEarned.ToString();
			if (val > this.HighestTrick)
				this.HighestTrick = val;
			if (trickline > this.BestTrickLine)
				this.BestTrickLine = trickline;
		}
		if (this.GameMode == 1)
		{
			// A match needs the released names, joined with "\r\n", to equal the prompt text
			// exactly, with the same order and count.
			if (this.LastTricksText.Equals(this.SkateCurrentTrickText))
			{
				// Slows the player down and schedules the landed window.
				this.player.GetComponent<PlayerScript>().Speed = 0.1F;
				this.StartCoroutine(this.ExpandWindow());
				// Moves on to the next trick at this spot, or else the first trick of the next
				// spot, or else the game is won. At spot 3, trick 4 the last branch raises the
				// trick to 5, so SkateRecord scores 3*5+5 = 20.
				if (this.SkateCurrentTrickInt < MenuToMap.SkateMaxTricks)
				{
					this.SkateCurrentTrickInt++;
					this.LoadSkateTrickText();
				}
				else if (this.SkateCurrentSpotInt < MenuToMap.SkateMaxSpots)
				{
					this.SkateCurrentTrickInt = 0;
					this.SkateCurrentSpotInt++;
					this.LoadSkateTrickText();
				}
				else
				{
					this.SkateCurrentTrickInt++;
					this.player.GetComponent<PlayerScript>().enabled = false;
					this.SkateRecord();
					this.TimeUp = true;
				}
			}
			// Cleared on every call, matched or not, so each landing starts a fresh sequence.
			this.LastTricksText = string.Empty;
		}
		if (this.GameMode == 2)
		{
			this.PointsEarned = val;
			this.PointsEarnedText = this.PointsEarned.ToString();
			if (val > this.HighestTrick)
				this.HighestTrick = val;
			if (trickline > this.BestTrickLine)
				this.BestTrickLine = trickline;
		}
	}

	/// <summary>
	/// Checks one landing's stats against each challenge's current tier, in mode 0 only. Each
	/// completion plays a sound, fills the popup text, adds (tier+1)*1000 to ChallengePointsAll,
	/// raises and saves the tier, then waits 1.5 s so several completions show one after another.
	/// Later checks still test the arguments passed at call time.
	/// </summary>
	public virtual System.Collections.IEnumerator ChallengeTry(float man, float slide, float flip, float grab, float combo)
	{
		if (this.GameMode != 0)
			yield break;
		string[] textspl;
		// The < 5 test keeps the index inside the five-column row. At tier 0, a man value of 6
		// beats 5 and awards 1000 points.
		if (this.ChallengeBoard[0] < 5 && man > MenuToMap.ChallengeVals[0][this.ChallengeBoard[0]])
		{
			this.Sounds.OneSound(3);
			textspl = MenuToMap.ChallengeTexts[0].Split('#');
			this.ChallengeCompleted = textspl[0] + MenuToMap.ChallengeVals[0][this.ChallengeBoard[0]] + textspl[1];
			this.ChallengePoints = (this.ChallengeBoard[0] + 1) * 1000;
			this.ChallengePointsAll += this.ChallengePoints;
			this.ChallengeTime = Time.time + 4F;
			this.ChallengeBoard[0] = this.ChallengeBoard[0] + 1;
			PlayerPrefs.SetFloat("Chal0", ChallengeBoard[0]);
			yield return new WaitForSeconds(1.5F);
		}
		if (this.ChallengeBoard[1] < 5 && slide > MenuToMap.ChallengeVals[1][this.ChallengeBoard[1]])
		{
			this.Sounds.OneSound(3);
			textspl = MenuToMap.ChallengeTexts[1].Split('#');
			this.ChallengeCompleted = textspl[0] + MenuToMap.ChallengeVals[1][this.ChallengeBoard[1]] + textspl[1];
			this.ChallengePoints = (ChallengeBoard[1] + 1) * 1000;
			this.ChallengePointsAll += this.ChallengePoints;
			this.ChallengeTime = Time.time + 4F;
			ChallengeBoard[1] = this.ChallengeBoard[1] + 1;
			PlayerPrefs.SetFloat("Chal1", ChallengeBoard[1]);
			yield return new WaitForSeconds(1.5F);
		}
		// Spins get an 89 degree allowance: tier 0 (540) passes for any flip above 451.
		if (this.ChallengeBoard[2] < 5 && flip > MenuToMap.ChallengeVals[2][this.ChallengeBoard[2]] - 89F)
		{
			this.Sounds.OneSound(3);
			textspl = MenuToMap.ChallengeTexts[2].Split('#');
			this.ChallengeCompleted = textspl[0] + MenuToMap.ChallengeVals[2][this.ChallengeBoard[2]] + textspl[1];
			this.ChallengePoints = (ChallengeBoard[2] + 1) * 1000;
			this.ChallengePointsAll += this.ChallengePoints;
			this.ChallengeTime = Time.time + 4F;
			ChallengeBoard[2] = this.ChallengeBoard[2] + 1;
			PlayerPrefs.SetFloat("Chal2", ChallengeBoard[2]);
			yield return new WaitForSeconds(1.5F);
		}
		if (this.ChallengeBoard[3] < 5 && grab > MenuToMap.ChallengeVals[3][this.ChallengeBoard[3]])
		{
			this.Sounds.OneSound(3);
			textspl = MenuToMap.ChallengeTexts[3].Split('#');
			this.ChallengeCompleted = textspl[0] + MenuToMap.ChallengeVals[3][this.ChallengeBoard[3]] + textspl[1];
			this.ChallengePoints = (ChallengeBoard[3] + 1) * 1000;
			this.ChallengePointsAll += this.ChallengePoints;
			this.ChallengeTime = Time.time + 4F;
			ChallengeBoard[3] = this.ChallengeBoard[3] + 1;
			PlayerPrefs.SetFloat("Chal3", ChallengeBoard[3]);
			yield return new WaitForSeconds(1.5F);
		}
		if (this.ChallengeBoard[4] < 5 && combo > MenuToMap.ChallengeVals[4][this.ChallengeBoard[4]])
		{
			this.Sounds.OneSound(3);
			textspl = MenuToMap.ChallengeTexts[4].Split('#');
			this.ChallengeCompleted = textspl[0] + MenuToMap.ChallengeVals[4][this.ChallengeBoard[4]] + textspl[1];
			this.ChallengePoints = (ChallengeBoard[4] + 1) * 1000;
			this.ChallengePointsAll += this.ChallengePoints;
			this.ChallengeTime = Time.time + 4F;
			ChallengeBoard[4] = this.ChallengeBoard[4] + 1;
			PlayerPrefs.SetFloat("Chal4", ChallengeBoard[4]);
			yield return new WaitForSeconds(1.5F);
		}
	}

	/// <summary>
	/// Does nothing before setup or after the run has ended.
	/// </summary>
	public virtual void Update()
	{
		if (!this.RightPlace || this.TimeUp)
			return;
		if (this.DoneFlag)
			return;
		// In any scene past index 0, banners are hidden and destroyed every frame unless ads are
		// removed.
		if (SceneManager.GetActiveScene().buildIndex > 0 && !this.AdsRemoved && this.Commercial)
		{
			this.Commercial.SendMessage("HideBanner");
			this.Commercial.SendMessage("DestroySmartBanner");
		}
		// Escape first closes the trick list, then a pending confirmation, and otherwise toggles
		// the pause menu. It is ignored while the landed window is open (SkateGUIShow 1).
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.ShowTrickList)
			{
				this.ShowTrickList = false;
				this.ShowGrindList = false;
				return;
			}
			if (this.SkateGUIShow < 0.8F)
			{
				if (this.QuitTo != 0)
				{
					this.QuitTo = 0;
					return;
				}
				this.ShowQuit = !this.ShowQuit;
				this.Sounds.GamePaused(this.ShowQuit);
				this.player.GetComponent<PlayerScript>().enabled = !this.ShowQuit;
				if (this.ShowQuit)
					Time.timeScale = 0F;
				else
					Time.timeScale = 1F;
			}
		}
		int RecordScore;
		int Minutes;
		int Seconds;
		// Only the if/else that follows belongs to mode 0; the mode 1 and mode 2 checks further
		// down are separate statements.
		if (this.GameMode == 0)
			if (this.TimeLeft <= 0)
			{
				// While the player's PointsLabel check passes, the clock holds at 00:00 and the
				// ending waits.
				if (this.player.GetComponent<PlayerScript>().PointsLabel)
				{
					this.TimeLeft = 0;
					this.TimeString = "00:00";
					return;
				}
				// DoneFlag and TimeUp stop later Update work. The player is frozen in place and
				// its animator paused.
				this.DoneFlag = true;
				this.TimeUp = true;
				this.Sounds.GamePaused(true);
				this.player.GetComponent<PlayerScript>().enabled = false;
				this.player.GetComponent<Rigidbody>().isKinematic = true;
				this.player.GetComponent<PlayerScript>().Model.GetComponent<Animator>().speed = 0F;
				// LoadProgress must run before AcumTotal is raised. That way it compares the saved
				// total with the saved total plus this run's points, and so can spot a crossed
				// threshold.
				this.LoadProgress();
				this.AcumTotal += this.PointsEarned;
				this.AcumTotal += this.ChallengePointsAll;
				PlayerPrefs.SetInt("AccPoints", AcumTotal);
				// High scores are kept per build index under HighScoreMap plus the index; the
				// custom map gets a message instead.
				if (SceneManager.GetActiveScene().buildIndex != MenuToMap.LastLevel)
				{
					RecordScore = PlayerPrefs.GetInt("HighScoreMap" + SceneManager.GetActiveScene().buildIndex);
					if (this.PointsEarned > RecordScore)
					{
						this.BeatRecord = true;
						PlayerPrefs.SetInt("HighScoreMap" + SceneManager.GetActiveScene().buildIndex,PointsEarned);
					}
					this.EndString = "You scored " + this.PointsEarned.ToString("n0") + " points!";
					if (BeatRecord)
						this.EndString = this.EndString + "\r\n" + "\r\n" + "Thats a new record!";
					else
						this.EndString = this.EndString + "\r\n" + "\r\n" + "Your record is " + RecordScore.ToString("n0");
				}
				else
					this.EndString = "You scored " + this.PointsEarned + " points!" + "\r\n" + "\r\n" + "Highscores in Custom maps are not saved.";
			}
			else
			{
				this.TimeLeft -= Time.deltaTime;
				// The text is rebuilt only when the whole second changes. With TimeLeft at 75.4,
				// Minutes is 1 and Seconds is 15, giving "01:15".
				if (this.LastSecTime != UnityBuiltins.parseInt(this.TimeLeft))
				{
					this.LastSecTime = (int)this.TimeLeft;
					Minutes = (int)(Mathf.Abs(this.TimeLeft / 60));
					Seconds = (int)(this.TimeLeft % 60);
					this.TimeString = Minutes.ToString("00") + ":" + Seconds.ToString("00");
				}
			}
			if (this.GameMode == 1)
				this.TimePlayed += Time.deltaTime;
			if (this.GameMode == 2)
			{
				this.TimePlayed += Time.deltaTime;
				// Without removed ads, the interstitial is loaded after AdLoadAfter seconds and the
				// keep-playing break comes once TimePlayed crosses AdShowAfter.
				if (!this.AdsRemoved)
				{
					if (this.TimePlayed > MenuToMap.AdLoadAfter && !this.TriedToLoadAd && this.Commercial)
					{
						this.Commercial.SendMessage("RequestInterstitialLoad");
						this.TriedToLoadAd = true;
					}
					// True only on the one frame where TimePlayed steps past AdShowAfter. The
					// resume button sets TimePlayed back to 0, which restarts the cycle.
					if (this.TimePlayed > MenuToMap.AdShowAfter && this.TimePlayed - Time.deltaTime <= MenuToMap.AdShowAfter)
						this.StartCoroutine(this.FreeModePause(0));
				}
			}
	}

	/// <summary>
	/// Counts how many skill-point thresholds the saved total has passed. The threshold for level L
	/// is (L+1)*10000 + 4000*(L+1)^2, giving 14,000, 36,000, 66,000 and so on for 30 levels. The
	/// loop stops at the first threshold above AcumTotal, and if this run's points would reach it,
	/// one more point is counted and EarnedSkillPoint is set. AcumTotal 20,000 gives 1, or 2 if the
	/// run adds 16,000; past all thresholds it gives 30.
	/// </summary>
	public virtual void LoadProgress()
	{
		this.EarnedSkillPoint = false;
		this.AcumTotal = PlayerPrefs.GetInt("AccPoints");
		int Level = 0;
		
		for (; Level < 30; Level++)
		{
			int Threshold = ((Level + 1) * 10000) + (((4000 * (Level + 1)) * (Level + 1)));
			if (this.AcumTotal < Threshold)
			{
				if (this.AcumTotal + this.PointsEarned + this.ChallengePointsAll >= Threshold)
				{
					this.EarnedSkillPoint = true;
					Level++;
				}
				break;
			}
		}
		this.HaveSkillPoints = Level;
	}

	/// <summary>
	/// Moves the player to the current spot and loads its current trick, using the spot and trick
	/// counters as they stand.
	/// </summary>
	public virtual void LoadSkateSpot()
	{
		this.LoadSkatePlayerPos();
		this.LoadSkateTrickText();
	}

	/// <summary>
	/// Places and resets the player at the current spot and moves SpawnPos there too, so a respawn
	/// in mode 1 returns to that spot.
	/// </summary>
	public virtual void LoadSkatePlayerPos()
	{
		this.player.position = this.SkateParent.GetComponent<SkateParentScript>().SkateSpots[this.SkateCurrentSpotInt].position;
		this.player.rotation = this.SkateParent.GetComponent<SkateParentScript>().SkateSpots[this.SkateCurrentSpotInt].rotation;
		this.player.GetComponent<PlayerScript>().ResetPlayer();
		Transform ReSpawn = GameObject.Find("SpawnPos").transform;
		ReSpawn.position = this.player.position;
		ReSpawn.rotation = this.player.rotation;
	}

	/// <summary>
	/// Builds the prompt from the spot's AllTricks entry: the first line always, and the second and
	/// third only when non-empty. The lines are joined with "\r\n", the same way TrickNameReleased
	/// joins names.
	/// </summary>
	public virtual void LoadSkateTrickText()
	{
		this.SkateCurrentTrickArray = this.SkateParent.GetComponent<SkateParentScript>().SkateSpots[this.SkateCurrentSpotInt].GetComponent<SKATEScript>().AllTricks[this.SkateCurrentTrickInt];
		this.SkateCurrentTrickText = this.SkateCurrentTrickArray[0];
		if (this.SkateCurrentTrickArray[1] != string.Empty)
			this.SkateCurrentTrickText = this.SkateCurrentTrickText + ("\r\n" + this.SkateCurrentTrickArray[1]);
		if (this.SkateCurrentTrickArray[2] != string.Empty)
			this.SkateCurrentTrickText = this.SkateCurrentTrickText + ("\r\n" + this.SkateCurrentTrickArray[2]);
	}

	/// <summary>
	/// In mode 1, adds a released trick name to the sequence; other modes ignore it.
	/// </summary>
	public virtual void TrickNameReleased(string txt)
	{
		if (this.GameMode == 1)
			if (this.LastTricksText == string.Empty)
				this.LastTricksText = txt;
			else
				this.LastTricksText = this.LastTricksText + ("\r\n" + txt);
	}

	/// <summary>
	/// Draws the whole UI on each GUI event from the shared flags, reading buttons in the same pass
	/// that draws them. The order is: loading screen, then mode layers, then the break overlay,
	/// exit screen, summary, confirmations, pause menu and finally the HUD.
	/// </summary>
	public virtual void OnGUI()
	{
		if (!this.RightPlace)
			return;
		GUI.skin = this.CustomSkin;
		// Base label size is 3% of screen width, 38 at 1280 wide; later blocks change it and then
		// set it back.
		GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.03F);
		Color TempColor = GUI.color;
		
		if (this.Exitting)
		{
			// A box placed at -10% with 120% size covers the whole screen; every full-screen
			// backdrop here uses it.
			GUI.Box(new Rect(Screen.width * -0.1F, Screen.height * -0.1F, Screen.width * 1.2F, Screen.height * 1.2F), string.Empty);
			GUI.Label(new Rect(Screen.width * 0.3F, Screen.height * 0.4F, Screen.width * 0.4F, Screen.height * 0.2F), "Loading main menu...");
		}
		else
		{
			if (this.GameMode == 0)
				if (this.ChallengeTime > Time.time)
				{
					GUI.Box(new Rect(Screen.width * 0.56F, Screen.height * 0.76F, Screen.width * 0.4F, Screen.height * 0.2F), string.Empty);
					GUI.Label(new Rect(Screen.width * 0.56F, Screen.height * 0.77F, Screen.width * 0.4F, Screen.height * 0.19F), "Challenge Completed!" + "\r\n" + this.ChallengeCompleted + "\r\n" + "+" + this.ChallengePoints + " points!");
				}
			if (this.GameMode == 1)
			{
				// Mode 1 end screen; once Continue is pressed, the exit screen replaces it.
				if (this.TimeUp)
				{
					if (this.ShowAd)
					{
						this.ShowExitScreen();
						return;
					}
					GUI.Box(new Rect(Screen.width * -0.1F, Screen.height * -0.1F, Screen.width * 1.2F, Screen.height * 1.2F), string.Empty);
					if (GUI.Button(new Rect(Screen.width * 0.35F, Screen.height * 0.85F, Screen.width * 0.3F, Screen.height * 0.1F), "Continue"))
					{
						this.ShowAd = true;
						return;
					}
					// GUI.color starts red, and the first letter not yet collected turns it green
					// for the rest. With SkateLetters 2, S and K show red while A, T and E show
					// green.
					Color OldColor = GUI.color;
					GUI.color = Color.red;
					GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.06F);
					if (this.SkateLetters < 1)
						GUI.color = Color.green;
					GUI.Label(new Rect(Screen.width * 0.375F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "S");
					if (this.SkateLetters < 2)
						GUI.color = Color.green;
					GUI.Label(new Rect(Screen.width * 0.425F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "K");
					if (this.SkateLetters < 3)
						GUI.color = Color.green;
					GUI.Label(new Rect(Screen.width * 0.475F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "A");
					if (this.SkateLetters < 4)
						GUI.color = Color.green;
					GUI.Label(new Rect(Screen.width * 0.525F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "T");
					if (this.SkateLetters < 5)
						GUI.color = Color.green;
					GUI.Label(new Rect(Screen.width * 0.575F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "E");
					GUI.color = OldColor;
					GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.05F);
					// Fewer than five letters at the end means every trick was completed.
					if (this.SkateLetters < 5)
						GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.05F, Screen.width * 0.6F, Screen.height * 0.4F), "You won the game!");
					else
						GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.05F, Screen.width * 0.6F, Screen.height * 0.4F), "You lost the game...");
					GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.03F);
					GUI.Label(new Rect(Screen.width * 0.3F, Screen.height * 0.2F, Screen.width * 0.4F, Screen.height * 0.1F), "Completed " + this.PointsEarned + "/20 Tricks");
					GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.6F, Screen.width * 0.6F, Screen.height * 0.2F), this.EndString);
					return;
				}
				// Alpha rises over the first second after a letter, holds through the second,
				// falls in the third, and then the letters are hidden. At 2.5 seconds alpha is
				// 0.5.
				float SinceLetter = this.TimePlayed - this.SkateLetterTime;
				float Alpha = 0;
				if (SinceLetter <= 1)
					Alpha = SinceLetter;
				if (SinceLetter > 1 && SinceLetter <= 2)
					Alpha = 1;
				if (SinceLetter > 2 && SinceLetter <= 3)
					Alpha = 3 - SinceLetter;
				if (SinceLetter <= 3)
				{
					Color OldColor = GUI.color;
					GUI.color = Color.red;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Alpha);
					GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.06F);
					if (this.SkateLetters < 1)
					{
						GUI.color = Color.green;
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Alpha);
					}
					GUI.Label(new Rect(Screen.width * 0.375F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "S");
					if (this.SkateLetters < 2)
					{
						GUI.color = Color.green;
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Alpha);
					}
					GUI.Label(new Rect(Screen.width * 0.425F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "K");
					if (this.SkateLetters < 3)
					{
						GUI.color = Color.green;
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Alpha);
					}
					GUI.Label(new Rect(Screen.width * 0.475F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "A");
					if (this.SkateLetters < 4)
					{
						GUI.color = Color.green;
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Alpha);
					}
					GUI.Label(new Rect(Screen.width * 0.525F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "T");
					if (this.SkateLetters < 5)
					{
						GUI.color = Color.green;
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Alpha);
					}
					GUI.Label(new Rect(Screen.width * 0.575F, Screen.height * 0.38F, Screen.width * 0.05F, Screen.height * 0.7F), "E");
					GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.03F);
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1F);
					GUI.color = OldColor;
				}
				// The collapsed state shows only the current target, at HUD slot 10.
				if (this.SkateGUIShow == 0.3F)
				{
					GUI.color = this.GUIColor;
					GUI.Label(new Rect(Screen.width * this.GUIPositions[10].x, Screen.height * this.GUIPositions[10].y, Screen.width * this.GUISizes[10].x, Screen.width * this.GUISizes[10].y), "Trick To Do: " + "\r\n" + this.SkateCurrentTrickText);
					GUI.color = TempColor;
				}
				if (this.SkateGUIShow > 0.3F)
				{
					// The box grows with SkateGUIShow, and the details draw only once it is
					// exactly 1.
					GUI.Box(new Rect(0F, 0F, Screen.width * this.SkateGUIShow, Screen.height * this.SkateGUIShow), string.Empty);
					if (this.SkateGUIShow == 1)
					{
						GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.06F);
						GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.05F, Screen.width * 0.6F, Screen.height * 0.7F), "Trick Landed!");
						GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.03F);
						GUI.Label(new Rect(Screen.width * 0.1F, Screen.height * 0.4F, Screen.width * 0.4F, Screen.height * 0.1F), "Progress:");
						// Counters are shown one-based. AddPoints has already advanced them, so
						// they name the trick still to do.
						GUI.Label(new Rect(Screen.width * 0.1F, Screen.height * 0.47F, Screen.width * 0.4F, Screen.height * 0.1F), "Spot  " + (this.SkateCurrentSpotInt + 1) + "/4");
						GUI.Label(new Rect(Screen.width * 0.1F, Screen.height * 0.54F, Screen.width * 0.4F, Screen.height * 0.1F), "Trick " + (this.SkateCurrentTrickInt + 1) + "/5");
						GUI.Label(new Rect(Screen.width * 0.5F, Screen.height * 0.4F, Screen.width * 0.4F, Screen.height * 0.5F), "Next Trick:" + "\r\n" + this.SkateCurrentTrickText);
						Color OldColor = GUI.color;
						GUI.color = Color.red;
						GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.06F);
						if (this.SkateLetters < 1)
							GUI.color = Color.green;
						GUI.Label(new Rect(Screen.width * 0.375F, Screen.height * 0.22F, Screen.width * 0.05F, Screen.height * 0.7F), "S");
						if (this.SkateLetters < 2)
							GUI.color = Color.green;
						GUI.Label(new Rect(Screen.width * 0.425F, Screen.height * 0.22F, Screen.width * 0.05F, Screen.height * 0.7F), "K");
						if (this.SkateLetters < 3)
							GUI.color = Color.green;
						GUI.Label(new Rect(Screen.width * 0.475F, Screen.height * 0.22F, Screen.width * 0.05F, Screen.height * 0.7F), "A");
						if (this.SkateLetters < 4)
							GUI.color = Color.green;
						GUI.Label(new Rect(Screen.width * 0.525F, Screen.height * 0.22F, Screen.width * 0.05F, Screen.height * 0.7F), "T");
						if (this.SkateLetters < 5)
							GUI.color = Color.green;
						GUI.Label(new Rect(Screen.width * 0.575F, Screen.height * 0.22F, Screen.width * 0.05F, Screen.height * 0.7F), "E");
						GUI.color = OldColor;
						GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.03F);
						// Next hides the window and puts the player back at the spot, which may
						// now be a new one.
						if (GUI.Button(new Rect(Screen.width * 0.35F, Screen.height * 0.85F, Screen.width * 0.3F, Screen.height * 0.1F), "Next"))
						{
							this.ContractWindow();
							this.LoadSkatePlayerPos();
						}
					}
				}
			}
			// The break overlay takes precedence over the exit screen, summary and pause menu
			// below.
			if (this.ShowFreeModeAd > 0)
			{
				GUI.Box(new Rect(Screen.width * -0.1F, Screen.height * -0.1F, Screen.width * 1.2F, Screen.height * 1.2F), string.Empty);
				if (this.ShowFreeModeAd == 1)
				{
					if (GUI.Button(new Rect(Screen.width * 0.35F, Screen.height * 0.85F, Screen.width * 0.3F, Screen.height * 0.1F), "Keep Playing"))
					{
						this.ShowFreeModeAd = 2;
						if (!this.AdsRemoved)
							if (this.Commercial)
								this.Commercial.SendMessage("RequestInterstitialShow");
					}
					// Refreshed on every pass in state 1, so it ends up half a second after the
					// last pass that showed Keep Playing.
					this.EnableAtTime = Time.time + 0.5F;
				}
				else
				{
					// A click anywhere resumes: it clears the ad, restores control and time, and
					// restarts the free-run ad cycle from zero.
					if (GUI.Button(new Rect(0F, 0F, Screen.width, Screen.height), "Click to resume game"))
					{
						this.ShowFreeModeAd = 0;
						if (!this.AdsRemoved)
							if (this.Commercial)
								this.Commercial.SendMessage("DestroyInterstitial");
						this.player.GetComponent<PlayerScript>().enabled = true;
						Time.timeScale = 1F;
						this.TimePlayed = 0;
						this.TriedToLoadAd = false;
					}
				}
			}
			else
			{
				if (this.ShowAd)
					this.ShowExitScreen();
				else
				{
					// Mode 0 summary: labels sit left-aligned in one column and values
					// right-aligned in the next, then alignment goes back to UpperCenter for the
					// rest of the UI.
					if (this.GameMode == 0 && this.TimeUp)
					{
						GUI.Box(new Rect(Screen.width * -0.1F, Screen.height * -0.1F, Screen.width * 1.2F, Screen.height * 1.2F), string.Empty);
						GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.1F, Screen.width * 0.6F, Screen.height * 0.4F), this.EndString);
						GUI.skin.label.alignment = TextAnchor.UpperLeft;
						GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.37F, Screen.width * 0.4F, Screen.height * 0.5F), "Earned from challenges: " + "\r\n" + "\r\n" + "Best trick landed: " + "\r\n" + "\r\n" + "Best trick line: " + "\r\n" + "\r\n" + "Times fallen down: ");
						GUI.skin.label.alignment = TextAnchor.UpperRight;
						GUI.Label(new Rect(Screen.width * 0.55F, Screen.height * 0.37F, Screen.width * 0.25F, Screen.height * 0.5F), this.ChallengePointsAll.ToString("n0") + "\r\n" + "\r\n" + this.HighestTrick.ToString("n0") + "\r\n" + "\r\n" + this.BestTrickLine + "\r\n" + "\r\n" + this.FallenDownTimes);
						GUI.skin.label.alignment = TextAnchor.UpperCenter;
						if (GUI.Button(new Rect(Screen.width * 0.35F, Screen.height * 0.85F, Screen.width * 0.3F, Screen.height * 0.1F), "Continue"))
							this.ShowAd = true;
						return;
					}
					if (this.QuitTo != 0)
					{
						GUI.Box(new Rect(Screen.width * 0.3F, Screen.height * 0.3F, Screen.width * 0.4F, Screen.height * 0.4F), string.Empty);
						string TempToText = "exit the game?";
						if (this.QuitTo == 2)
							TempToText = "set the Respawn position to here?";
						if (this.QuitTo == 3)
							TempToText = "go to the Respawn position?";
						GUI.Label(new Rect(Screen.width * 0.3F, Screen.height * 0.33F, Screen.width * 0.38F, Screen.height * 0.2F), "Are you sure you want to " + TempToText);
						if (GUI.Button(new Rect(Screen.width * 0.31F, Screen.height * 0.55F, Screen.width * 0.18F, Screen.height * 0.1F), "Yes"))
						{
							// Quitting restores time and control before loading scene 0, and shows
							// an interstitial only if a load was requested earlier.
							if (this.QuitTo == 1)
							{
								this.Exitting = true;
								this.QuitTo = 0;
								this.ShowQuit = false;
								Time.timeScale = 1F;
								this.player.GetComponent<PlayerScript>().enabled = true;
								if (!this.AdsRemoved)
								{
									if (this.Commercial)
										if (this.TriedToLoadAd)
										{
											this.Commercial.SendMessage("RequestInterstitialShow");
											this.TriedToLoadAd = false;
										}
								}
								SceneManager.LoadScene(0);
							}
							// Stores the current position and rotation in SpawnPos, which Go to RP
							// and mode 1 spot loads also use.
							if (this.QuitTo == 2)
							{
								this.QuitTo = 0;
								Transform ReSpawn = GameObject.Find("SpawnPos").transform;
								ReSpawn.position = this.player.position;
								ReSpawn.rotation = this.player.rotation;
								this.ShowQuit = false;
								Time.timeScale = 1F;
								this.Sounds.GamePaused(false);
								this.player.GetComponent<PlayerScript>().enabled = true;
							}
							// Starts the player's Fall(false) coroutine, then moves the player to
							// SpawnPos and drops any partial trick sequence.
							if (this.QuitTo == 3)
							{
								this.QuitTo = 0;
								Transform ReSpawn = GameObject.Find("SpawnPos").transform;
								this.StartCoroutine(this.player.GetComponent<PlayerScript>().Fall(false));
								this.player.position = ReSpawn.position;
								this.player.rotation = ReSpawn.rotation;
								this.LastTricksText = string.Empty;
								this.ShowQuit = false;
								Time.timeScale = 1F;
								this.Sounds.GamePaused(false);
								this.player.GetComponent<PlayerScript>().enabled = true;
							}
						}
						if (GUI.Button(new Rect(Screen.width * 0.51F, Screen.height * 0.55F, Screen.width * 0.18F, Screen.height * 0.1F), "No"))
							this.QuitTo = 0;
					}
					if (this.ShowQuit && this.QuitTo == 0)
					{
						if (this.ShowTrickList)
						{
							if (!this.ShowGrindList)
								GUI.DrawTexture(new Rect(Screen.width * 0.05F, Screen.height * 0.1F, Screen.width * 0.9F, Screen.width * 0.45F), this.TrickListText);
							else
								GUI.DrawTexture(new Rect(Screen.width * 0.05F, Screen.height * 0.1F, Screen.width * 0.9F, Screen.width * 0.45F), this.GrindListText);
							string toText = "Grind List";
							if (this.ShowGrindList)
								toText = "Trick List";
							if (GUI.Button(new Rect(Screen.width * 0.3F, Screen.height * 0.89F, Screen.width * 0.2F, Screen.height * 0.1F), toText))
								this.ShowGrindList = !this.ShowGrindList;
							if (GUI.Button(new Rect(Screen.width * 0.5F, Screen.height * 0.89F, Screen.width * 0.2F, Screen.height * 0.1F), "Back"))
							{
								this.ShowGrindList = false;
								this.ShowTrickList = false;
							}
							return;
						}
						GUI.Box(new Rect(Screen.width * 0.3F, Screen.height * 0.15F, Screen.width * 0.4F, Screen.height * 0.72F), string.Empty);
						GUI.Label(new Rect(Screen.width * 0.31F, Screen.height * 0.15F, Screen.width * 0.38F, Screen.height * 0.1F), "Menu");
						if (GUI.Button(new Rect(Screen.width * 0.31F, Screen.height * 0.25F, Screen.width * 0.38F, Screen.height * 0.1F), "Show Trick List"))
							this.ShowTrickList = true;
						GUI.Label(new Rect(Screen.width * 0.31F, Screen.height * 0.4F, Screen.width * 0.38F, Screen.height * 0.1F), "Respawn Position (RP)");
						// Set RP is greyed out while the player is in the air. GUI.enabled is
						// reset right after so later buttons stay usable.
						if (this.player.GetComponent<PlayerScript>().Grounded == false)
							GUI.enabled = false;
						if (GUI.Button(new Rect(Screen.width * 0.31F, Screen.height * 0.5F, Screen.width * 0.19F, Screen.height * 0.1F), "Set RP"))
							this.QuitTo = 2;
						GUI.enabled = true;
						if (GUI.Button(new Rect(Screen.width * 0.5F, Screen.height * 0.5F, Screen.width * 0.19F, Screen.height * 0.1F), "Go to RP"))
							this.QuitTo = 3;
						GUI.Label(new Rect(Screen.width * 0.31F, Screen.height * 0.65F, Screen.width * 0.38F, Screen.height * 0.1F), "Quit to menu");
						if (GUI.Button(new Rect(Screen.width * 0.31F, Screen.height * 0.75F, Screen.width * 0.19F, Screen.height * 0.1F), "Quit"))
							this.QuitTo = 1;
						if (GUI.Button(new Rect(Screen.width * 0.5F, Screen.height * 0.75F, Screen.width * 0.19F, Screen.height * 0.1F), "Resume"))
						{
							this.player.GetComponent<PlayerScript>().enabled = true;
							this.ShowQuit = false;
							Time.timeScale = 1F;
							this.Sounds.GamePaused(false);
						}
					}
					// HUD: slot 10 shows the clock, or "Free Run Mode" in mode 2, in red at 10
					// seconds or less. Slot 11 shows the points in every mode except 1.
					GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.035F);
					GUI.color = this.GUIColor;
					if (this.TimeLeft <= 10)
						GUI.color = Color.red;
					string tempShowText = this.TimeString;
					if (this.GameMode == 2)
						tempShowText = "Free Run Mode";
					GUI.Label(new Rect(Screen.width * this.GUIPositions[10].x, Screen.height * this.GUIPositions[10].y, Screen.width * this.GUISizes[10].x, Screen.height * this.GUISizes[10].y), tempShowText);
					GUI.color = this.GUIColor;
					if (this.GameMode != 1)
						GUI.Label(new Rect(Screen.width * this.GUIPositions[11].x, Screen.height * this.GUIPositions[11].y, Screen.width * this.GUISizes[11].x, Screen.height * this.GUISizes[11].y), this.PointsEarnedText);
					GUI.color = TempColor;
				}
			}
		}
	}

	/// <summary>
	/// Shows progress toward the next skill point and the way back to the menu. LevelStart and
	/// LevelEnd are the thresholds on either side of HaveSkillPoints, using the LoadProgress
	/// formula: with 1 point they are 14,000 and 36,000.
	/// </summary>
	public virtual void ShowExitScreen()
	{
		GUI.Box(new Rect(Screen.width * -0.1F, Screen.height * -0.1F, Screen.width * 1.2F, Screen.height * 1.2F), string.Empty);
		GUI.DrawTexture(new Rect(Screen.width * 0.25F - Screen.height * 0.01F, Screen.height * 0.49F, Screen.width * 0.5F + Screen.height * 0.02F, Screen.height * 0.1F), this.blacktext);
		GUI.DrawTexture(new Rect(Screen.width * 0.25F, Screen.height * 0.5F, Screen.width * 0.5F, Screen.height * 0.08F), this.greytext);
		int LevelStart = (this.HaveSkillPoints) * 10000 + 4000 * (this.HaveSkillPoints) * (this.HaveSkillPoints);
		GUI.Label(new Rect(Screen.width * 0.05F, Screen.height * 0.5F, Screen.width * 0.2F, Screen.height * 0.1F), LevelStart.ToString("n0"));
		int LevelEnd = (this.HaveSkillPoints + 1) * 10000 + 4000 * (this.HaveSkillPoints + 1) * (this.HaveSkillPoints + 1);
		GUI.Label(new Rect(Screen.width * 0.75F, Screen.height * 0.5F, Screen.width * 0.2F, Screen.height * 0.1F), LevelEnd.ToString("n0"));
		// Bar fill is the share of the way from LevelStart to LevelEnd. AcumTotal 25,000 gives
		// 11,000/22,000, which fills half of the half-screen bar; at 30 points the bar is full.
		float TempWidth = Screen.width * 0.5F / (LevelEnd - LevelStart) * (this.AcumTotal - LevelStart);
		if (this.HaveSkillPoints == 30)
			TempWidth = Screen.width * 0.5F;
		GUI.DrawTexture(new Rect(Screen.width * 0.25F, Screen.height * 0.5F, TempWidth, Screen.height * 0.08F), this.yeltext);
		GUI.Label(new Rect(Screen.width * 0.3F, Screen.height * 0.5F, Screen.width * 0.4F, Screen.height * 0.1F), this.AcumTotal.ToString("n0"));
		string toText = "Get another " + (LevelEnd - this.AcumTotal).ToString("n0") + " accumulated points to earn a new skill point!";
		if (this.HaveSkillPoints == 30)
			toText = "You have already earned all the skill points.";
		// The earned message wins over the other two texts because it is checked last.
		if (this.EarnedSkillPoint)
			toText = "You earned a new skill point!";
		GUI.Label(new Rect(Screen.width * 0.2F, Screen.height * 0.3F, Screen.width * 0.6F, Screen.height * 0.2F), toText);
		// The button stays greyed until EnableAtTime has passed.
		if (Time.time < this.EnableAtTime)
			GUI.enabled = false;
		// Shows an interstitial unless ads are removed, then loads scene 0. Meanwhile Exitting
		// switches OnGUI to the loading screen.
		if (GUI.Button(new Rect(Screen.width * 0.35F, Screen.height * 0.85F, Screen.width * 0.3F, Screen.height * 0.1F), "Back to menu"))
		{
			if (!this.AdsRemoved)
			{
				if (this.Commercial)
					this.Commercial.SendMessage("RequestInterstitialShow");
				this.TriedToLoadAd = false;
			}
			this.ShowAd = true;
			this.Exitting = true;
			this.TimeUp = false;
			Time.timeScale = 1F;
			SceneManager.LoadScene(0);
		}
		GUI.enabled = true;
	}

	public virtual void Main()
	{
	}
}
