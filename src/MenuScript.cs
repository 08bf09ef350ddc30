/*
 * Runs the main menu of a skating game on Unity's immediate-mode GUI: map and mode choice, skater
 * and board customization, skill points, challenges, camera, sound, graphics and in-game control
 * layout options, plus the quit and no-ads panels. The integer Showing picks the current screen.
 * OnGUI draws that screen and changes Showing on button presses, while Update treats Escape as a
 * back action and handles mouse drags that rotate the preview model or move layout elements. Start
 * loads settings from PlayerPrefs in a fixed order before the menu is used. Choices persist to
 * PlayerPrefs, and ad removal also persists to a binary file. Before a map scene loads, the
 * current selections are copied onto a carrier object that survives the scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs an AudioSource, a SmoothFollow and a CreateCostumMapScript on the same GameObject, since
/// many methods fetch them with GetComponent and use the result directly.
/// </summary>
public class MenuScript : MonoBehaviour {
	public Texture2D[] BikePartIcons = new Texture2D[5];
	public Texture2D greytext;
	public Texture2D yellowtext;
	public Texture2D bluetext;
	public Texture2D FiveStars;
	public Texture2D CheckBoxYes;
	public Texture2D BackArrow;
	/// <summary>
	/// Six skill levels, each kept between 0 and 5 by the skills screen's buttons and stored under
	/// the keys Skills0 to Skills5.
	/// </summary>
	int[] Skills = new int[6];
	public string[] SkillNames = new string[6];
	public GameObject MenuToMapPfb;
	public string[] AllTips = new string[6];
	/// <summary>
	/// Index into AllTips, chosen at random when a map is launched and shown on the loading screen.
	/// </summary>
	int RandomTip;
	public GameObject[] PartsBody = new GameObject[3];
	/// <summary>
	/// Index into PartsBody of the board shape now shown, stored under the key PartsBody when the
	/// shape screen is left.
	/// </summary>
	int ActivePartsBody;
	public tmpfornow[] AllCustomizations = new tmpfornow[5];
	/// <summary>
	/// One chosen option index per customization slot, filled from the CustomSetup string one digit
	/// per slot by LoadCustomization.
	/// </summary>
	int[] Selected = new int[7];
	/// <summary>
	/// Root transform of the first customization item, used as the preview model that drags rotate
	/// and that the camera options follow.
	/// </summary>
	Transform Model;
	/// <summary>
	/// Screen code read by Update and OnGUI: 0 main, 6 the More menu, 1 skater customization, 30-36
	/// skater color pickers, 9 board menu, 2 board colors, 21-24 board color pickers, 25 board
	/// design, 10 board shape, 4 options, 45 camera view, 5 camera tuning, 66 graphics, 7 skills, 8
	/// challenges, 105 in-game layout editor.
	/// </summary>
	int Showing;
	static bool EnableAds = true;
	public Material[] CustomMats = new Material[4];
	public Texture2D[] ShirtsNormal = new Texture2D[6];
	public Texture2D[] PantsNormal = new Texture2D[3];
	public Material DesignMat;
	public Texture2D[] DesignTextures = new Texture2D[10];
	/// <summary>
	/// Index into DesignTextures; the arrows in the skater screen keep it within the array's
	/// bounds.
	/// </summary>
	int CurDesign;
	public Material BoardDesignMat;
	public Texture2D[] BoardDesignTextures = new Texture2D[6];
	int CurBoardDesign;
	public Material[] AccMaterial = new Material[3];
	public Texture2D[] MapTextures = new Texture2D[2];
	/// <summary>
	/// Index into MapTextures; the scene loaded for it has build index ShownMap+1.
	/// </summary>
	int ShownMap;
	/// <summary>
	/// Last pointer sample for drag deltas. Exactly (0,0) means no sample yet, so the first frame
	/// of a drag yields a zero delta.
	/// </summary>
	Vector2 LastMousePos;
	bool ShowQuit;
	bool DenyCostum;
	string HighScoreText="Highscore: ";
	[HideInInspector]
	public Transform Commercial;
	/// <summary>
	/// Set by LoadMap so that OnGUI covers the menu with the loading text and a tip while the scene
	/// loads.
	/// </summary>
	bool ShowLoad;
	public Texture2D colorPicker;
	public Texture2D colorSelecter;
	public Texture2D BlackText;
	public Texture2D[] OtherGameTexts = new Texture2D[3];
	public Texture2D ThisGameText;
	/// <summary>
	/// Start replaces this with a square 0.65 screen heights on a side. The color picker texture is
	/// stretched over it and clicks are mapped back to texture pixels.
	/// </summary>
	Rect ColorPanelRect=new Rect(50,50,200,200);

	public Material BoardMat;
	public Material WheelMat;
	public Material TruckMat;
	public Material GripMat;
	public Material[] SkinMats = new Material[2];
	public Color[] SkinColors = new Color[5];
	public Texture2D[] SkinTexts = new Texture2D[5];
	
	public string VerCode="1.15";
	
	/// <summary>
	/// 0 selects tilt steering and 1 on-screen buttons, as the layout editor's buttons set it. With
	/// 1, layout elements 6 and 7 are visible and the defaults move elements 1 to 5.
	/// </summary>
	int ControlWith;
	/// <summary>
	/// 1 mutes the menu AudioSource (volume 0) and 0 plays it at 0.9. Stored under Mute.
	/// </summary>
	int Mute;
	/// <summary>
	/// Camera settings edited on screen 5. The sliders keep target X in -1..1, distance in 1.5..5,
	/// height in 0..1.8 and damping in 3..15.
	/// </summary>
	float CamTargetX;
	float CamDistance;
	float CamHeight;
	float CamDamping;
	/// <summary>
	/// Camera pose captured in Start so that StopCamOptions can return the camera after the follow
	/// preview has moved it.
	/// </summary>
	Vector3 CamStartPos;
	Vector3 CamStartRot;
	Transform followobj;
	/// <summary>
	/// Lifetime points (key AccPoints). LoadStats derives earned skill points and the progress bar
	/// range from it.
	/// </summary>
	int AccumulatedPoints;
	int SkillPointsEarned;
	int FreeSkillPoints;
	/// <summary>
	/// Which quit panel OnGUI draws: 0 and 1 each show three other games, 2 asks for a rating, and
	/// 3 shows the new-game promotion.
	/// </summary>
	int WhatToShowOnQuit;
	int StartAcum;
	int EndAcum;
	int DontShowOtherGames;
	int DontShowRateMe;
	int DontShowSnow;
	public Transform CircleTrans;
	/// <summary>
	/// Level reached in each of the five challenges, 0 to 5. It is read from the float prefs Chal0
	/// to Chal4 and truncated to int.
	/// </summary>
	int[] ChallengeBoard = new int[5];
	int ChallengesCompleted;
	[System.NonSerialized]
	static string[] ChallengeTexts = new string[]{"Manual for # seconds","Slide/Grind for # seconds","Land a # degree spin","Hold a grab for # seconds","Land a combo of # points"};
	[System.NonSerialized]
	static float[][] ChallengeVals = new float[][]{
		
		new float[]{5,10,15,20,25},
		new float[]{5,10,15,20,25},
		new float[]{540,720,900,1080,1260},
		new float[]{1,1.3f,1.6f,1.9f,2.2f},
		new float[]{1000,1500,2000,2500,3000}
		};

	public string[] GameModeTitles = new string[3];
	/// <summary>
	/// Index into GameModeTitles and GameModeText; 0 shows the map high score, 1 the S-K-A-T-E
	/// score and 2 no score line.
	/// </summary>
	int CurrentGameMode;
	bool ShowTrickList;
	public Texture2D TrickListText;
	public Texture2D GrindListText;
	bool ShowGameModeExpl;
	public string[] GameModeText = new string[3];
	/// <summary>
	/// While nonzero, Update returns at once and OnGUI shows the first-person prompt in two steps,
	/// 1 then 2, before returning to 0.
	/// </summary>
	int ShowNewControls;
	public Texture2D[] PlayGUITextures = new Texture2D[10];

	/// <summary>
	/// Top-left corners of the sixteen in-game layout elements as fractions of screen width and
	/// height, stored as a string under GUIPositions.
	/// </summary>
	Vector2[] PlayGUIPositions = new Vector2[16];

	/// <summary>
	/// Element sizes as fractions of screen width. The hit test and the textured elements scale
	/// both components by Screen.width, so elements keep their shape across aspect ratios.
	/// </summary>
	Vector2[] PlayGUISizes = new Vector2[16];
	Vector2[] PlayGUIStandardPos = new Vector2[16];
	/// <summary>
	/// 1-based index of the layout element being dragged, so 0 means none.
	/// </summary>
	int DragTexture;
	Vector2 DragOffset;
	/// <summary>
	/// Chooses whether the layout editor shows and lets you drag the grounded or the in-air element
	/// set.
	/// </summary>
	bool GUIGrounded = true;
	/// <summary>
	/// Per-element visibility masks indexed like PlayGUIPositions. Start and the control buttons
	/// overwrite entries 6 and 7 from ControlWith.
	/// </summary>
	bool[] ShownWhileGrounded = new bool[]{true,false,false,false,true,true,false,false,false,true,true,true,true,true,true,true};
	bool[] ShownWhileInAir = new bool[]{true,true,true,true,false,false,false,false,false,true,true,true,true,true,true,true};
	/// <summary>
	/// True while the layout editor's settings panel is open. False means drag mode, where touches
	/// move elements.
	/// </summary>
	bool ShowGUIOptions = true;
	public Color[] GUIColors = new Color[10];
	int ActiveGUIColor;
	/// <summary>
	/// Time.time at which the "Drag GUI elements" hint finishes its three-second fade.
	/// </summary>
	float ShowMoveLabelTime;
	int ToFlyOut;
	int IsCamFirstPerson;
	bool ShowGrindList;
	public GUISkin CustomSkin;
	public GUISkin AdSkin;
	/// <summary>
	/// 1 shows the windowed new-game promotion above every other menu content.
	/// </summary>
	int ShowNewGame;
	public Texture2D[] NewGamePic = new Texture2D[2];
	/// <summary>
	/// 0 maps to quality level 2 and 1 to level 4. Other stored values leave the quality level as
	/// it was.
	/// </summary>
	int GraphicsQuality;
	public string NewGameLinkAndroid = "";
	public string NewGameLinkIphone = "";
	bool ShowIAP;
	[HideInInspector]
	public bool AdsRemoved;
	/// <summary>
	/// Price text for the no-ads button; the button is drawn only once this is non-empty.
	/// </summary>
	string NoAdsPrice = "";
	public Texture2D NoAdsIcon;
	public Texture2D NewIconRound;
	/// <summary>
	/// True while GUIAdForNew's full-page image replaces the menu.
	/// </summary>
	bool AdForNewActive;
	public Texture2D NewGameFullPageAd;
	public Texture2D BlackCloseButton;
	public GameObject AdPfb;

	/// <summary>
	/// Limits deserialization of the save file to SaveClass. Any other type name throws, and
	/// IsAdsRemoved turns that into a false result.
	/// </summary>
	sealed class SaveClassBinder : SerializationBinder {
		public override System.Type BindToType(string assemblyName, string typeName){
			if (typeName==typeof(SaveClass).FullName)
				return typeof(SaveClass);
			throw new SerializationException("Unexpected type in save data");
		}
	}

	/// <summary>
	/// Coroutine that loads everything the menu needs from PlayerPrefs and then, one frame later,
	/// destroys the carrier a map left behind.
	/// </summary>
	public IEnumerator Start () {
		Screen.sleepTimeout=(SleepTimeout.NeverSleep);
		AdsRemoved=IsAdsRemoved();
		if (!AdsRemoved){
			// The no-ads button stays hidden until the price arrives through SetIAPPrices, even
			// though ShowIAP is set here.
			GameObject.Find("IAP").SendMessage("GetPrices");
			ShowIAP=true;
			// Reuses an ad object that survived an earlier scene instead of creating a second one.
			GameObject ad=GameObject.Find("AdPfb(Clone)");
			
			if (!ad)
				Commercial=GameObject.Instantiate(AdPfb,transform.position,transform.rotation).transform;
			else
				Commercial=ad.transform;
			
			// Keeps the ad object alive across map loads; SpawnMenuToMap hands it to the carrier.
			DontDestroyOnLoad(Commercial.gameObject);
			Commercial.gameObject.SendMessage("RequestSmartBanner");
		}
		

		// Recorded before any camera option screen can move the camera.
		CamStartPos=transform.position;
		CamStartRot=transform.eulerAngles;
		MakeSurCamSet();
		// Runs while a carrier from a map may still exist, because the yield below delays its
		// destruction; the version step for 153 depends on that.
		LastLoadedVersionCheck();
	
		ShownMap=PlayerPrefs.GetInt("LastPlayedMap");
		CurrentGameMode=PlayerPrefs.GetInt("LastPlayedMode");
		GraphicsQuality=PlayerPrefs.GetInt("GraphicsQuality");
		
		// Example: a stored 1 selects level 4. A fresh install reads 0 and gets level 2.
		if (GraphicsQuality==0){
			QualitySettings.SetQualityLevel(2,true);
		}
		else if (GraphicsQuality==1){
			QualitySettings.SetQualityLevel(4,true);
		}
		// Sizes are based on screen height so the picker is square: 1080 pixels high gives a
		// 702-pixel square at 5% of width and 28% of height.
		ColorPanelRect=new Rect(Screen.width*0.05f,Screen.height*0.28f,Screen.height*0.65f,Screen.height*0.65f);
		LoadHighScoreText();
		Mute=PlayerPrefs.GetInt("Mute");
		if (Mute==1)
			GetComponent<AudioSource>().volume=0;
		else
			GetComponent<AudioSource>().volume=0.9f;
		
		ActivePartsBody=PlayerPrefs.GetInt("PartsBody");
		
		// Slot 0's first item supplies the root of the whole preview model.
		Model=AllCustomizations[0].Custom[0].root;
		// On screens narrower than 3:2, such as 4:3 at about 1.33, the model moves 0.12 units left
		// so it stays clear of the left-hand panels.
		if ((float)Screen.width/Screen.height<1.5f){
			Vector3 pos=Model.position;
			pos.x-=0.12f;
			Model.position=pos;
		}
		// LoadCustomization must fill Selected before EnableDisable uses it to switch items on and
		// off.
		LoadCustomization();
		EnableDisable();
		LoadStats();
		
		ControlWith=PlayerPrefs.GetInt("ControlWith");
		IsCamFirstPerson=PlayerPrefs.GetInt("IsCamFirstPerson");
		// Button-steering elements 6 and 7 are visible in both masks only when ControlWith is 1.
		bool buttons=ControlWith==1;
		ShownWhileGrounded[6]=buttons;
		ShownWhileGrounded[7]=buttons;
		ShownWhileInAir[6]=buttons;
		ShownWhileInAir[7]=buttons;
		
		// Called after ControlWith is read so that a first-run default layout matches the control
		// mode.
		LoadGUI();
		
		ChallengeBoard[0]=(int)PlayerPrefs.GetFloat("Chal0");
		ChallengeBoard[1]=(int)PlayerPrefs.GetFloat("Chal1");
		ChallengeBoard[2]=(int)PlayerPrefs.GetFloat("Chal2");
		ChallengeBoard[3]=(int)PlayerPrefs.GetFloat("Chal3");
		ChallengeBoard[4]=(int)PlayerPrefs.GetFloat("Chal4");
		// The sum of five levels of at most 5 each is the count out of 25 shown on the challenges
		// screen.
		ChallengesCompleted=ChallengeBoard[0]+ChallengeBoard[1]+ChallengeBoard[2]+ChallengeBoard[3]+ChallengeBoard[4];
		
		
		
		// Waiting one frame lets the earlier existence checks see the carrier before it is
		// destroyed.
		yield return null;
		GameObject mtm=GameObject.Find("MenuToMapPfb(Clone)");
		if (mtm)
			Destroy(mtm);	
	}
	
	//IAP stuff
	public void SetIAPPrices(string str){
		// Stores the price text; OnGUI shows the no-ads button only once it is non-empty.
		NoAdsPrice=str;
	}
	/// <summary>
	/// Records the purchase twice, in PlayerPrefs and in PlayerData.dat, so that IsAdsRemoved can
	/// recover it from either. The in-memory flag and banner removal follow even when the file
	/// write fails.
	/// </summary>
	public void BoughtNoAds(){
		PlayerPrefs.SetInt("AdsRemoved",1);
		
		FileStream file=null;
		try
        		{
            		BinaryFormatter bf = new BinaryFormatter();
            		// File.Create overwrites any earlier save, so the file always holds a single
            		// SaveClass.
            		file = File.Create (Application.persistentDataPath + "/PlayerData.dat");
						SaveClass s=new SaveClass();
						s.NoAds=true;
            		bf.Serialize(file, s);
            		file.Close();
        		}
        		catch (System.Exception)
        		{
            		// On failure the stream is closed if it was opened. The inner catch absorbs
            		// the exception thrown when file is still null.
            		try
            		{
            			file.Close();
            		}
            		catch (System.Exception)
            		{
            		}
        		}
		AdsRemoved=true;
		if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
		if (Commercial) Commercial.gameObject.SendMessage("DestroySmartBanner");
		// Dropping the reference stops every later Commercial guard from sending messages.
		if (Commercial)Commercial=null;
	}
	/// <summary>
	/// Checks PlayerPrefs first and falls back to the save file. A true flag in the file is copied
	/// back into PlayerPrefs, so later calls return from the first check. A missing file, a read
	/// error or an unexpected type in the file all give false.
	/// </summary>
	public bool IsAdsRemoved(){
		int val=PlayerPrefs.GetInt("AdsRemoved");
		if (val==1)
			return true;
		else{
			bool val2;
			FileStream file=null;

			try
        		{
				if(File.Exists(Application.persistentDataPath + "/PlayerData.dat"))
				{
					BinaryFormatter bf = new BinaryFormatter();
					// Deserialization goes through SaveClassBinder, so only SaveClass can be
					// produced.
					bf.Binder = new SaveClassBinder();
            			file = File.Open(Application.persistentDataPath + "/PlayerData.dat", FileMode.Open);
						SaveClass j=(SaveClass)bf.Deserialize(file);
						val2=j.NoAds;
            				file.Close();
					if (val2){
						PlayerPrefs.SetInt("AdsRemoved",1);
						return true;
					}
					else
						return false;
				}
				else
					return false;
				
				
        		}
        		catch (System.Exception)
        		{
            		// The stream may still be null if File.Open itself threw, hence the check
            		// before closing.
            		if (file!=null)
            			file.Close();
				return false;
        		}
		}	
	}
	
	/// <summary>
	/// Writes positions as "x,y" pairs joined by '-' in invariant culture. Example: (0.02,0.45) and
	/// (0.75,0.4) give "0.02,0.45-0.75,0.4". The '-' separator relies on coordinates never being
	/// negative, which the drag clamp in Update keeps.
	/// </summary>
	public void SaveGUI(){
		// Starting from null works because string concatenation treats null as empty.
		string str=null;
		for (int i=0;i<PlayGUIPositions.Length;i++){
			if (i!=0)
				str+="-";
			str+=PlayGUIPositions[i].x.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+PlayGUIPositions[i].y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString("GUIPositions",str);
		PlayerPrefs.SetInt("GUIColor",ActiveGUIColor);
	}
	/// <summary>
	/// Sizes come from fixed tables. Positions come from the saved string, or from the defaults
	/// when none is stored, in which case the defaults are saved at once.
	/// </summary>
	public void LoadGUI(){
		LoadGUISizes();
		ActiveGUIColor=PlayerPrefs.GetInt("GUIColor",0);
		string str=PlayerPrefs.GetString("GUIPositions");
		if (str==string.Empty){
			LoadDefaultGUI();
			SaveGUI();
		}
		else{
			Vector2[] positions=new Vector2[16];
			string[] strs=str.Split('-');
			// A saved string with fewer than sixteen pairs fills only that many entries; the
			// remaining positions keep their current values.
			for (int i=0;i<strs.Length;i++){
				string[] strs2=strs[i].Split(',');
				positions[i].x=float.Parse(strs2[0],System.Globalization.CultureInfo.InvariantCulture);
				positions[i].y=float.Parse(strs2[1],System.Globalization.CultureInfo.InvariantCulture);
			}
			for (int i=0;i<strs.Length;i++){
				PlayGUIPositions[i]=positions[i];
			}
		}
	}
	/// <summary>
	/// Rebuilds the default layout, with the button-steering variant when ControlWith is 1, and
	/// also resets the text color index.
	/// </summary>
	public void LoadDefaultGUI(){
		ActiveGUIColor=0;
		PlayGUIStandardPos=new Vector2[16]{
			new Vector2(0.02f,0.45f),
			new Vector2(0.75f,0.4f),
			new Vector2(0.75f,0.2f),
			new Vector2(0.75f,0.6f),
			new Vector2(0.85f,0.3f),
			new Vector2(0.85f,0.5f),
			new Vector2(0.65f,0.6f),
			new Vector2(0.85f,0.6f),
			new Vector2(0.91f,0.02f),
			new Vector2(0.32f,0.72f),
			new Vector2(0f,0.01f),
			new Vector2(0.4f,0.01f),
			new Vector2(0.35f,0.5f),
			new Vector2(0.35f,0.58f),
			new Vector2(0.35f,0.65f),
			new Vector2(0.02f,0.38f)
				};	
				

		// Button mode stacks elements 2 and 3 and elements 4 and 5 at the same spots, at heights
		// 0.43 and 0.77, around element 1 at 0.6.
		if (ControlWith==1){
				PlayGUIStandardPos[1]=new Vector2(0.75f,0.6f);
				PlayGUIStandardPos[2]=new Vector2(0.75f,0.43f);
				PlayGUIStandardPos[3]=new Vector2(0.75f,0.77f);
				PlayGUIStandardPos[4]=new Vector2(0.75f,0.43f);
				PlayGUIStandardPos[5]=new Vector2(0.75f,0.77f);
		}
		// Both fields now refer to the same array, so drags also change PlayGUIStandardPos until
		// the next call builds a fresh one.
		PlayGUIPositions=PlayGUIStandardPos;
	}
	public void LoadGUISizes(){
		PlayGUISizes=new Vector2[16]{
			new Vector2(0.3f,0.3f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.1f,0.1f),
			new Vector2(0.07f,0.07f),
			new Vector2(0.14f,0.14f),
			new Vector2(0.3f,0.22f),
			new Vector2(0.2f,0.08f),
			new Vector2(0.25f,0.08f),
			new Vector2(0.25f,0.08f),
			new Vector2(0.25f,0.08f),
			new Vector2(0.2f,0.08f)
				};			
	}
	
	
	/// <summary>
	/// One-time migrations keyed on the stored version. All steps whose threshold is above the
	/// stored value run in one call, because val is not re-read. Example: a stored 140 passes
	/// through 149, 153 and 157 in turn.
	/// </summary>
	public void LastLoadedVersionCheck(){
		int val=PlayerPrefs.GetInt("LastLoadedVersion",0);
		// A stored value of 0 takes the else branch below instead of these steps.
		if (val>0){
			if (val<149){
				LoadGUI();
				PlayGUIPositions[15]=new Vector2(0.02f,0.38f);
				SaveGUI();			
				// Appends a default digit so that CustomSetup has an entry for a slot added with
				// this step.
				string setup=PlayerPrefs.GetString("CustomSetup");
				setup+="0";
				PlayerPrefs.SetString("CustomSetup",setup);
				PlayerPrefs.SetInt("LastLoadedVersion",149);
			}
			if (val<153){
				// The version is recorded only when the menu opens fresh rather than on return
				// from a map, so the promotion waits for such a launch.
				if (!GameObject.Find("MenuToMapPfb(Clone)")){
					ShowNewGame=1;
					PlayerPrefs.SetInt("LastLoadedVersion",153);
				}
			}
			if (val<157){
				// Scales high scores for maps 1 to 9 down by 1.2 and truncates, so 12000 becomes
				// 10000 and 100 becomes 83.
				for (int i=1;i<10;i++){
					int mapval=PlayerPrefs.GetInt("HighScoreMap"+i);
					mapval=(int)(mapval/1.2f);
					PlayerPrefs.SetInt("HighScoreMap"+i,mapval);
				}
				PlayerPrefs.SetInt("LastLoadedVersion",157);
			}
		}
		else
		{
			// With no stored version, the promotion is shown only to players with more than 50000
			// points.
			int accpoints=PlayerPrefs.GetInt("AccPoints");
			if (accpoints>50000){
				ShowNewGame=1;
				if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
				PlayerPrefs.SetInt("LastLoadedVersion",153);
			}
		}
	}

	/// <summary>
	/// Turns lifetime points into earned skill points, the progress bar range and the unspent skill
	/// points.
	/// </summary>
	public void LoadStats(){
		AccumulatedPoints=PlayerPrefs.GetInt("AccPoints");
		// If no points are stored, the sum of map high scores is used to seed them.
		if (AccumulatedPoints==0)
			CheckForHighScores();
		
		SkillPointsEarned=0;
		int i=0;
		if (AccumulatedPoints>0){	
			for (i=0;i<30;i++){
				// Threshold for point level i+1: 10000(i+1)+4000(i+1)². Levels 1 to 3 need 14000,
				// 36000 and 66000. With 40000 points the loop passes i=0 and 1 and stops at i=2,
				// giving 2 skill points.
				int val=(i+1)*10000+4000*(i+1)*(i+1);
				if (AccumulatedPoints>=val)
					SkillPointsEarned=i+1;
				else
					break;
			}
		}
		// For 40000 points, i is 2, so the bar runs from 36000 to 66000. With 0 points the loop is
		// skipped and the range is 0 to 14000. After all 30 levels, i is 30, and OnGUI fills the
		// bar in full.
		StartAcum=i*10000+4000*i*i;
		EndAcum=(i+1)*10000+4000*(i+1)*(i+1);
		
		// Unspent points are earned minus the sum of the stored skill levels.
		FreeSkillPoints=SkillPointsEarned;
		for (i=0;i<Skills.Length;i++){	
			Skills[i]=PlayerPrefs.GetInt("Skills"+i);
			FreeSkillPoints-=Skills[i];
		}
	}
	
	public void SaveStats(){
		for (int i=0;i<Skills.Length;i++)
			PlayerPrefs.SetInt("Skills"+i,Skills[i]);
	}
	/// <summary>
	/// Adds the positive high scores of maps 1 to MapTextures.Length and writes the total only when
	/// it is above zero.
	/// </summary>
	public void CheckForHighScores(){
		int sum=0;
		for (int i=0;i<MapTextures.Length;i++){
			int tmpval=PlayerPrefs.GetInt("HighScoreMap"+(i+1));
			if (tmpval>0)
				sum+=tmpval;
		}
		if (sum>0){
			AccumulatedPoints=sum;
			PlayerPrefs.SetInt("AccPoints",AccumulatedPoints);
		}
	}
	/// <summary>
	/// Toggles the quit overlay. Opening it hides the banner and reloads the don't-show flags that
	/// the overlay's checkboxes edit; closing it shows the banner again.
	/// </summary>
	public void QuitGame(){
		ShowQuit=!ShowQuit;
		if (ShowQuit){
			if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
			DontShowOtherGames=PlayerPrefs.GetInt("DontShowOtherGames");
			DontShowRateMe=PlayerPrefs.GetInt("DontShowRateMe");
			DontShowSnow=PlayerPrefs.GetInt("DontShowSnow");
			WhatToShowOnQuit=0;
			int AccumulatedPoints=PlayerPrefs.GetInt("AccPoints");
			// Random.Range with int arguments excludes its upper bound, so the result is 0 to 2
			// above 50000 points and otherwise 0 or 1.
			if (AccumulatedPoints>50000)
				WhatToShowOnQuit=Random.Range(0,3);
			else
				WhatToShowOnQuit=Random.Range(0,2);
			
			if (WhatToShowOnQuit==0 && DontShowOtherGames==1){
				if (DontShowSnow==1){
					PlayerPrefs.SetInt("LastPlayedMap",0);
					PlayerPrefs.SetInt("LastPlayedMode",0);	
					Application.Quit();

				}else
					WhatToShowOnQuit=1;
			}
			
			WhatToShowOnQuit=3;
			if (WhatToShowOnQuit==2 && DontShowRateMe==1){
				if (DontShowSnow==1){
					PlayerPrefs.SetInt("LastPlayedMap",0);
					PlayerPrefs.SetInt("LastPlayedMode",0);
					Application.Quit();
				}
				else
					WhatToShowOnQuit=1;
			}
			if (WhatToShowOnQuit==1 && DontShowSnow==1){
				PlayerPrefs.SetInt("LastPlayedMap",0);
				PlayerPrefs.SetInt("LastPlayedMode",0);
				Application.Quit();

			}
		}
		else
			if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
	}
	
	/// <summary>
	/// Handles Escape as a back action for each screen, taps on overlay areas, layout dragging and
	/// model rotation. Skipped entirely while the first-person prompt is up.
	/// </summary>
	public void Update(){
		if (ShowNewControls>0)return;
		// These are separate ifs, not else-ifs, so a screen set by one step could match a later
		// step. Steps that must not chain return at once or rely on their order.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (Showing==0){
				if (ShowGameModeExpl)
					ShowGameModeExpl=false;
				else
					QuitGame();
			}if (Showing==1){	
				// Escape on the skater screen drops unsaved edits by reloading the saved
				// customization, as Cancel does.
				LoadCustomization();
				EnableDisable();
				Showing=6;
				return;
			}
			if (Showing==2){
				Showing=9;
				return;
			}
			// Escape from a board color picker or the board design screen saves the whole
			// customization before going back to screen 2.
			if (Showing>=21 && Showing<=28){	
				SaveCustomization();
				Showing=2;
			}
			if (Showing==6){
				// With the trick list open, Escape closes only the list and stays on screen 6.
				if (ShowTrickList){
					if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
					ShowTrickList=false;
					ShowGrindList=false;	
					return;
				}
				else
					Showing=0;
			}
			if (Showing==66){
				Showing=6;
			}
			if (Showing==7){
				// Leaving the skills screen by Escape reloads stats, which drops unaccepted
				// changes.
				LoadStats();
				Showing=6;
			}
			if (Showing==8){
				Showing=6;
				return;
			}
			if (Showing==9)
				Showing=6;
			
			if (Showing==10){
				// Escape from the shape screen stores the shape, as the Back button does.
				PlayerPrefs.SetInt("PartsBody",ActivePartsBody);
				Showing=9;
			}
			if (Showing==105){
				// In drag mode Escape returns to the settings panel. From the settings panel it
				// saves the layout and leaves to options.
				if (!ShowGUIOptions){
					ShowGUIOptions=true;
					return;
				}
				SaveGUI();
				
				Showing=4;
				if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
				return;
			}
			if (Showing>=30 && Showing<40)
				Showing=1;
			// This check comes before the one for 45. Otherwise 45 would move to 4 and then on to
			// 6 in the same press.
			if (Showing==4)
				Showing=6;
			if (Showing==45)
				Showing=4;
			if (Showing==5){
				if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
				StopCamOptions(false);
				Showing=45;
				
			}
		}
		if (Input.GetMouseButtonDown(0)){
			
			// Tests visible elements for a touch, in index order, and starts dragging the first
			// hit.
			if (Showing==105 && !ShowGUIOptions){
				Vector3 mp=Input.mousePosition;
				// Input.mousePosition has its origin at the bottom left and GUI rects at the top
				// left, so y is flipped before testing.
				mp.y=Screen.height-mp.y;
				for (int i=0;i<PlayGUIPositions.Length;i++){
					if (new Rect(Screen.width*PlayGUIPositions[i].x,Screen.height*PlayGUIPositions[i].y,Screen.width*PlayGUISizes[i].x,Screen.width*PlayGUISizes[i].y).Contains(mp)){
						bool[] bools=ShownWhileGrounded;
						if (!GUIGrounded)
							bools=ShownWhileInAir;
							
						if (bools[i]){
							DragTexture=i+1;
							LastMousePos=Input.mousePosition;
							break;
						}
					}
				}
			}
			if (Showing==0 && !ShowGameModeExpl){
				// This rect is tested against the unflipped mouse position, so its y range is
				// measured from the bottom of the screen.
				if (new Rect(Screen.width*0.18f,Screen.height*0.11f,Screen.width*0.23f,Screen.height*0.13f).Contains(Input.mousePosition)){
					ShowGameModeExpl=true;
				}
			}
			// Quit panel taps are also tested in bottom-origin coordinates. Panels 0 and 1 have
			// three columns that each open a store page, and panel 2 has a single wide area.
			if (ShowQuit){
				if (WhatToShowOnQuit==0){	//others
					if (new Rect(Screen.width*0.05f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.scooter");
					if (new Rect(Screen.width*0.35f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.inline");
					if (new Rect(Screen.width*0.65f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.bmx");
				}
				if (WhatToShowOnQuit==1){	//mountain
					if (new Rect(Screen.width*0.05f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.mountain.snowboard");
					if (new Rect(Screen.width*0.35f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.mountain.scooter");
					if (new Rect(Screen.width*0.65f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.mountain.ski");
				}
				if (WhatToShowOnQuit==2){	//skateboard
					if (new Rect(Screen.width*0.05f,Screen.height*0.21f,Screen.width*0.9f,Screen.height*0.65f).Contains(Input.mousePosition))
						Application.OpenURL("market://details?id=unity.melritia.skateboard");
				}
			}
			
			
			
		}
		// The board design screen skips both dragging and rotation, and also the button-up reset
		// below.
		if (Showing==25)
			return;
		if (Input.GetMouseButton(0)){
			// Moves the dragged element by the pointer delta as a fraction of the screen and keeps
			// it fully on screen.
			if (Showing==105 && !ShowGUIOptions && DragTexture>0){
				
				Vector2 delta=GetDeltaPercent();
				float pos=PlayGUIPositions[DragTexture-1].x+delta.x;
				if (pos<0)
					pos=0;
				if (pos+PlayGUISizes[DragTexture-1].x>1)
					pos=1-PlayGUISizes[DragTexture-1].x;
				PlayGUIPositions[DragTexture-1].x=pos;
				// Pointer y grows upward but layout y grows downward, so the delta is subtracted.
				pos=PlayGUIPositions[DragTexture-1].y-delta.y;
				if (pos<0)
					pos=0;
				float fw=Screen.width;
				// Element height is stored in width units, so it is converted to height units by
				// the aspect ratio. At 1920x1080 a height of 0.1 covers 0.178 of the screen, so y
				// is capped at 0.822.
				if (pos+PlayGUISizes[DragTexture-1].y*(fw/Screen.height)>1)
					pos=1-PlayGUISizes[DragTexture-1].y*(fw/Screen.height);
				
				PlayGUIPositions[DragTexture-1].y=pos;
				
			}
		
			// Dragging in the right half of the screen, between 10% and 85% of the height measured
			// from the bottom, spins the preview model on the customization screens.
			if (Showing<=3 || Showing==10 || (Showing>=21 && Showing<=28) || (Showing>=30 && Showing<=36)){
				if (new Rect(Screen.width*0.5f,Screen.height*0.1f,Screen.width*0.5f,Screen.height*0.75f).Contains(Input.mousePosition)){
					if (LastMousePos==new Vector2(0,0))
						LastMousePos=Input.mousePosition;
					Vector3 tmppos=Input.mousePosition-(Vector3)LastMousePos;
					LastMousePos=Input.mousePosition;
					// Spin is -30 degrees per pixel per second of frame time: a 10-pixel move in a
					// 1/60 s frame gives -5 degrees.
					Model.Rotate(Vector3.up*Time.deltaTime*tmppos.x*-30);
				}
				else
					LastMousePos=new Vector2(0,0);
			}
		
			if (Showing==5){
				if (new Rect(Screen.width*0.5f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.7f).Contains(Input.mousePosition)){
					if (LastMousePos==new Vector2(0,0))
						LastMousePos=Input.mousePosition;
					Vector3 tmppos=Input.mousePosition-(Vector3)LastMousePos;
					LastMousePos=Input.mousePosition;
					Model.Rotate(Vector3.up*Time.deltaTime*tmppos.x*-30);
				}
				else
					LastMousePos=new Vector2(0,0);
			}
		}
		// Clearing the sample lets the next touch start with a zero delta instead of jumping from
		// the old position.
		if (Input.GetMouseButtonUp(0)){
			DragTexture=0;
			LastMousePos=new Vector2(0,0);
		}
	
	}
	
	
	
	/// <summary>
	/// Converts GetDelta's pixel movement into fractions of screen width and height. Example: 96
	/// pixels on a 1920-wide screen gives 0.05.
	/// </summary>
	Vector2 GetDeltaPercent(){
	
		Vector2 r=new Vector2();
		Vector2 delta=GetDelta();	
		r.x=delta.x/Screen.width;
		r.y=delta.y/Screen.height;
		
		return r;	
	}
	/// <summary>
	/// Returns the pointer movement since the last call and stores the new sample. The first call
	/// of a drag returns zero because of the (0,0) sentinel.
	/// </summary>
	Vector2 GetDelta(){
		if (LastMousePos==new Vector2(0,0))
			LastMousePos=Input.mousePosition;
		Vector3 tmppos=Input.mousePosition-(Vector3)LastMousePos;
		LastMousePos=Input.mousePosition;
		
		return tmppos;	
	}
	/// <summary>
	/// Switches on the selected item of each slot without switching off the others.
	/// </summary>
	public void EnableSaved(){
		for (int i=0;i<AllCustomizations.Length;i++){
			AllCustomizations[i].Custom[Selected[i]].gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Shows exactly the selected item in each slot and the board shape stored in PlayerPrefs, not
	/// ActivePartsBody.
	/// </summary>
	public void EnableDisable(){
		for (int i=0;i<AllCustomizations.Length;i++){
			for (int j=0;j<AllCustomizations[i].Custom.Length;j++){
				if (j==Selected[i])
					AllCustomizations[i].Custom[j].gameObject.SetActive(true);
				else{
					AllCustomizations[i].Custom[j].gameObject.SetActive(false);
				}
			}
		}
		int savedShape=PlayerPrefs.GetInt("PartsBody");
		for (int i=0;i<PartsBody.Length;i++){
			if (i==savedShape)
				PartsBody[i].SetActive(true);
			else
				PartsBody[i].SetActive(false);
			
		}
	}
	
	
	
	/// <summary>
	/// Parses CustomSetup one digit per slot and applies the stored bump maps, colors and design
	/// textures to the shared materials. Example: "20100" gives slots 2,0,1,0,0. A missing
	/// character, a non-digit or an index past the slot's item count falls back to 0.
	/// </summary>
	public void LoadCustomization(){
		string str=PlayerPrefs.GetString("CustomSetup");
		for (int i=0;i<AllCustomizations.Length;i++){
			if (str==string.Empty)
				Selected[i]=0;
			else{	
				try{
				Selected[i]=int.Parse(str.Substring(i,1));	
				}catch(System.Exception){
				Selected[i]=0;
				}
			}
			
			if (Selected[i]>=AllCustomizations[i].Custom.Length)
				Selected[i]=0;
		}
		// Shirt and pant bump maps follow the selected item index, so each normal map array must
		// have at least as many entries as its slot has items.
		CustomMats[1].SetTexture("_BumpMap",ShirtsNormal[Selected[1]]);
		CustomMats[2].SetTexture("_BumpMap",PantsNormal[Selected[2]]);
		string tmpstr=PlayerPrefs.GetString("BoardCol");
		Color tmpc;
		// Each color is applied only when its key exists, so materials keep their asset colors on
		// first run.
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			BoardMat.color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("WheelCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			WheelMat.color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("TruckCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			TruckMat.color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("GripCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			GripMat.color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("HatCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			CustomMats[0].color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("ShirtCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			CustomMats[1].color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("ShirtCol2");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			CustomMats[4].color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("PantsCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			CustomMats[2].color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("ShoeCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			CustomMats[3].color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("ShoeCol2");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			CustomMats[5].color=tmpc;
		}
		tmpstr=PlayerPrefs.GetString("SkinCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			SkinMats[0].color=tmpc;
			SkinMats[1].color=tmpc;

		}
		tmpstr=PlayerPrefs.GetString("AccCol");
		if (tmpstr!=string.Empty){	
			tmpc=StringToColor(tmpstr);
			AccMaterial[0].color=tmpc;
			AccMaterial[1].color=tmpc;
			AccMaterial[2].color=tmpc;
		}
		
		// The design indexes are used unchecked, so a stored value must lie within its texture
		// array.
		CurDesign=PlayerPrefs.GetInt("Design");
		
		CurBoardDesign=PlayerPrefs.GetInt("BoardDesign");
		BoardDesignMat.mainTexture=BoardDesignTextures[CurBoardDesign];
		DesignMat.mainTexture=DesignTextures[CurDesign];
	}
	/// <summary>
	/// Writes the slot digits, the design indexes and every material color in Color.ToString form,
	/// which StringToColor parses back.
	/// </summary>
	public void SaveCustomization(){
		string val=string.Empty;
		for (int i=0;i<AllCustomizations.Length;i++)
			val+=Selected[i].ToString();
		PlayerPrefs.SetString("CustomSetup",val);
		PlayerPrefs.SetInt("Design",CurDesign);
		PlayerPrefs.SetInt("BoardDesign",CurBoardDesign);
		string str=CustomMats[0].color.ToString();
		PlayerPrefs.SetString("HatCol",str);
		str=CustomMats[1].color.ToString();
		PlayerPrefs.SetString("ShirtCol",str);
		str=CustomMats[2].color.ToString();
		PlayerPrefs.SetString("PantsCol",str);		
		str=CustomMats[3].color.ToString();
		PlayerPrefs.SetString("ShoeCol",str);
		str=CustomMats[4].color.ToString();
		PlayerPrefs.SetString("ShirtCol2",str);
		str=CustomMats[5].color.ToString();
		PlayerPrefs.SetString("ShoeCol2",str);
		str=BoardMat.color.ToString();
		PlayerPrefs.SetString("BoardCol",str);
		str=WheelMat.color.ToString();
		PlayerPrefs.SetString("WheelCol",str);
		str=TruckMat.color.ToString();
		PlayerPrefs.SetString("TruckCol",str);
		str=GripMat.color.ToString();
		PlayerPrefs.SetString("GripCol",str);
		str=SkinMats[0].color.ToString();
		PlayerPrefs.SetString("SkinCol",str);
		str=AccMaterial[0].color.ToString();
		PlayerPrefs.SetString("AccCol",str);
		
	}
	/// <summary>
	/// Hands control to the custom map script by enabling it and disabling this menu, which stops
	/// this script's Update and OnGUI.
	/// </summary>
	public void ChangeToCustom(){
		GetComponent<CreateCostumMapScript>().enabled=true;
		GetComponent<MenuScript>().enabled=false;
	}
	/// <summary>
	/// A stored distance of 0 means the camera was never set up, so the defaults are written.
	/// </summary>
	public void MakeSurCamSet(){
		CamDistance=PlayerPrefs.GetFloat("CamDistance");
		if (CamDistance==0){
			SetCamDefault();	
		}
	}
	/// <summary>
	/// Defaults are stored at once, so the next MakeSurCamSet finds a nonzero distance.
	/// </summary>
	public void SetCamDefault(){
		CamDistance=2.9f;
		CamHeight=0.96f;
		CamDamping=3;
		CamTargetX=0;
		PlayerPrefs.SetFloat("CamDistance",CamDistance);
		PlayerPrefs.SetFloat("CamHeight",CamHeight);
		PlayerPrefs.SetFloat("CamDamping",CamDamping);
		PlayerPrefs.SetFloat("CamTargetX",CamTargetX);
	}
	/// <summary>
	/// Zeroes the model's rotation and points SmoothFollow at the model's CamPos child using the
	/// stored settings, so the real camera previews the in-game view.
	/// </summary>
	public void StartCamOptions(){
		Model.eulerAngles=Vector3.zero;
		CamTargetX=PlayerPrefs.GetFloat("CamTargetX");
		CamDistance=PlayerPrefs.GetFloat("CamDistance");
		CamHeight=PlayerPrefs.GetFloat("CamHeight");
		CamDamping=PlayerPrefs.GetFloat("CamDamping");
		
		followobj=Model.Find("CamPos");
		transform.GetComponent<SmoothFollow>().enabled=true;
		transform.GetComponent<SmoothFollow>().target=followobj;
		transform.GetComponent<SmoothFollow>().distance=CamDistance;
		transform.GetComponent<SmoothFollow>().height=CamHeight;
		transform.GetComponent<SmoothFollow>().heightDamping=CamDamping;
		transform.GetComponent<SmoothFollow>().rotationDamping=CamDamping;
	}
	/// <summary>
	/// Hides the circle shown during camera tuning, optionally stores the settings, and returns the
	/// camera to its start pose. The model is turned 180 degrees back toward the menu camera.
	/// </summary>
	public void StopCamOptions(bool save){
		CircleTrans.gameObject.SetActive(false);
		if (save){
			PlayerPrefs.SetFloat("CamTargetX",CamTargetX);
			PlayerPrefs.SetFloat("CamDistance",CamDistance);
			PlayerPrefs.SetFloat("CamHeight",CamHeight);
			PlayerPrefs.SetFloat("CamDamping",CamDamping);
		}
		transform.GetComponent<SmoothFollow>().enabled=false;
		transform.position=CamStartPos;
		transform.eulerAngles=CamStartRot;
		Model.eulerAngles=new Vector3(0,180,0);
	}
	/// <summary>
	/// Builds the score line for the shown map and mode. The format "n0" adds thousands separators,
	/// so 12345 may show as "12,345", depending on culture.
	/// </summary>
	public void LoadHighScoreText(){
		if (CurrentGameMode==0)
			HighScoreText="Highscore: "+PlayerPrefs.GetInt("HighScoreMap"+(ShownMap+1)).ToString("n0");
		if (CurrentGameMode==1)
			HighScoreText="S-K-A-T-E "+PlayerPrefs.GetInt("SkateScoreMap"+(ShownMap+1))+"/20";
		if (CurrentGameMode==2)
			HighScoreText=string.Empty;
	}
	
	/// <summary>
	/// Draws the new-game promotion. Kind 1 is a window with Try it, Not Now and X. Kind 2 fills
	/// the screen and offers Cancel and Exit Game for the quit overlay. The label style's size and
	/// alignment are changed inside and reset at the end.
	/// </summary>
	public void ShowNewGameAd(int kind){
		if (kind==1)
			GUI.Box(new Rect(Screen.width*0.1f,Screen.height*0.1f,Screen.width*0.8f,Screen.height*0.85f),string.Empty);
		if (kind==2)
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
		GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.11f,Screen.width*0.4f,Screen.height*0.1f),"Skating FE3D 2");
		GUI.skin.label.fontSize=(int)(Screen.width*0.022f);
		GUI.Label(new Rect(Screen.width*0.11f,Screen.height*0.2f,Screen.width*0.38f,Screen.height*0.2f),"Skating FE3D 2 is now available for free on the Play Store! "+
				"Try it out! ");
		GUI.skin.label.alignment=TextAnchor.UpperLeft;
		GUI.Label(new Rect(Screen.width*0.13f,Screen.height*0.4f,Screen.width*0.38f,Screen.height*0.4f),"The new game includes: "+"\r\n"+
			"- Massive graphics upgrade! "+"\r\n"+"- Massive physics upgrade! "+"\r\n"+
			"- More customization options for charactes and bikes! "+"\r\n"+"- 3 brand new maps! "+"\r\n"+"- And so much more!");
		// The picture button opens the store link in both kinds; only kind 1's text buttons also
		// show the banner again.
		if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.2f,Screen.height*0.6f,Screen.height*0.6f),NewGamePic[0],GUIStyle.none)){
			ShowNewGame=0;
			Application.OpenURL(NewGameLinkAndroid);
		}
		
		
		if (kind==1){
			if (GUI.Button(new Rect(Screen.width*0.29f,Screen.height*0.83f,Screen.width*0.2f,Screen.height*0.1f),"Try it")){
				ShowNewGame=0;
				if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
				Application.OpenURL(NewGameLinkAndroid);
			}
			if (GUI.Button(new Rect(Screen.width*0.51f,Screen.height*0.83f,Screen.width*0.2f,Screen.height*0.1f),"Not Now")){
				ShowNewGame=0;	
				if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
			}
			if (GUI.Button(new Rect(Screen.width*0.84f,Screen.height*0.1f,Screen.width*0.06f,Screen.width*0.06f),"X")){
				ShowNewGame=0;
				if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
			}
		}
		if (kind==2){
			if (GUI.Button(new Rect(0,Screen.height*0.9f,Screen.width*0.5f,Screen.height*0.1f),"Cancel")){
				GetComponent<AudioSource>().Play();
				ShowQuit=false;
				if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
			}
			if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.9f,Screen.width*0.5f,Screen.height*0.1f),"Exit Game")){
				PlayerPrefs.SetInt("LastPlayedMap",0);
				PlayerPrefs.SetInt("LastPlayedMode",0);
				Application.Quit();
			}
		}
		
		
		// Resets the shared label style to the size and centered alignment the rest of OnGUI
		// expects.
		GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
		GUI.skin.label.alignment=TextAnchor.UpperCenter;
		
	}
	
	/// <summary>
	/// Fits the 16:9 full-page image inside the screen and centers it. At 1920x1200 the image is
	/// 1080 high with 60-pixel bars above and below. At 2400x1080 it becomes 1920 wide with x at
	/// 240.
	/// </summary>
	public void GUIAdForNew(){
		float pixelshown=0.5625f;
		float imgw=1.7777778f;
		int x=0;
		int w=Screen.width;
		int y=0;
		float h=Screen.width*pixelshown;
		if (h>Screen.height){
			w=(int)(Screen.height*imgw);
			x=(int)((Screen.width-w)/2f);
			h=Screen.height;
		}
		else if (h<Screen.height)
			y=(int)((Screen.height-h)/2f);
		GUI.DrawTexture(new Rect(x,y,w,h),NewGameFullPageAd);
		
		// The close button is tested first, and the full-image button sits in an else branch, so a
		// tap on X does not also open the link.
		if (GUI.Button(new Rect(x+Screen.height*0.02f,y+Screen.height*0.02f,Screen.width*0.08f,Screen.width*0.08f),BlackCloseButton,GUIStyle.none)){
			Debug.Log("exit");
			AdForNewActive=false;
			if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
		}
		else if (GUI.Button(new Rect(x,y,w,h),string.Empty,GUIStyle.none)){
			Debug.Log("ad");
			AdForNewActive=false;
			if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
			Application.OpenURL(NewGameLinkAndroid);
		}
		
		
		
		
	}
	
	/// <summary>
	/// Draws the current screen. The promotions take precedence, then the first-person prompt, then
	/// the loading screen, then the per-screen menus, and finally the quit overlay on top.
	/// </summary>
	public void OnGUI(){
		GUI.skin=CustomSkin;

		// Font sizes scale with screen width, for example 0.028 of 1920 is 53 pixels, and are set
		// every frame because the skin is shared.
		GUI.skin.button.fontSize=(int)(Screen.width*0.028f);
		GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
		GUI.skin.box.fontSize=(int)(Screen.width*0.028f);
		GUI.skin.label.fontSize=(int)(Screen.width*0.02f);
		if (Showing==0)
			GUI.Label(new Rect(0,Screen.height*0.77f,Screen.width*0.15f,Screen.height*0.1f),"Ver: "+VerCode);
		GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
		
		GUI.skin.horizontalSlider.fixedHeight=Screen.height*0.05f;
		GUI.skin.horizontalSliderThumb.fixedHeight=Screen.height*0.05f;
		
		GUIStyle labelStyle=GUI.skin.GetStyle("Label");
		labelStyle.alignment=TextAnchor.UpperCenter;
		if (ShowNewGame==1){
			ShowNewGameAd(1);
		}
		else if (AdForNewActive)
			GUIAdForNew();
		else {
		
			// The no-ads button needs a known price, ads still active and the main screen.
			if (ShowIAP && !string.IsNullOrEmpty(NoAdsPrice) && !AdsRemoved && Showing==0){
				if (GUI.Button(new Rect(Screen.width*0.88f,Screen.height*0.1f,Screen.width*0.08f,Screen.width*0.08f),NoAdsIcon,GUIStyle.none))
					GameObject.Find("IAP").SendMessage("BuyNoAds");
				GUI.skin.label.fontSize=(int)(Screen.width*0.022f);
				GUI.Label(new Rect(Screen.width*0.84f,Screen.height*0.1f+Screen.width*0.07f,Screen.width*0.16f,Screen.height*0.1f),NoAdsPrice);
				GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
			}
			if (!AdsRemoved && Showing==0){
				if (GUI.Button(new Rect(Screen.width*0.88f,Screen.height*0.35f,Screen.width*0.08f,Screen.width*0.08f),NewIconRound,GUIStyle.none)){
					AdForNewActive=true;
					if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
				}
				GUI.skin.label.fontSize=(int)(Screen.width*0.022f);
				int fontsize=(int)(Screen.width*0.04f);
				// Rich text in the label colors the text and enlarges the digit.
				string str="<color=#BEE500FF>FE3D <size="+fontsize+">2</size></color>";
				GUI.Label(new Rect(Screen.width*0.84f,Screen.height*0.35f+Screen.width*0.06f,Screen.width*0.16f,Screen.height*0.1f),str);
				GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
			}
			if (ShowNewControls>0){
				GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.15f,Screen.width*0.4f,Screen.height*0.8f),string.Empty);
				if (ShowNewControls==1){
					GUI.Label(new Rect(Screen.width*0.32f,Screen.height*0.2f,Screen.width*0.36f,Screen.height*0.5f),"First Person Camera"+"\r\n\r\n"+
						"As something new in this version (1.45), you can now play using first person view, instead of third person view. Would you like to try it now?");	
					if (GUI.Button(new Rect(Screen.width*0.7f-Screen.height*0.1f,Screen.height*0.15f,Screen.height*0.1f,Screen.height*0.1f),"X")){
						ShowNewControls=2;
					}
					if (GUI.Button(new Rect(Screen.width*0.31f,Screen.height*0.825f,Screen.width*0.19f,Screen.height*0.1f),"Yes")){
						ShowNewControls=2;
						IsCamFirstPerson=1;
						PlayerPrefs.SetInt("IsCamFirstPerson",1);
					}
					if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.825f,Screen.width*0.19f,Screen.height*0.1f),"No")){
					ShowNewControls=2;
					}
				}
				if (ShowNewControls==2){
					GUI.Label(new Rect(Screen.width*0.32f,Screen.height*0.25f,Screen.width*0.36f,Screen.height*0.5f),"If you change your mind, you can always change between first and third person view "+
						"by going to More => Options => Camera Options and selecting the view you would like.");	
					if (GUI.Button(new Rect(Screen.width*0.7f-Screen.height*0.1f,Screen.height*0.15f,Screen.height*0.1f,Screen.height*0.1f),"X")){
						ShowNewControls=0;
						PlayerPrefs.SetInt("LastLoadedVersion",145);
					}
					if (GUI.Button(new Rect(Screen.width*0.4f,Screen.height*0.825f,Screen.width*0.2f,Screen.height*0.1f),"Okay")){
						ShowNewControls=0;
						PlayerPrefs.SetInt("LastLoadedVersion",145);
					}
					
				}
			}
			else{
				// Disables the menu beneath the quit overlay. Arrow buttons re-enable only when
				// the overlay is closed, and the overlay's own buttons run after GUI.enabled is
				// reset.
				if (ShowQuit)
					GUI.enabled=false;
				
				if (ShowLoad){
					GUI.Box(new Rect(-Screen.width*0.1f,-Screen.height*0.1f,Screen.width*1.2f,Screen.height*1.2f),"");	
					GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.4f,Screen.width*0.3f,Screen.height*0.2f),"Loading... Get ready!");
					GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width*0.9f,Screen.height*0.2f),"Tip: "+AllTips[RandomTip]);
					
				}
				else{
		
					if (Showing==45){
						GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.22f,Screen.width*0.46f,Screen.height*0.42f),"");
						GUI.Label(new Rect(Screen.width*0.07f,Screen.height*0.25f,Screen.width*0.4f,Screen.height*0.1f),"Camera view");
						// Disabling the button for the current choice turns each pair into a
						// two-state toggle; the same pattern is used for sound, ramps, quality and
						// controls.
						if (IsCamFirstPerson==1)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.07f,Screen.height*0.35f,Screen.width*0.21f,Screen.height*0.1f),"First Person")){
							IsCamFirstPerson=1;
							PlayerPrefs.SetInt("IsCamFirstPerson",1);
						}
						GUI.enabled=true;
						if (IsCamFirstPerson==0)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.28f,Screen.height*0.35f,Screen.width*0.21f,Screen.height*0.1f),"Third Person")){
							IsCamFirstPerson=0;
							PlayerPrefs.SetInt("IsCamFirstPerson",0);
						}	
						GUI.enabled=true;
						if (IsCamFirstPerson==1)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.07f,Screen.height*0.5f,Screen.width*0.42f,Screen.height*0.1f),"Third Person Camera Options")){
							if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
							GetComponent<AudioSource>().Play();
							StartCamOptions();
							Showing=5;	
							CircleTrans.gameObject.SetActive(true);
						}
						GUI.enabled=true;
						if (GUI.Button( new Rect(Screen.width*0.7f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							Showing=4;
						}
						
					}
					if (Showing==5){
						GUI.Box(new Rect(Screen.width*0.07f,Screen.height*0.1f,Screen.width*0.36f,Screen.height*0.2f),"");
						GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.12f,Screen.width*0.3f,Screen.height*0.1f),"Camera Offset");
						CamTargetX=GUI.HorizontalSlider(new Rect(Screen.width*0.1f,Screen.height*0.23f,Screen.width*0.3f,Screen.height*0.1f),CamTargetX,-1,1);
						// Values within 0.1 of zero snap to 0, making the centered camera easy to
						// select.
						if (CamTargetX<0.1f && CamTargetX>-0.1f)
							CamTargetX=0;
						GUI.Box(new Rect(Screen.width*0.07f,Screen.height*0.32f,Screen.width*0.36f,Screen.height*0.2f),"");
						GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.34f,Screen.width*0.3f,Screen.height*0.1f),"Camera Distance");
						CamDistance=GUI.HorizontalSlider(new Rect(Screen.width*0.1f,Screen.height*0.45f,Screen.width*0.3f,Screen.height*0.1f),CamDistance,1.5f,5);
						GUI.Box(new Rect(Screen.width*0.07f,Screen.height*0.54f,Screen.width*0.36f,Screen.height*0.2f),"");
						GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.56f,Screen.width*0.3f,Screen.height*0.1f),"Camera Height");
						CamHeight=GUI.HorizontalSlider(new Rect(Screen.width*0.1f,Screen.height*0.67f,Screen.width*0.3f,Screen.height*0.1f),CamHeight,0,1.8f);
						GUI.Box(new Rect(Screen.width*0.07f,Screen.height*0.76f,Screen.width*0.36f,Screen.height*0.2f),"");
						GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.78f,Screen.width*0.3f,Screen.height*0.1f),"Camera Damping");
						CamDamping=GUI.HorizontalSlider(new Rect(Screen.width*0.1f,Screen.height*0.89f,Screen.width*0.3f,Screen.height*0.1f),CamDamping,3,15);
						
						// The follow target sits 0.588 units above the model, moved sideways by
						// the offset, so the slider change shows at once.
						Vector3 tmppos=Model.position;
						tmppos.y+=0.588f;
						tmppos+=Model.right*CamTargetX;	
						followobj.position=tmppos;
						
						transform.GetComponent<SmoothFollow>().distance=CamDistance;
						transform.GetComponent<SmoothFollow>().height=CamHeight;
						transform.GetComponent<SmoothFollow>().heightDamping=CamDamping;
						transform.GetComponent<SmoothFollow>().rotationDamping=CamDamping;
						
						GUI.Label(new Rect(Screen.width*0.55f,Screen.height*0.25f,Screen.width*0.3f,Screen.height*0.2f),"Drag your finger here to see the damping effect.");
						
						// Resetting writes the defaults to PlayerPrefs and restarts the preview
						// from them.
						if (GUI.Button( new Rect(Screen.width*0.5f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),"Reset To Default")){
							GetComponent<AudioSource>().Play();
							SetCamDefault();
							StartCamOptions();
						}
						if (GUI.Button( new Rect(Screen.width*0.7f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),"Accept")){
							if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
							GetComponent<AudioSource>().Play();
							StopCamOptions(true);
							Showing=45;
							
						}
					}
					else if (Showing==4){
						if (GUI.Button( new Rect(Screen.width*0.07f,Screen.height*0.19f,Screen.width*0.36f,Screen.height*0.1f),"GUI Options")){
							GetComponent<AudioSource>().Play();
							Showing=105;
							GUIGrounded=true;
							if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
						}
						if (GUI.Button( new Rect(Screen.width*0.07f,Screen.height*0.31f,Screen.width*0.36f,Screen.height*0.1f),"Camera Options")){
							GetComponent<AudioSource>().Play();
							Showing=45;
						}
						GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.43f,Screen.width*0.4f,Screen.height*0.22f),"");
						GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.44f,Screen.width*0.4f,Screen.height*0.1f),"Sounds");
						// The button for the current sound state is disabled, and each press
						// persists the new state.
						if (Mute==0)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.07f,Screen.height*0.52f,Screen.width*0.18f,Screen.height*0.1f),"Enabled")){
							GetComponent<AudioSource>().Play();
							Mute=0;
							GetComponent<AudioSource>().volume=0.9f;
							PlayerPrefs.SetInt("Mute",0);
						}
						GUI.enabled=true;
						if (Mute==1)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.25f,Screen.height*0.52f,Screen.width*0.18f,Screen.height*0.1f),"Disabled")){
							GetComponent<AudioSource>().Play();
							Mute=1;
							GetComponent<AudioSource>().volume=0;
							PlayerPrefs.SetInt("Mute",1);
						}	
						GUI.enabled=true;
						GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.66f,Screen.width*0.4f,Screen.height*0.27f),"");
						GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.67f,Screen.width*0.4f,Screen.height*0.1f),"To fly out over ramps");
						if (ToFlyOut==0)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.07f,Screen.height*0.75f,Screen.width*0.18f,Screen.height*0.1f),"Dont Crouch")){
							GetComponent<AudioSource>().Play();
							ToFlyOut=0;
							PlayerPrefs.SetInt("ToFlyOut",0);
						}
						GUI.enabled=true;
						if (ToFlyOut==1)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.25f,Screen.height*0.75f,Screen.width*0.18f,Screen.height*0.1f),"Press Down")){
							GetComponent<AudioSource>().Play();
							ToFlyOut=1;
							PlayerPrefs.SetInt("ToFlyOut",1);
						}	
						GUI.enabled=true;
						GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.85f,Screen.width*0.4f,Screen.height*0.1f),"when reaching the top");

						if (GUI.Button( new Rect(Screen.width*0.7f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),"Accept")){
							GetComponent<AudioSource>().Play();
							Showing=6;
						}
					}
					else {
					// Main screen: progress bar, map picker, play, the More menu and the game mode
					// selector.
					if (Showing==0){
						
						// While the mode explanation is open, nothing else on the screen is drawn,
						// the quit overlay included.
						if (ShowGameModeExpl){
							GUI.Box(new Rect(Screen.width*0.25f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.6f),string.Empty);
							GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.21f,Screen.width*0.5f,Screen.height*0.1f),GameModeTitles[CurrentGameMode]);
							GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.35f,Screen.width*0.5f,Screen.height*0.4f),GameModeText[CurrentGameMode]);
							if (GUI.Button( new Rect(Screen.width*0.4f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.1f),"Okay"))
								ShowGameModeExpl=false;
							return;
						}
						
						
						
						
						// Bar pixels per point across the current level. At 1000 wide and a range
						// of 36000 to 66000, 40000 points fill 4000*400/30000, about 53 pixels.
						float ratio=Screen.width*0.4f/(EndAcum-StartAcum);
						float yellowbarwidth= ratio*(AccumulatedPoints-StartAcum);
						// At the last level the range no longer grows, so the bar is drawn full.
						if (SkillPointsEarned==30)
							yellowbarwidth=Screen.width*0.4f;
						
						GUI.DrawTexture(new Rect(Screen.width*0.525f-Screen.height*0.01f,Screen.height*0.87f,Screen.width*0.4f+Screen.height*0.02f,Screen.height*0.1f),BlackText);
						GUI.DrawTexture(new Rect(Screen.width*0.525f,Screen.height*0.88f,Screen.width*0.4f,Screen.height*0.08f),greytext);
						GUI.DrawTexture(new Rect(Screen.width*0.525f,Screen.height*0.88f,yellowbarwidth,Screen.height*0.08f),yellowtext);
						string str=SkillPointsEarned+"/30";
						if (FreeSkillPoints>0)
							str+="("+"+"+FreeSkillPoints+")";
						GUI.Label(new Rect(Screen.width*0.625f,Screen.height*0.78f,Screen.width*0.2f,Screen.height*0.2f),str);
						GUI.Label(new Rect(Screen.width*0.475f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),StartAcum.ToString("n0"));
						GUI.Label(new Rect(Screen.width*0.775f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),EndAcum.ToString("n0"));
						GUI.Label(new Rect(Screen.width*0.525f,Screen.height*0.88f,Screen.width*0.4f,Screen.height*0.1f),AccumulatedPoints.ToString("n0"));
						
						
						GUI.Box(new Rect(Screen.width*0.115f,Screen.height*0.205f,Screen.width*0.37f,Screen.width*0.25f),"");
						GUI.DrawTexture(new Rect(Screen.width*0.125f,Screen.height*0.22f,Screen.width*0.35f,Screen.width*0.23333f),MapTextures[ShownMap]);
						if (ShownMap==0)
							GUI.enabled=false;
						if (GUI.Button(new Rect(Screen.width*0.11f-Screen.height*0.115f,Screen.height*0.38f,Screen.height*0.115f,Screen.height*0.115f),"<")){
							GetComponent<AudioSource>().Play();
							if (ShownMap>0){
								ShownMap-=1;
								LoadHighScoreText();
							}
						}
						// Re-enabling depends on ShowQuit so the menu stays disabled under the
						// quit overlay.
						if (!ShowQuit)
							GUI.enabled=true;
						if (ShownMap>=MapTextures.Length-1)
							GUI.enabled=false;
						if (GUI.Button(new Rect(Screen.width*0.49f,Screen.height*0.38f,Screen.height*0.115f,Screen.height*0.115f),">")){
							GetComponent<AudioSource>().Play();
							if (ShownMap<MapTextures.Length-1){
								ShownMap+=1;
								LoadHighScoreText();
							}	
						}
						if (!ShowQuit)
							GUI.enabled=true;
						// Stores the map and mode for the next launch, picks a tip and loads the
						// map's scene.
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.89f,Screen.width*0.3f,Screen.height*0.09f),"Play Map")){
							PlayerPrefs.SetInt("LastPlayedMap",ShownMap);
							PlayerPrefs.SetInt("LastPlayedMode",CurrentGameMode);
							GetComponent<AudioSource>().Play();
							RandomTip=Random.Range(0,AllTips.Length);
							LoadMap(ShownMap+1);
						}
						if (!ShowQuit)
							GUI.enabled=true;
						
						GUI.Label(new Rect(Screen.width*0.125f,Screen.height*0.562f,Screen.width*0.35f,Screen.height*0.1f),HighScoreText);
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.67f,Screen.width*0.3f,Screen.height*0.09f),"More..")){
							GetComponent<AudioSource>().Play();
							Showing=6;
						}
						// The mode arrows stop at the first and last titles, so CurrentGameMode
						// always indexes GameModeTitles.
						if (CurrentGameMode<=0)
							GUI.enabled=false;						
						if (GUI.Button(new Rect(Screen.width*0.12f,Screen.height*0.78f,Screen.width*0.05f,Screen.height*0.09f),"<")){
							CurrentGameMode-=1;
							LoadHighScoreText();
						}
						GUI.enabled=true;
						GUI.Label(new Rect(Screen.width*0.16f,Screen.height*0.79f,Screen.width*0.27f,Screen.height*0.15f),GameModeTitles[CurrentGameMode]);
						if (CurrentGameMode>=GameModeTitles.Length-1)
							GUI.enabled=false;						
						if (GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.78f,Screen.width*0.05f,Screen.height*0.09f),">")){
							CurrentGameMode+=1;
							LoadHighScoreText();
						}
						GUI.enabled=true;
					}
					if (Showing==1){
						GUI.Box(new Rect(Screen.width*0.02f,Screen.height*0.16f,Screen.width*0.57f,Screen.height*0.79f),"");
						
						
						// Running top edge of each row; slot rows advance 0.11 screen heights, and
						// the design row after slot 1 adds 0.12 more.
						float n=Screen.height*0.28f;
						
						GUI.Label(new Rect(Screen.width*0.02f,Screen.height*0.18f,Screen.width*0.2f,Screen.height*0.1f),"Skin Color");
						float ww=Screen.width*0.22f;
						// Skin buttons tint both skin materials at once; the color is saved with
						// the rest on Accept.
						for (int i=0;i<SkinColors.Length;i++){
							if (GUI.Button(new Rect(ww,Screen.height*0.17f,Screen.width*0.05f,Screen.width*0.05f),SkinTexts[i])){
								GetComponent<AudioSource>().Play();
								SkinMats[0].color=SkinColors[i];
								SkinMats[1].color=SkinColors[i];
							}
							ww+=Screen.width*0.051f;
						}
						
						for (int i=0;i<AllCustomizations.Length;i++){
							ShowCustomRow(n,i);	
							n+=Screen.height*0.11f;
							// The shirt design row is inserted after slot 1 and shows its change
							// at once through DesignMat.
							if (i==1){
								GUI.Label(new Rect(Screen.width*0.195f,n,Screen.width*0.19f,Screen.height*0.1f),"Shirt Design");
								if (CurDesign==0)
									GUI.enabled=false;
								if (GUI.Button(new Rect(Screen.width*0.095f,n,Screen.width*0.1f,Screen.height*0.1f),"<")){
									GetComponent<AudioSource>().Play();
									CurDesign-=1;
									DesignMat.mainTexture=DesignTextures[CurDesign];
								}	
								GUI.enabled=true;
								if (CurDesign>=DesignTextures.Length-1)
									GUI.enabled=false;
								if (GUI.Button(new Rect(Screen.width*0.345f+Screen.height*0.1f,n,Screen.width*0.1f,Screen.height*0.1f),">")){
									GetComponent<AudioSource>().Play();
									CurDesign+=1;
									DesignMat.mainTexture=DesignTextures[CurDesign];
								}	
								GUI.enabled=true;
								n+=Screen.height*0.12f;	
							}
						}
						// Cancel throws away edits by reloading and reapplying the saved
						// customization.
						if (GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.85f,Screen.width*0.15f,Screen.height*0.1f),"Cancel")){
							GetComponent<AudioSource>().Play();
							LoadCustomization();
							EnableDisable();
							Showing=6;
						}
						if (GUI.Button(new Rect(Screen.width*0.75f,Screen.height*0.85f,Screen.width*0.15f,Screen.height*0.1f),"Accept")){
							GetComponent<AudioSource>().Play();
							if (DenyCostum){
								LoadCustomization();
								EnableDisable();
							}
							else{
								SaveCustomization();
								Showing=6;
							}
						}
						DenyCostum=false;
					}
					// Board colors screen: each icon opens the color picker for one board part,
					// with codes 21 to 24, or the design screen, with code 25.
					if (Showing==2){	
						if (GUI.Button( new Rect(Screen.width*0.025f,Screen.height*0.25f,Screen.width*0.1875f,Screen.width*0.125f),BikePartIcons[0])){
							GetComponent<AudioSource>().Play();
							Showing=21;
						}
						if (GUI.Button( new Rect(Screen.width*0.025f,Screen.height*0.25f+Screen.width*0.125f,Screen.width*0.1875f,Screen.width*0.125f),BikePartIcons[1])){
							GetComponent<AudioSource>().Play();
							Showing=22;
						}
						if (GUI.Button( new Rect(Screen.width*0.025f,Screen.height*0.25f+Screen.width*0.25f,Screen.width*0.1875f,Screen.width*0.125f),BikePartIcons[2])){
							GetComponent<AudioSource>().Play();
							Showing=23;
						}
						if (GUI.Button( new Rect(Screen.width*0.2125f,Screen.height*0.25f,Screen.width*0.1875f,Screen.width*0.125f),BikePartIcons[3])){
							GetComponent<AudioSource>().Play();
							Showing=24;
						}
						if (GUI.Button( new Rect(Screen.width*0.2125f,Screen.height*0.25f+Screen.width*0.125f,Screen.width*0.1875f,Screen.width*0.125f),BikePartIcons[4])){
							GetComponent<AudioSource>().Play();
							Showing=25;
						}						
						if (GUI.Button( new Rect(Screen.width*0.7f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							Showing=9;
						}
					}
					// Shared color picker for board parts, 21 to 24, and skater materials, 30 to
					// 36; the screen code decides which material gets the color.
					if ((Showing>=21 && Showing<=24) || (Showing>=30 && Showing<=36)){
						GUI.Box(new Rect(Screen.width*0.04f,Screen.height*0.19f,Screen.height*0.69f,Screen.height*0.76f),"");
						GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.19f,Screen.width*0.4f,Screen.height*0.1f),"Pick A Color");
						
						
						Vector2 posc=Vector2.zero;
						// RepeatButton returns true on every frame it is held, so dragging over
						// the panel updates the color continuously.
						if (GUI.RepeatButton(ColorPanelRect,string.Empty)){
							posc=Event.current.mousePosition;
						
							float xx=posc.x-ColorPanelRect.x;
							float yy=posc.y-ColorPanelRect.y;
							
							// Maps the touch to a texture pixel with y flipped, because GetPixel
							// counts rows from the bottom. Example: a 200x200 panel at (50,50)
							// with a 256x256 texture and a touch at (150,70) gives pixel
							// (128,230).
							int x=(int)(xx*(colorPicker.width/ColorPanelRect.width) );
							int y= (int) ((ColorPanelRect.height-yy)*(colorPicker.height/ColorPanelRect.height) );
						
							Color col=colorPicker.GetPixel(x,y);
						
							if (Showing==21)
								BoardMat.color=col;
							if (Showing==22)
								WheelMat.color=col;
							if (Showing==23)
								TruckMat.color=col;
							if (Showing==24)
								GripMat.color=col;
							if (Showing==30)
								CustomMats[0].color=col;
							if (Showing==31)
								CustomMats[1].color=col;
							if (Showing==32)
								CustomMats[2].color=col;
							if (Showing==33)
								CustomMats[3].color=col;
							if (Showing==34)
								CustomMats[4].color=col;
							if (Showing==35)
								CustomMats[5].color=col;
							if (Showing==36){
								AccMaterial[0].color=col;
								AccMaterial[1].color=col;
								AccMaterial[2].color=col;
							}
						}
						// The picker is drawn after the invisible button, so it is not hidden by
						// the button. The selector marker appears only while a touch is held.
						GUI.DrawTexture(ColorPanelRect,colorPicker);
						if (posc!=Vector2.zero)
							GUI.DrawTexture(new Rect(posc.x-Screen.width*0.02f,posc.y-Screen.width*0.02f,Screen.width*0.04f,Screen.width*0.04f),colorSelecter);

						
						
						// Board pickers save the four board colors directly and return to screen
						// 2. Skater pickers return to screen 1, where Accept saves.
						if (GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"Accept")){
							GetComponent<AudioSource>().Play();
							if (Showing<30){
								Showing=2;
								string str=BoardMat.color.ToString();
								PlayerPrefs.SetString("BoardCol",str);
								str=TruckMat.color.ToString();
								PlayerPrefs.SetString("TruckCol",str);
								str=GripMat.color.ToString();
								PlayerPrefs.SetString("GripCol",str);
								str=WheelMat.color.ToString();
								PlayerPrefs.SetString("WheelCol",str);
							}
							else{
								Showing=1;
							}
							
						}	
					}
					// Board design screen: the arrows keep CurBoardDesign within
					// BoardDesignTextures and preview it on BoardDesignMat.
					if (Showing==25){
						GUI.Box(new Rect(Screen.width*0.025f,Screen.height*0.2f,Screen.width*0.53f,Screen.height*0.2f),"");
						GUI.Label(new Rect(Screen.width*0.15f,Screen.height*0.26f,Screen.width*0.225f+Screen.height*0.1f,Screen.height*0.1f),"Board Design");
						
						if (CurBoardDesign==0)
							GUI.enabled=false;
						if (GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.25f,Screen.width*0.1f,Screen.height*0.1f),"<")){
							GetComponent<AudioSource>().Play();
							CurBoardDesign-=1;
							BoardDesignMat.mainTexture=BoardDesignTextures[CurBoardDesign];
						}
						GUI.enabled=true;
						if (CurBoardDesign>=BoardDesignTextures.Length-1)
							GUI.enabled=false;
						if (GUI.Button(new Rect(Screen.width*0.375f+Screen.height*0.1f,Screen.height*0.25f,Screen.width*0.1f,Screen.height*0.1f),">")){
							GetComponent<AudioSource>().Play();
							CurBoardDesign+=1;
							BoardDesignMat.mainTexture=BoardDesignTextures[CurBoardDesign];
						}
						GUI.enabled=true;
						
						if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"Accept")){
							GetComponent<AudioSource>().Play();
							PlayerPrefs.SetInt("BoardDesign",CurBoardDesign);
							Showing=2;
						}
						// Cancel reloads the saved customization, which restores the stored board
						// design texture.
						if (GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"Cancel")){
							GetComponent<AudioSource>().Play();
							Showing=2;
							LoadCustomization();
						}
					}
					if (Showing==9){
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.35f,Screen.width*0.3f,Screen.height*0.1f),"Board Shape")){
							GetComponent<AudioSource>().Play();
							Showing=10;				
						}
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.5f,Screen.width*0.3f,Screen.height*0.1f),"Board Colors")){
							GetComponent<AudioSource>().Play();
							Showing=2;				
						}
						if (GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							Showing=6;
						}
					}
					// Board shape screen: only the shown shape is active, and the arrows swap it
					// within PartsBody's bounds.
					if (Showing==10){
						GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.3f,Screen.width*0.425f,Screen.height*0.38f),"");
						
						if (ActivePartsBody<=0)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.075f,Screen.height*0.37f,Screen.width*0.1f,Screen.height*0.1f),"<")){
							GetComponent<AudioSource>().Play();
							PartsBody[ActivePartsBody].SetActive(false);
							ActivePartsBody-=1;
							PartsBody[ActivePartsBody].SetActive(true);
						}
						GUI.enabled=true;
						GUI.Label(new Rect(Screen.width*0.175f,Screen.height*0.37f,Screen.width*0.175f,Screen.height*0.1f),"Board Shape");
						if (ActivePartsBody>=PartsBody.Length-1)
							GUI.enabled=false;
						if (GUI.Button( new Rect(Screen.width*0.35f,Screen.height*0.37f,Screen.width*0.1f,Screen.height*0.1f),">")){
							GetComponent<AudioSource>().Play();
							PartsBody[ActivePartsBody].SetActive(false);
							ActivePartsBody+=1;
							PartsBody[ActivePartsBody].SetActive(true);
						}
						GUI.enabled=true;
						
						if (GUI.Button( new Rect(Screen.width*0.55f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							// The shape is stored only when leaving the screen, by this button or
							// by Escape.
							PlayerPrefs.SetInt("PartsBody",ActivePartsBody);
							Showing=9;
						}
						
					}
					// The More menu, which holds the customization, skills, challenges, options
					// and other sub-screens.
					if (Showing==6){
						if (ShowTrickList){
							if (!ShowGrindList)
								GUI.DrawTexture(new Rect(Screen.width*0.05f,Screen.height*0.06f,Screen.width*0.9f,Screen.width*0.45f),TrickListText);
							else
								GUI.DrawTexture(new Rect(Screen.width*0.05f,Screen.height*0.06f,Screen.width*0.9f,Screen.width*0.45f),GrindListText);
							string str="Grind List";
							if (ShowGrindList)
								str="Trick List";
							if (GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.89f,Screen.width*0.2f,Screen.height*0.1f),str))
								ShowGrindList=!ShowGrindList;
							if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.89f,Screen.width*0.2f,Screen.height*0.1f),"Back")){
								if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
								ShowGrindList=false;
								ShowTrickList=false;
							}
							// The trick list covers the whole screen, so drawing stops here, quit
							// overlay included.
							return;
						}
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.17f,Screen.width*0.3f,Screen.height*0.1f),"Customize Skater")){
							GetComponent<AudioSource>().Play();
							Showing=1;
						}
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.29f,Screen.width*0.3f,Screen.height*0.1f),"Customize Board")){
							GetComponent<AudioSource>().Play();
							Showing=9;
						}
						string getmorefree="Skater Skills";
						if (FreeSkillPoints>0)
							getmorefree+=" ("+FreeSkillPoints+")";
						if (GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.17f,Screen.width*0.3f,Screen.height*0.1f),getmorefree)){
							GetComponent<AudioSource>().Play();
							Showing=7;
						}
						if (GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.29f,Screen.width*0.3f,Screen.height*0.1f),"Challenges")){
							GetComponent<AudioSource>().Play();
							Showing=8;
							return;
						}
						if (GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.44f,Screen.width*0.3f,Screen.height*0.15f),"How To Play"+"\r\n"+"(Youtube Video)"))
							Application.OpenURL("https://www.youtube.com/watch?v=FjgcvbutqJY");
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.59f,Screen.width*0.3f,Screen.height*0.1f),"Custom Maps")){
							GetComponent<AudioSource>().Play();
							ChangeToCustom();	
						}
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.74f,Screen.width*0.3f,Screen.height*0.1f),"Options")){
							GetComponent<AudioSource>().Play();
							Showing=4;
							// The ramp setting is read from PlayerPrefs each time the options
							// screen is opened.
							ToFlyOut=PlayerPrefs.GetInt("ToFlyOut");
							return;
						}
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.44f,Screen.width*0.3f,Screen.height*0.1f),"Trick List")){
							if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
							ShowTrickList=true;
						}
						if (GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Graphics Options")){
							GetComponent<AudioSource>().Play();
							Showing=66;
						}
						if (GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							Showing=0;
						}
					}
					// Graphics screen: each button stores its choice and applies the matching
					// quality level at once.
					if (Showing==66){
						GUI.Box(new Rect(Screen.width*0.08f,Screen.height*0.26f,Screen.width*0.44f,Screen.height*0.3f),"");
						GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.3f,Screen.width*0.4f,Screen.height*0.1f),"Graphics Quality");
						if (GraphicsQuality==0)
							GUI.enabled=false;
						if (GUI.Button(new Rect(Screen.width*0.1f,Screen.height*0.38f,Screen.width*0.19f,Screen.height*0.1f),"Normal")){
							GetComponent<AudioSource>().Play();
							GraphicsQuality=0;
							PlayerPrefs.SetInt("GraphicsQuality",GraphicsQuality);
							if (GraphicsQuality==0){
								QualitySettings.SetQualityLevel(2,true);
							}
							else if (GraphicsQuality==1){
								QualitySettings.SetQualityLevel(4,true);
							}
						}
						GUI.enabled=true;
						if (GraphicsQuality==1)
							GUI.enabled=false;
						if (GUI.Button(new Rect(Screen.width*0.31f,Screen.height*0.38f,Screen.width*0.19f,Screen.height*0.1f),"High")){
							GetComponent<AudioSource>().Play();
							GraphicsQuality=1;
							PlayerPrefs.SetInt("GraphicsQuality",GraphicsQuality);
							if (GraphicsQuality==0){
								QualitySettings.SetQualityLevel(2,true);
							}
							else if (GraphicsQuality==1){
								QualitySettings.SetQualityLevel(4,true);
							}
						}
						GUI.enabled=true;
						if (GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							Showing=6;
						}		
					}
					
					// Layout editor preview. It draws textured elements 0 to 9 from the chosen
					// mask and text samples 10 to 15 at their stored places and color.
					if (Showing==105){
						bool[] shown=ShownWhileGrounded;	
						if (!GUIGrounded)
							shown=ShownWhileInAir;
						
						for (int i=0;i<10;i++){
							if (shown[i])
								GUI.DrawTexture(new Rect(Screen.width*PlayGUIPositions[i].x,Screen.height*PlayGUIPositions[i].y,Screen.width*PlayGUISizes[i].x,Screen.width*PlayGUISizes[i].y),PlayGUITextures[i]);
						}
						// Font size, color and alignment are saved here and restored after the
						// samples, because the skin and GUI.color are shared.
						int tmpfont=GUI.skin.label.fontSize;
						GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
						Color tmpguicol=GUI.color;
						GUI.color=GUIColors[ActiveGUIColor];
						GUI.Label(new Rect(Screen.width*PlayGUIPositions[10].x,Screen.height*PlayGUIPositions[10].y,Screen.width*PlayGUISizes[10].x,Screen.width*PlayGUISizes[10].y),
						"Time/Next Trick:"+"\r\n"+"180 Nosegrab"+"\r\n"+"Boardslide"+"\r\n"+"360 Japan Air to Method");
						GUI.Label(new Rect(Screen.width*PlayGUIPositions[11].x,Screen.height*PlayGUIPositions[11].y,Screen.width*PlayGUISizes[11].x,Screen.height*PlayGUISizes[11].y),"Points Earned");
						GUI.color=Color.green;
						TextAnchor tmpanchor=GUI.skin.label.alignment;
						GUI.skin.label.alignment=TextAnchor.UpperLeft;
						GUI.Label(new Rect(Screen.width*PlayGUIPositions[12].x,Screen.height*PlayGUIPositions[12].y,Screen.width*PlayGUISizes[12].x,Screen.height*PlayGUISizes[12].y),"Trick Points");
						GUI.color=GUIColors[ActiveGUIColor];
						GUI.Label(new Rect(Screen.width*PlayGUIPositions[13].x,Screen.height*PlayGUIPositions[13].y,Screen.width*PlayGUISizes[13].x,Screen.height*PlayGUISizes[13].y),"Trick Name");
						GUI.skin.label.fontSize=(int)(Screen.width*0.025f);
						GUI.Label(new Rect(Screen.width*PlayGUIPositions[14].x,Screen.height*PlayGUIPositions[14].y,Screen.width*PlayGUISizes[14].x,Screen.height*PlayGUISizes[14].y),"Trick Line");
						GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
						GUI.skin.label.alignment=TextAnchor.UpperCenter;
						GUI.Label(new Rect(Screen.width*PlayGUIPositions[15].x,Screen.height*PlayGUIPositions[15].y,Screen.width*PlayGUISizes[15].x,Screen.height*PlayGUISizes[15].y),"Bonuses");
						GUI.skin.label.alignment=tmpanchor;
							GUI.color=tmpguicol;
						GUI.skin.label.fontSize=tmpfont;
					
						if (ShowGUIOptions){
							GUI.Box(new Rect(Screen.width*0.2f,Screen.height*0.13f,Screen.width*0.6f,Screen.height*0.79f),string.Empty);
							GUI.Box(new Rect(Screen.width*0.2f,Screen.height*0.13f,Screen.width*0.6f,Screen.height*0.79f),string.Empty);
						}
						string str="Move GUI Objects";
						if (!ShowGUIOptions)
							str="GUI Options";
						if (GUI.Button( new Rect(Screen.width*0.35f,Screen.height*0.15f,Screen.width*0.3f,Screen.height*0.1f),str)){
							GetComponent<AudioSource>().Play();
							ShowGUIOptions=!ShowGUIOptions;
							// Entering drag mode starts the three-second hint.
							if (!ShowGUIOptions)
								ShowMoveLabelTime=Time.time+3;
						}
						if (ShowGUIOptions){
							
							GUI.Label(new Rect(Screen.width*0.21f,Screen.height*0.37f,Screen.width*0.25f,Screen.height*0.1f),"Edit GUI While");
							if (GUIGrounded)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.47f,Screen.height*0.35f,Screen.width*0.15f,Screen.height*0.1f),"On Ground")){
								GetComponent<AudioSource>().Play();
								GUIGrounded=true;
							}
							GUI.enabled=true;
							if (!GUIGrounded)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.62f,Screen.height*0.35f,Screen.width*0.15f,Screen.height*0.1f),"In Air")){
								GetComponent<AudioSource>().Play();
								GUIGrounded=false;
							}
							GUI.enabled=true;
							
							GUI.Label(new Rect(Screen.width*0.21f,Screen.height*0.52f,Screen.width*0.25f,Screen.height*0.1f),"Control Turn With");
							// Switching steering mode changes which elements exist and where the
							// defaults put them, so the layout is reset and saved at once.
							if (ControlWith==0)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.47f,Screen.height*0.5f,Screen.width*0.15f,Screen.height*0.1f),"Tilt")){
								GetComponent<AudioSource>().Play();

								ShownWhileGrounded[6]=false;
								ShownWhileGrounded[7]=false;
								ShownWhileInAir[6]=false;
								ShownWhileInAir[7]=false;
								ControlWith=0;
								PlayerPrefs.SetInt("ControlWith",0);
								LoadDefaultGUI();
								SaveGUI();
							}
							GUI.enabled=true;
							if (ControlWith==1)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.62f,Screen.height*0.5f,Screen.width*0.15f,Screen.height*0.1f),"Buttons")){
								GetComponent<AudioSource>().Play();
								ShownWhileGrounded[6]=true;
								ShownWhileGrounded[7]=true;
								ShownWhileInAir[6]=true;
								ShownWhileInAir[7]=true;
								ControlWith=1;
								PlayerPrefs.SetInt("ControlWith",1);
								LoadDefaultGUI();
								SaveGUI();
							}
							GUI.enabled=true;
							
							GUI.Label(new Rect(Screen.width*0.21f,Screen.height*0.67f,Screen.width*0.25f,Screen.height*0.1f),"GUI Text Color");
							if (ActiveGUIColor==0)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.47f,Screen.height*0.65f,Screen.width*0.15f,Screen.height*0.1f),"<")){
								GetComponent<AudioSource>().Play();
								ActiveGUIColor-=1;
							}
							GUI.enabled=true;
							if (ActiveGUIColor>=GUIColors.Length-1)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.62f,Screen.height*0.65f,Screen.width*0.15f,Screen.height*0.1f),">")){
								GetComponent<AudioSource>().Play();
								ActiveGUIColor+=1;
							}
							GUI.enabled=true;
							// Restores defaults in memory only; nothing is written until Save And
							// Exit or Escape.
							if (GUI.Button( new Rect(Screen.width*0.21f,Screen.height*0.8f,Screen.width*0.28f,Screen.height*0.1f),"Reset To Default")){
								GetComponent<AudioSource>().Play();
								LoadDefaultGUI();
							}
							if (GUI.Button( new Rect(Screen.width*0.51f,Screen.height*0.8f,Screen.width*0.28f,Screen.height*0.1f),"Save And Exit")){
								GetComponent<AudioSource>().Play();
								SaveGUI();
								Showing=4;
							if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
								return;
							}
						}
						else if (Time.time<ShowMoveLabelTime){
							
							// Alpha over the hint's 3 seconds: fades in while more than 2 remain,
							// holds at 1, then fades to 0.5 in the last half second. Example: 2.5
							// seconds left gives 0.5.
							float alpha=0;

							float timeLeft=ShowMoveLabelTime-Time.time;
							
							if (timeLeft<0.5f){
								alpha=0.5f+timeLeft;
							}
							
							if (timeLeft>=0.5f && timeLeft<=2)
								alpha=1;
							
							if (timeLeft>2)
								alpha=3-timeLeft;

							Color tmpclr=GUI.color;
							tmpclr.a=alpha;
							GUI.color=tmpclr;
							GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.35f,Screen.width*0.4f,Screen.height*0.2f),"Drag GUI elements to move them");
							Color tmpclr2=GUI.color;
							tmpclr2.a=1f;
							GUI.color=tmpclr2;
							
						}
						
						
					}
					
					// Skills screen: points move between the free pool and six skills, each capped
					// at 5. Accept stores the levels.
					if (Showing==7){
						GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.2f,Screen.width*0.34f+Screen.height*0.2f,Screen.height*0.77f),"");
						GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.21f,Screen.width*0.34f+Screen.height*0.2f,Screen.height*0.6f),"Free Skill Points: "+FreeSkillPoints);
						float n=Screen.height*0.32f;
						for (int i=0;i<Skills.Length;i++){
							if (Skills[i]<1)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.06f,n-Screen.height*0.02f,Screen.height*0.1f,Screen.height*0.1f),"-")){
								GetComponent<AudioSource>().Play();
								Skills[i]-=1;
								FreeSkillPoints+=1;
							}
							GUI.enabled=true;
							// Plus is disabled at the cap or with no free points, so the free pool
							// never goes negative.
							if (Skills[i]>=5 || FreeSkillPoints<=0)
								GUI.enabled=false;
							if (GUI.Button( new Rect(Screen.width*0.38f+Screen.height*0.1f,n-Screen.height*0.02f,Screen.height*0.1f,Screen.height*0.1f),"+")){
								GetComponent<AudioSource>().Play();
								Skills[i]+=1;
								FreeSkillPoints-=1;
							}
							GUI.enabled=true;
							
							GUI.Label(new Rect(Screen.width*0.07f+Screen.height*0.1f,n-Screen.height*0.03f,Screen.width*0.3f,Screen.height*0.1f),SkillNames[i]+" "+Skills[i]+"/5");
							GUI.DrawTexture(new Rect(Screen.width*0.07f+Screen.height*0.1f,n+Screen.height*0.04f,Screen.width*0.3f,Screen.height*0.03f),greytext);
							float ww=Screen.width*0.28f;
							// Fill width is a fifth of 0.28 screen width per level plus a 0.02
							// stub. At 1000 wide, level 3 gives 168+20 = 188 pixels.
							ww=ww/5*Skills[i]+Screen.width*0.02f;
							GUI.DrawTexture(new Rect(Screen.width*0.07f+Screen.height*0.1f,n+Screen.height*0.04f,ww,Screen.height*0.03f),yellowtext);
							n+=Screen.height*0.11f;
						}

						if (GUI.Button( new Rect(Screen.width*0.6f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Accept")){
							GetComponent<AudioSource>().Play();
							SaveStats();
							Showing=6;
						}
					}
					// Challenges screen: the next target per challenge and a bar showing the level
					// out of 5.
					if (Showing==8){
						GUI.Box(new Rect(Screen.width*0.05f,Screen.height*0.2f,Screen.width*0.5f,Screen.height*0.75f),"");
						GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.21f,Screen.width*0.4f,Screen.height*0.1f),"Challenges Completed "+ChallengesCompleted+"/25");
						float n=Screen.height*0.32f;
						for (int i=0;i<ChallengeBoard.Length;i++){
							// Splitting on '#' and inserting the target, for example "Land a " +
							// 540 + " degree spin" at level 0.
							string[] challsplit=ChallengeTexts[i].Split('#');
							if (ChallengeBoard[i]<5)
								GUI.Label(new Rect(Screen.width*0.1f,n-Screen.height*0.03f,Screen.width*0.4f,Screen.height*0.1f),challsplit[0]+ChallengeVals[i][ChallengeBoard[i]]+challsplit[1]);
							else
								GUI.Label(new Rect(Screen.width*0.1f,n-Screen.height*0.03f,Screen.width*0.4f,Screen.height*0.1f),"Challenge Completed");
							GUI.DrawTexture(new Rect(Screen.width*0.1f,n+Screen.height*0.05f,Screen.width*0.4f,Screen.height*0.03f),greytext);
							float ww=Screen.width*0.38f;
							// Same bar rule as the skills screen: 0.38 screen width split into
							// fifths, plus a 0.02 stub.
							ww=ww/5*ChallengeBoard[i]+Screen.width*0.02f;
							GUI.DrawTexture(new Rect(Screen.width*0.1f,n+Screen.height*0.05f,ww,Screen.height*0.03f),bluetext);
							n+=Screen.height*0.13f;
						}
						if (GUI.Button( new Rect(Screen.width*0.6f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.1f),"Back")){
							GetComponent<AudioSource>().Play();
							Showing=6;
						}
					}
				GUI.enabled=true;
				
				// The quit overlay is drawn last and with GUI.enabled reset, so it sits on top and
				// stays usable.
				if (ShowQuit){
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),BlackText);
					if (WhatToShowOnQuit==3){
						ShowNewGameAd(2);
					}
					else{
						if (WhatToShowOnQuit==0){	
							GUI.skin.label.fontSize=(int)(Screen.width*0.04f);
							GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.12f,Screen.width*0.8f,Screen.height*0.2f),"Have you tried all the Extreme Freestyle games?",labelStyle);
							GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
							GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),OtherGameTexts[0]);
							GUI.Label(new Rect(Screen.width*0.075f,Screen.height*0.65f,Screen.width*0.25f,Screen.height*0.2f),"Scooter Freestyle Extreme 3D",labelStyle);
							
							GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),OtherGameTexts[1]);
							GUI.Label(new Rect(Screen.width*0.375f,Screen.height*0.65f,Screen.width*0.25f,Screen.height*0.2f),"Inline Freestyle Extreme 3D",labelStyle);
							
							GUI.DrawTexture(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),OtherGameTexts[2]);
							GUI.Label(new Rect(Screen.width*0.675f,Screen.height*0.65f,Screen.width*0.25f,Screen.height*0.2f),"BMX Freestyle Extreme 3D",labelStyle);
							
							Texture2D checkbox=null;
							if (DontShowOtherGames==1)
								checkbox=CheckBoxYes;
							// Each checkbox toggles its flag and persists it at once; QuitGame
							// reads these flags back the next time the overlay opens.
							if (GUI.Button(new Rect(Screen.width*0.017f,Screen.height*0.8f,Screen.height*0.08f,Screen.height*0.08f),checkbox)){
								if (DontShowOtherGames==0)
									DontShowOtherGames=1;
								else
									DontShowOtherGames=0;
								PlayerPrefs.SetInt("DontShowOtherGames",DontShowOtherGames);
							}
							GUI.skin.label.fontSize=(int)(Screen.width*0.025f);
							GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.1f),"Dont show this again");
							GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
						}
						if (WhatToShowOnQuit==1){
							GUI.skin.label.fontSize=(int)(Screen.width*0.04f);
							GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.12f,Screen.width*0.8f,Screen.height*0.2f),"Have you tried the Freestyle Mountain games?",labelStyle);
							GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
							
							GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),OtherGameTexts[3]);
							GUI.Label(new Rect(Screen.width*0.075f,Screen.height*0.65f,Screen.width*0.25f,Screen.height*0.2f),"Snowboard Freestyle Mountain",labelStyle);
							
							GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),OtherGameTexts[4]);
							GUI.Label(new Rect(Screen.width*0.375f,Screen.height*0.65f,Screen.width*0.25f,Screen.height*0.2f),"Snowscooter Freestyle Mountain",labelStyle);
							
							GUI.DrawTexture(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),OtherGameTexts[5]);
							GUI.Label(new Rect(Screen.width*0.675f,Screen.height*0.65f,Screen.width*0.25f,Screen.height*0.2f),"Ski Freestyle Mountain",labelStyle);
							
							Texture2D checkbox=null;
							if (DontShowSnow==1)
								checkbox=CheckBoxYes;
							if (GUI.Button(new Rect(Screen.width*0.017f,Screen.height*0.8f,Screen.height*0.08f,Screen.height*0.08f),checkbox)){
								if (DontShowSnow==0)
									DontShowSnow=1;
								else
									DontShowSnow=0;
								PlayerPrefs.SetInt("DontShowSnow",DontShowSnow);
							}
							GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.1f),"Dont show this again");
						}
						if (WhatToShowOnQuit==2){
							GUI.skin.label.fontSize=(int)(Screen.width*0.04f);
							GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.12f,Screen.width*0.8f,Screen.height*0.2f),"Rate your experience",labelStyle);
							GUI.skin.label.fontSize=(int)(Screen.width*0.028f);
							GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.3f,Screen.width*0.25f,Screen.width*0.25f),ThisGameText);
							GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.32f,Screen.width*0.55f,Screen.height*0.3f),"Enjoyed the game?",labelStyle);
							GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.42f,Screen.width*0.55f,Screen.height*0.3f),"5-star ratings from you help us provide often and free updates!",labelStyle);
							GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.5f,Screen.width*0.1f),FiveStars);
							Texture2D checkbox=null;
							if (DontShowRateMe==1)
								checkbox=CheckBoxYes;
							if (GUI.Button(new Rect(Screen.width*0.017f,Screen.height*0.8f,Screen.height*0.08f,Screen.height*0.08f),checkbox)){
								if (DontShowRateMe==0)
									DontShowRateMe=1;
								else
									DontShowRateMe=0;
								PlayerPrefs.SetInt("DontShowRateMe",DontShowRateMe);
				
							}								
							GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.1f),"Dont show this again");
						}
						// Cancel closes the overlay and brings the banner back; Exit Game stores
						// map and mode 0 before quitting.
						if (GUI.Button(new Rect(0,Screen.height*0.9f,Screen.width*0.5f,Screen.height*0.1f),"Cancel")){
							GetComponent<AudioSource>().Play();
							ShowQuit=false;
							if (Commercial) Commercial.gameObject.SendMessage("UnHideBanner");
						}
						if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.9f,Screen.width*0.5f,Screen.height*0.1f),"Exit Game")){
							PlayerPrefs.SetInt("LastPlayedMap",0);
							PlayerPrefs.SetInt("LastPlayedMode",0);
							Application.Quit();
						}
					}
				}
					}
				}
				
			}
		}
	}
	/// <summary>
	/// Draws one customization row: arrows for the item, a main color picker and, for slots 1 and
	/// 3, a second picker.
	/// </summary>
	public void ShowCustomRow(float height, int i){
		if (Selected[i]==0)
			GUI.enabled=false;	
		Color tmpcol=GUI.color;
		// ChangeItem runs before Selected changes because it needs the old index to switch that
		// item off.
		if (GUI.Button(new Rect(Screen.width*0.035f,height,Screen.width*0.1f,Screen.height*0.1f),"<")){
			GetComponent<AudioSource>().Play();
			if (Selected[i]>0){
				ChangeItem(i,Selected[i],Selected[i]-1);
				Selected[i]-=1;
			}
		}
		GUI.enabled=true;
		if (Selected[i]>=AllCustomizations[i].Custom.Length-1)
			GUI.enabled=false;
		if( GUI.Button( new Rect( Screen.width*0.34f, height,Screen.width*0.1f,Screen.height*0.1f),">")){
			GetComponent<AudioSource>().Play();
			if (Selected[i]<AllCustomizations[i].Custom.Length-1){
				ChangeItem(i,Selected[i],Selected[i]+1);
				Selected[i]+=1;
			}
		}
		GUI.enabled=true;
		if (GUI.Button(new Rect(Screen.width*0.445f,height,Screen.height*0.1f,Screen.height*0.1f),colorPicker)){
			GetComponent<AudioSource>().Play();
			// The picker code is 30 plus the slot, except that slot 4 maps to 36, since 34 is the
			// second shirt color.
			Showing=int.Parse("3"+i);
			if (Showing==34)
				Showing=36;
		}
		// The second pickers open 34 for slot 1 and 35 for slot 3. They are enabled only from item
		// 4 and from item 2 respectively.
		if (i==1 || i==3){
			if (i==1 && Selected[1]<4)
				GUI.enabled=false;
			if (i==3 && Selected[3]<2)
				GUI.enabled=false;
			if (GUI.Button(new Rect(Screen.width*0.505f,height,Screen.height*0.1f,Screen.height*0.1f),colorPicker)){
				GetComponent<AudioSource>().Play();
				Showing=34;
				if (i==3)
					Showing=35;
			}
			GUI.enabled=true;
		}
		GUI.Label(new Rect(Screen.width*0.135f,height,Screen.width*0.205f,Screen.height*0.1f),AllCustomizations[i].name+" "+(Selected[i]+1));
		// Restores the GUI color saved at the start of the row.
		GUI.color=tmpcol;
	}
	/// <summary>
	/// Swaps which item of the slot is visible; slots 1 and 2 also switch the shirt or pant bump
	/// map to match.
	/// </summary>
	public void ChangeItem(int i,int from,int to){
		AllCustomizations[i].Custom[from].gameObject.SetActive(false);
		AllCustomizations[i].Custom[to].gameObject.SetActive(true);
		if (i==1)
			CustomMats[1].SetTexture("_BumpMap",ShirtsNormal[to]);
		if (i==2)
			CustomMats[2].SetTexture("_BumpMap",PantsNormal[to]);
	}
	/// <summary>
	/// Removes the banner, creates the carrier and loads the scene with build index val, with the
	/// loading screen shown meanwhile.
	/// </summary>
	public void LoadMap(int val){	
		if (Commercial) Commercial.gameObject.SendMessage("HideBanner");
		if (Commercial) Commercial.gameObject.SendMessage("DestroySmartBanner");
		// A scene index above the map count forces game mode 2; from the main screen val is at
		// most MapTextures.Length.
		if (val>MapTextures.Length){
			CurrentGameMode=2;	
		}
		// The carrier is created before LoadScene so that it is already alive when the new scene
		// starts.
		SpawnMenuToMap();
		ShowLoad=true;
		SceneManager.LoadScene(val);
	}
	/// <summary>
	/// Creates the carrier kept across the scene load and fills its MenuToMap with the selected
	/// item names, challenges, mode, layout, text color and ad state.
	/// </summary>
	public void SpawnMenuToMap(){
		Transform carrier=GameObject.Instantiate(MenuToMapPfb,transform.position,transform.rotation).transform;
		DontDestroyOnLoad(carrier);
		int i;
		for (i=0;i<AllCustomizations.Length;i++)
			carrier.GetComponent<MenuToMap>().ItemNamesEnabled[i]=AllCustomizations[i].Custom[Selected[i]].name;
		// After the loop, i equals the slot count, so the board shape name goes in the entry after
		// the last slot.
		carrier.GetComponent<MenuToMap>().ItemNamesEnabled[i]=PartsBody[ActivePartsBody].name;
		// These arrays are assigned, not copied, so the carrier shares them with this menu.
		carrier.GetComponent<MenuToMap>().ChallengeBoard=ChallengeBoard;
		carrier.GetComponent<MenuToMap>().GameMode=CurrentGameMode;	
		carrier.GetComponent<MenuToMap>().GUIPositions=PlayGUIPositions;
		carrier.GetComponent<MenuToMap>().GUIColor=GUIColors[ActiveGUIColor];
		carrier.GetComponent<MenuToMap>().GUISizes=PlayGUISizes;
		carrier.GetComponent<MenuToMap>().AdsRemoved=AdsRemoved;
		if (Commercial)
			carrier.GetComponent<MenuToMap>().Commercial=Commercial.gameObject;
	}
	/// <summary>
	/// Parses the "RGBA(r, g, b, a)" text written by Color.ToString. For example, "RGBA(1.000,
	/// 0.500, 0.000, 1.000)" becomes (1, 0.5, 0, 1); leading spaces after commas are accepted by
	/// float.Parse.
	/// </summary>
	public Color StringToColor(string val){
		val=val.Replace("RGBA(",string.Empty);
		val=val.Replace(")",string.Empty);
		string[] items=val.Split(',');
		Color tmpc=new Color();
		// The Color indexer maps 0 to 3 onto r, g, b and a, so the parts must come in that order.
		for (int i=0;i<4;i++)
			tmpc[i]=float.Parse(items[i],System.Globalization.CultureInfo.InvariantCulture);
		
		return tmpc;
	}	
}
