// The start's stand-in for what the Unity editor's scenes and prefabs give: for each build index
// it creates the objects that the scripts look up, with the inspector values they read. Art is
// blank placeholder textures named after their field; only colorPicker holds a colour gradient.
using System.Linq;
using UnityEngine;

/// <summary>
/// Game hands Build to Engine as its scene builder and calls it itself for scene 0; each call
/// creates that scene's objects anew and fills the fields that scripts read.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Read only when the menu is built, so a change shows only in menus built afterwards.
	/// </summary>
	public static string NoAdsPrice = "$0.99";
	/// <summary>
	/// Parallel with PartItems: part p gets items named PartNames[p] plus 1 to PartItems[p], for
	/// example Shirt1 to Shirt6, 19 items in all; the menu skater and the player prefab both use
	/// these tables.
	/// </summary>
	public static readonly string[] PartNames = { "Hat", "Shirt", "Pants", "Shoes", "Accessory" };
	public static readonly int[] PartItems = { 3, 6, 3, 4, 3 };
	public const int BoardShapes = 3;

	/// <summary>
	/// Index 0 is the menu and 10 the custom map; every other index, including negatives and
	/// indices above 10, gets the shared level.
	/// </summary>
	public static void Build(int index) {
		if (index == 0) Menu();
		else if (index == 10) CustomLevel();
		else Level();
	}

	/// <summary>
	/// Game.Point can match a drawn texture by its name; Texs names each entry after its field and
	/// index, for example "BikePartIcons[0]" to "BikePartIcons[4]".
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(8, 8) { name = name }; }
	static Texture2D[] Texs(string field, int count) { return Enumerable.Range(0, count).Select(i => Tex(field + "[" + i + "]")).ToArray(); }
	static Material Mat(string name) { return new Material { name = name }; }
	static Material[] Mats(string field, int count) { return Enumerable.Range(0, count).Select(i => Mat(field + "[" + i + "]")).ToArray(); }
	static string[] Empty(int count) { return Enumerable.Repeat(string.Empty, count).ToArray(); }

	/// <summary>
	/// The parent is set first, so position is relative to it; without a parent it is the world
	/// position.
	/// </summary>
	static GameObject Obj(string name, Transform parent, Vector3 position) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}
	/// <summary>
	/// PlayerScript treats a box as centred on its position, with localScale as its size: a box at
	/// y 0.25 with scale y 0.5 has its top at 0.5.
	/// </summary>
	static GameObject Box(string name, string tag, Vector3 position, Vector3 scale) {
		GameObject go = Obj(name, null, position);
		go.tag = tag;
		go.transform.localScale = scale;
		return go;
	}
	static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

	/// <summary>Rail, ramp and box, the custom map's pieces.</summary>
	static GameObject[] Pieces() {
		// The order fixes the editor's cell codes: 1 Rail, 2 Ramp, 3 Box. Playable adds each
		// piece's own y to its cell, so the Ramp, at y 1 and 2 high, rests on y 0.
		return new[] {
			Prefab(Box("Rail", "Rail", new Vector3(0, 0.25f, 0), new Vector3(0.3f, 0.5f, 6))),
			Prefab(Box("Ramp", "Ramp", new Vector3(0, 1, 0), new Vector3(4, 2, 4))),
			Prefab(Box("Box", "Untagged", new Vector3(0, 0.5f, 0), new Vector3(3, 1, 3))),
		};
	}

	static Texture2D ColorPicker() {
		Texture2D t = new Texture2D(256, 256) { name = "colorPicker" };
		// Red rises with x, blue falls with x and green rises with y: pixel (255, 0) is (1, 0, 0)
		// and pixel (0, 255) is (0, 1, 1).
		for (int x = 0; x < 256; x++)
			for (int y = 0; y < 256; y++)
				t.SetPixel(x, y, new Color(x / 255f, y / 255f, 1 - x / 255f, 1));
		return t;
	}

	static void Menu() {
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 1.2f, -4));
		cam.tag = "MainCamera";
		MenuScript menu = cam.AddComponent<MenuScript>();
		// CreateCostumMapScript looks up MenuScript on its own object, so both must stay on this
		// camera.
		CreateCostumMapScript editor = cam.AddComponent<CreateCostumMapScript>();
		editor.enabled = false;
		editor.Pieces = Pieces();
		cam.AddComponent<SmoothFollow>().enabled = false;
		cam.AddComponent<AudioSource>();

		GameObject skater = Obj("Skater", null, Vector3.zero);
		skater.transform.rotation = Quaternion.Euler(0, 180, 0);
		menu.AllCustomizations = new tmpfornow[PartNames.Length];
		for (int p = 0; p < PartNames.Length; p++) {
			// One entry per part, whose Custom array holds the skater's children for that part,
			// for example Hat1 to Hat3.
			menu.AllCustomizations[p] = new tmpfornow { name = PartNames[p], Custom = new Transform[PartItems[p]] };
			for (int i = 0; i < PartItems[p]; i++)
				menu.AllCustomizations[p].Custom[i] = Obj(PartNames[p] + (i + 1), skater.transform, Vector3.zero).transform;
		}
		menu.PartsBody = Enumerable.Range(1, BoardShapes).Select(i => Obj("Board" + i, skater.transform, Vector3.zero)).ToArray();
		Obj("CamPos", skater.transform, new Vector3(0, 0.588f, 0));
		GameObject circle = Obj("CircleTrans", null, Vector3.zero);
		circle.SetActive(false);
		menu.CircleTrans = circle.transform;
		Obj("IAP", null, Vector3.zero).AddComponent<InAppPurchase>().Price = NoAdsPrice;

		GameObject ad = Prefab(new GameObject("AdPfb"));
		ad.AddComponent<AdNetwork>();
		menu.AdPfb = ad;
		// PlayerScript.Start finds the carrier as "MenuToMapPfb(Clone)", so this prefab's name
		// must stay.
		menu.MenuToMapPfb = MenuToMapPrefab();

		menu.BikePartIcons = Texs("BikePartIcons", 5);
		menu.greytext = Tex("greytext"); menu.yellowtext = Tex("yellowtext"); menu.bluetext = Tex("bluetext");
		menu.FiveStars = Tex("FiveStars"); menu.CheckBoxYes = Tex("CheckBoxYes"); menu.BackArrow = Tex("BackArrow");
		// Six names in PlayerScript's Skills order: 0 speed, 1 ollie height, 2 spin speed, then
		// grab, grind and manual points, which TrickPoints reads as skills 3, 4 and 5.
		menu.SkillNames = new[] { "Speed", "Ollie Height", "Spin Speed", "Grab Points", "Grind Points", "Manual Points" };
		menu.AllTips = new[] {
			"Hold push to pick up speed.", "Land on a rail to grind it.", "Hold Up on the ground for a manual.",
			"Switch grabs in the air for more points.", "Tricks in a row make a line: more tricks, bigger multiplier.",
			"Let go of a grab before you land." };
		menu.CustomMats = Mats("CustomMats", 6);
		menu.ShirtsNormal = Texs("ShirtsNormal", 6);
		menu.PantsNormal = Texs("PantsNormal", 3);
		menu.DesignMat = Mat("DesignMat"); menu.DesignTextures = Texs("DesignTextures", 10);
		menu.BoardDesignMat = Mat("BoardDesignMat"); menu.BoardDesignTextures = Texs("BoardDesignTextures", 6);
		menu.AccMaterial = Mats("AccMaterial", 3);
		// Map1 to Map9, the nine indices that Level serves.
		menu.MapTextures = Enumerable.Range(1, 9).Select(i => Tex("Map" + i)).ToArray();
		menu.colorPicker = ColorPicker(); menu.colorSelecter = Tex("colorSelecter"); menu.BlackText = Tex("BlackText");
		menu.OtherGameTexts = Texs("OtherGameTexts", 6); menu.ThisGameText = Tex("ThisGameText");
		menu.BoardMat = Mat("BoardMat"); menu.WheelMat = Mat("WheelMat"); menu.TruckMat = Mat("TruckMat"); menu.GripMat = Mat("GripMat");
		menu.SkinMats = Mats("SkinMats", 2);
		menu.SkinColors = new[] { new Color(1, 0.86f, 0.73f), new Color(0.94f, 0.76f, 0.6f), new Color(0.78f, 0.6f, 0.45f), new Color(0.55f, 0.38f, 0.26f), new Color(0.36f, 0.24f, 0.16f) };
		menu.SkinTexts = Texs("SkinTexts", 5);
		menu.GameModeTitles = new[] { "Score Run", "S-K-A-T-E", "Free Run" };
		menu.GameModeText = new[] {
			"Score as many points as you can in 150 seconds. Tricks landed in a row make a line.",
			"Land the trick shown at each spot. Every fall gives a letter; five letters and you lose.",
			"Skate as long as you like, no clock and no score to beat." };
		menu.TrickListText = Tex("TrickListText"); menu.GrindListText = Tex("GrindListText");
		// The same ten HUD textures, in the element order in which PlayerScript draws them.
		menu.PlayGUITextures = HudTextures();
		menu.GUIColors = new[] { Color.white, new Color(1, 0.92f, 0.016f), Color.red, Color.green, new Color(0, 0, 1), new Color(0, 1, 1), new Color(1, 0, 1), Color.black, new Color(1, 0.5f, 0), new Color(0.5f, 0.5f, 0.5f) };
		menu.CustomSkin = new GUISkin { name = "CustomSkin" }; menu.AdSkin = new GUISkin { name = "AdSkin" };
		menu.NewGamePic = Texs("NewGamePic", 2);
		menu.NewGameLinkAndroid = "market://details?id=newgame";
		menu.NewGameLinkIphone = "itms-apps://newgame";
		menu.NoAdsIcon = Tex("NoAdsIcon"); menu.NewIconRound = Tex("NewIconRound");
		menu.NewGameFullPageAd = Tex("NewGameFullPageAd"); menu.BlackCloseButton = Tex("BlackCloseButton");
	}

	/// <summary>
	/// New textures on each call, in PlayerScript's element order: 0 push, 1 to 3 grabs, 4 up, 5
	/// down, 6 and 7 left and right, 8 pause, 9 ollie.
	/// </summary>
	static Texture2D[] HudTextures() {
		return new[] { "Push", "Grab1", "Grab2", "Grab3", "Up", "Down", "Left", "Right", "Pause", "Ollie" }.Select(Tex).ToArray();
	}

	static GameObject MenuToMapPrefab() {
		GameObject go = new GameObject("MenuToMapPfb");
		MenuToMap carrier = go.AddComponent<MenuToMap>();
		carrier.Ramp1Mat = Mat("Ramp1Mat"); carrier.Ramp2Mat = Mat("Ramp2Mat");
		carrier.RampTextures = Texs("RampTextures", 6);
		carrier.TrannyPfb = Prefab(new GameObject("TrannyPfb"));
		carrier.greytext = Tex("greytext"); carrier.yeltext = Tex("yeltext"); carrier.blacktext = Tex("blacktext");
		carrier.PauseText = Tex("PauseText");
		carrier.ItemNamesEnabled = Empty(10);
		carrier.PlayerPfb = PlayerPrefab();
		// PlayerScript.Start takes the SmoothFollow of the object tagged MainCamera, so this
		// prefab needs both the tag and the component.
		GameObject cam = new GameObject("MainCamPfb");
		cam.tag = "MainCamera";
		cam.AddComponent<SmoothFollow>();
		carrier.MainCamPfb = Prefab(cam);
		carrier.TrickListText = Tex("TrickListText"); carrier.GrindListText = Tex("GrindListText");
		carrier.CustomSkin = new GUISkin { name = "CustomSkin" };
		return Prefab(go);
	}

	/// <summary>The rider, with an inactive item under SaltoObj/NewSkateboard3 for every name the menu can hand over.</summary>
	static GameObject PlayerPrefab() {
		GameObject go = new GameObject("PlayerPfb");
		PlayerScript rider = go.AddComponent<PlayerScript>();
		go.AddComponent<Rigidbody>();
		GameObject sounds = Obj("Sounds", go.transform, Vector3.zero);
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundScript>().Clips = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "Clip" + i }).ToArray();
		// Fall hides SaltoObj while the ragdoll is out and shows it again afterwards.
		GameObject model = Obj("SaltoObj", go.transform, Vector3.zero);
		model.AddComponent<Animator>();
		GameObject board = Obj("NewSkateboard3", model.transform, Vector3.zero);
		// Every item starts inactive and is named as on the menu skater, so each name the menu can
		// hand over has a match here.
		for (int p = 0; p < PartNames.Length; p++)
			for (int i = 0; i < PartItems[p]; i++)
				Obj(PartNames[p] + (i + 1), board.transform, Vector3.zero).SetActive(false);
		for (int i = 1; i <= BoardShapes; i++)
			Obj("Board" + i, board.transform, Vector3.zero).SetActive(false);
		rider.Model = model.transform;
		// PlayerScript.Start replaces its x with the saved CamTargetX unless the camera is first
		// person.
		rider.CamPos = Obj("CamPos", go.transform, new Vector3(0, 0.588f, 0)).transform;
		rider.GUITextures = HudTextures();
		// Indexed by grab button: element 1 gives Nosegrab, 2 Japan Air and 3 Method.
		rider.GrabNames = new[] { "Nosegrab", "Japan Air", "Method" };
		rider.GrindNames = new[] { "50-50 Grind", "Nosegrind", "Boardslide" };
		rider.RagDollPfb = Prefab(new GameObject("RagDollPfb"));
		rider.CustomSkin = new GUISkin { name = "CustomSkin" };
		return Prefab(go);
	}

	/// <summary>Five rows a spot, each a line the rider can land on flat ground.</summary>
	public static readonly string[][][] SpotTricks = {
		new[] { new[] { "Ollie", "", "" }, new[] { "180 Ollie", "", "" }, new[] { "Manual", "", "" }, new[] { "Ollie", "Manual", "" }, new[] { "Nosegrab", "", "" } },
		new[] { new[] { "360 Ollie", "", "" }, new[] { "Japan Air", "", "" }, new[] { "Manual", "Ollie", "" }, new[] { "Ollie", "Ollie", "" }, new[] { "Method", "", "" } },
		new[] { new[] { "180 Nosegrab", "", "" }, new[] { "Nosegrab to Method", "", "" }, new[] { "Ollie", "180 Ollie", "" }, new[] { "Ollie", "Manual", "Ollie" }, new[] { "360 Japan Air", "", "" } },
		new[] { new[] { "360 Method", "", "" }, new[] { "Japan Air to Nosegrab", "", "" }, new[] { "180 Ollie", "Manual", "" }, new[] { "Ollie", "Ollie", "Ollie" }, new[] { "180 Japan Air", "", "" } },
	};

	/// <summary>One layout serves maps 1 to 9: a rail ahead of the spawn point, a ramp past it.</summary>
	static void Level() {
		Obj("SpawnPos", null, Vector3.zero);
		GameObject parent = Obj("SKATE-Parent", null, Vector3.zero);
		SkateParentScript spots = parent.AddComponent<SkateParentScript>();
		// Two spots on either side of the start, at x -10 and 10, at z 0 and again at z 60.
		Vector3[] where = { new Vector3(-10, 0, 0), new Vector3(10, 0, 0), new Vector3(-10, 0, 60), new Vector3(10, 0, 60) };
		for (int s = 0; s < 4; s++) {
			GameObject spot = Obj("Spot" + (s + 1), parent.transform, where[s]);
			// Each row is copied, so a spot's script can change its rows without changing
			// SpotTricks.
			spot.AddComponent<SKATEScript>().AllTricks = SpotTricks[s].Select(row => row.ToArray()).ToArray();
			spots.SkateSpots[s] = spot.transform;
		}
		// The rail spans z 12 to 24 and x -0.15 to 0.15, with its top at 0.5.
		Box("Rail", "Rail", new Vector3(0, 0.25f, 18), new Vector3(0.3f, 0.5f, 12));
		// The ramp covers x -2 to 2 and z 43 to 47, with its top at 2; PlayerScript launches the
		// rider when he rolls into this footprint.
		Box("Ramp", "Ramp", new Vector3(0, 1, 45), new Vector3(4, 2, 4));
	}

	static void CustomLevel() {
		Obj("SpawnPos", null, Vector3.zero);
		// Playable steps right and forward from here, 8 units a cell, so with no rotation the 6 by
		// 6 grid's cells sit at x 0 to 40 and z 10 to 50.
		GameObject map = Obj("CustomMap", null, new Vector3(0, 0, 10));
		CreateCostumMapScript builder = map.AddComponent<CreateCostumMapScript>();
		builder.enabled = false;
		builder.Pieces = Pieces();
	}
}
