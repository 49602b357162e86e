/*
 * Builds the whole city scene in code: the title scene's carried-over object if it is absent, the
 * catch view, the city with its UI, the cubemon data view, and the cubemon, cubeball, effect and
 * box prefabs. Build is the single entry point and must run before any frame, because the
 * managers' inspector fields are filled here and not found later. Every button made through Btn
 * with handlers is also entered in wiring, which Session.Click searches by the first handler
 * string to press a button. Objects are parented under SceneCity, SceneCatch or SceneCubemon
 * roots, so hiding a root hides everything built under it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The city scene (with its catch view) as the scene file would hold it: the objects the scripts
/// find by tag, the inspector fields, and the prefabs. Sprites, clips and materials are blank
/// placeholders. Buttons that the scripts hide or disable are wired to their handlers here.
/// </summary>
public static class CityScene {
	/// <summary>A button object and its click's handlers, "Type.Method [arg]"; the first names the button.</summary>
	public static readonly List<KeyValuePair<GameObject, string[]>> wiring = new List<KeyValuePair<GameObject, string[]>> ();
	/// <summary>
	/// Four names; their count sets how many cubemon prefabs, cubemon buttons and the last
	/// achievement's catch target there are.
	/// </summary>
	public static readonly string[] cubemonNames = { "Blox", "Cubit", "Voxel", "Pixo" };
	/// <summary>
	/// Order matters: each food's index is its slot in ManagerCity.Btn_MenuLateral, and its name is
	/// appended to the handler name.
	/// </summary>
	static readonly string[] foods = { "Burger", "Chicken", "Pizza", "HotDog", "Banana", "Drink" };

	/// <summary>
	/// Assumes tagged objects from an earlier build have gone; Session's play action loads the
	/// scene and then calls Build again.
	/// </summary>
	public static void Build () {
		// Cleared so a second Build leaves only the buttons of the newly built scene in wiring.
		wiring.Clear ();
		// Ads calls DontDestroyOnLoad in Awake, so after a scene load the old one survives and a
		// second one is not made.
		if (GameObject.FindGameObjectWithTag ("Ads") == null) {
			// The title scene's object, carried over into the city.
			Ads ads = Add<Ads> ("Ads", null, "Ads");
			ads.zoneId = "rewardedVideo";
			ads.bannerId = "banner";
			ads.leaderboardId = "hunters";
			ads.achievementIds = new[] { "first-catch", "five-catches", "every-cubemon" };
			// Paired by index with achievementIds: 1, 5 and 4 catches; AchievementsControl reports
			// every one whose count the catch total reaches.
			ads.achievementCatches = new[] { 1, 5, cubemonNames.Length };
		}
		// ManagerCatch starts before ManagerCity, which hides the catch view and calls managerCatch.bc.
		ManagerCatch mCatch = Add<ManagerCatch> ("CodeMaster", null, "CodeMaster");
		// The camera returned is the Camera on the catch camera object, handed to ManagerCity
		// below.
		Camera catchCamera = BuildCatch (mCatch);
		ManagerCity mc = Add<ManagerCity> ("Code", null, "Code");
		mc.managerCatch = mCatch;
		mc.mainCameraCatch = catchCamera;
		// Seven separate sources on one object, so each sound can play without cutting off
		// another.
		mc.audioSource = mc.gameObject.AddComponent<AudioSource> ();
		mc.audioButton = mc.gameObject.AddComponent<AudioSource> ();
		mc.audioEat = mc.gameObject.AddComponent<AudioSource> ();
		mc.audioDrink = mc.gameObject.AddComponent<AudioSource> ();
		mc.audioBuy = mc.gameObject.AddComponent<AudioSource> ();
		mc.audioItem = mc.gameObject.AddComponent<AudioSource> ();
		mc.soundATM = mc.gameObject.AddComponent<AudioSource> ();
		mc.soundItemFood = Clip ("ItemFood");
		mc.soundItemCash = Clip ("ItemCash");
		mc.soundItemKeys = Clip ("ItemKeys");
		mc.soundItemCubeballs = Clip ("ItemCubeballs");
		mc.soundBackgroundCity = Clip ("BackgroundCity");
		mc.soundBackgroundCatch = Clip ("BackgroundCatch");
		mc.soundBag = Clip ("Bag");

		GameObject city = Obj ("SceneCity", null, "SceneCity");
		GameObject player = Obj ("Player", city, "Player");
		player.AddComponent<Collider> ();
		// PlayerController gets its own source, which PlayerDeath stops.
		player.AddComponent<PlayerController> ().sound = player.AddComponent<AudioSource> ();
		At ("SafeHouse", city, 0, 0, 0, "SafeHouse").AddComponent<SafeHouse> ().gameObject.AddComponent<Collider> ().isTrigger = true;
		// Six spawn points along z = 30 at x = p * 10 - 25: -25, -15, -5, 5, 15, 25.
		for (int p = 0; p < 6; p++)
			At ("PointCreate" + p, city, p * 10 - 25, 0, 30, "PointCreate");
		// Four box points along z = -30 at x = -15, -5, 5, 15.
		for (int p = 0; p < 4; p++)
			At ("PointBox" + p, city, p * 10 - 15, 0, -30, "PointBox");
		// Two bags at x = 40; bag 0 unlocks player 2 with bag sprite 0, bag 1 unlocks player 3
		// with sprite 1, matching spritePlayers and spriteBags.
		for (int b = 0; b < 2; b++) {
			GameObject bag = At ("Bag" + b, city, 40, 0, b * 10, "Bag");
			bag.AddComponent<Collider> ().isTrigger = true;
			UnlockedPlayers unlocked = bag.AddComponent<UnlockedPlayers> ();
			unlocked.numPlayer = b + 2;
			unlocked.numBag = b;
		}
		// Stored in no field; it is reached by its ZoomCamera tag.
		Add<Camera> ("CameraZoom", city, "ZoomCamera");
		// mapCamera is a non-public instance field of ManagerCity, so it is set through
		// reflection.
		typeof (ManagerCity).GetField ("mapCamera", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue (mc, Add<Camera> ("CameraMap", city));
		BuildCityUI (mc, Obj ("CanvasCity", city));

		// RateAndExit's panels are roots, not under SceneCity, so hiding the city does not hide
		// them.
		RateAndExit rate = Add<RateAndExit> ("CameraCity", null);
		mc.mainCameraCity = rate.gameObject.AddComponent<Camera> ();
		rate.panelExit = Obj ("PanelExitApp", null);
		Btn ("Quit", rate.panelExit, "RateAndExit.Exit true");
		Btn ("Back", rate.panelExit, "RateAndExit.Exit false");
		rate.panelRate = Obj ("PanelRate", null);
		Btn ("Rate", rate.panelRate, "RateAndExit.Rate true");
		Btn ("NotNow", rate.panelRate, "RateAndExit.Rate false");

		mc.sceneCubemon = Obj ("SceneCubemon", null);
		mc.pointInstance = At ("PointInstance", mc.sceneCubemon, 0, 0, 4).transform;
		mc.datos = Label ("Data", mc.sceneCubemon);
		mc.titleCubemonData = Label ("Title", mc.sceneCubemon);
		Btn ("ImageCubemon", mc.sceneCubemon, "ManagerCity.Btn_ImgCubemonData");
		Btn ("Close", mc.sceneCubemon, "ManagerCity.CloseCubemonData");

		// Prefabs come last; they are roots and are registered with Host rather than left in the
		// scene tree.
		BuildPrefabs (mc);
	}

	/// <summary>
	/// Fills ManagerCatch's fields and the SaveScreen photo controls, and returns the catch camera
	/// for ManagerCity.
	/// </summary>
	static Camera BuildCatch (ManagerCatch mCatch) {
		GameObject scene = Obj ("SceneCatch", null, "SceneCatch");
		mCatch.sceneCatch = scene;
		mCatch.cameraCatch = Obj ("CameraCatch", scene, "MainCamera");
		mCatch.cameraCatch.AddComponent<moveCamera> ();
		// The RawImage is added first because backgroundCamera.Awake looks it up to show the
		// webcam texture on it.
		Add<RawImage> ("Background", scene, "Background").gameObject.AddComponent<backgroundCamera> ();
		mCatch.zoomObj = At ("ZoomObj", scene, 0, 0, 6).transform;
		// Only its tag makes it findable; no field holds it.
		At ("PokeballPos", scene, 0, -1, 1, "PokeballPos");
		mCatch.finalPosCubeball = At ("FinalPosCubeball", scene, 0, -0.5f, 3, "FinalPosCubeball").transform;
		// Right, left and centre points share y = 1 and z = 5, differing only in x: 1, -1 and 0.
		mCatch.posDerecha = At ("PosDerecha", scene, 1, 1, 5).transform;
		mCatch.posIzquierda = At ("PosIzquierda", scene, -1, 1, 5).transform;
		mCatch.posCentro = At ("PosCentro", scene, 0, 1, 5).transform;
		Add<Collider> ("Ground", scene, "Ground");

		GameObject ui = Obj ("CanvasCatch", scene);
		Obj ("DontTouch", ui, "DontTouch");
		Label ("TxtCatchScene", ui, "TxtCatchScene");
		Label ("TxtDontCatch", ui, "TxtDontCatch");
		// Buttons under an Animator panel count as pressable in Session only while the panel's
		// Show or MenuOn bool is set.
		GameObject lateral = Add<Animator> ("MenuLateralCatch", ui, "MenuLateralCatch").gameObject;
		mCatch.Btn_MenuLateral = new Button[4];
		for (int j = 0; j < 4; j++) {
			// Each cubeball button passes its index, for example Cubeball2 calls
			// ManagerCatch.ElijoPokeball 2, and holds a Count label.
			mCatch.Btn_MenuLateral [j] = Btn ("Cubeball" + j, lateral, "ManagerCatch.ElijoPokeball " + j);
			Label ("Count", mCatch.Btn_MenuLateral [j].gameObject);
		}
		GameObject shop = Add<Animator> ("PanelShopCatch", ui, "PanelShopCatch").gameObject;
		mCatch.infoCashText = Label ("Cash", shop);
		// Five items ShopItem0 to ShopItem4, each calling ShopBuy with its index; the last is
		// priced 0.
		mCatch.btn_ShopBuy = ShopButtons ("ManagerCatch", shop, 50, 80, 120, 150, 0);
		// One blank sprite per shop button, five here as above.
		mCatch.btn_ShopImage = Blanks ("ShopCatch", 5);
		mCatch.sprite_videoShop = new Sprite { name = "Video" };
		GameObject buy = Add<Animator> ("PanelBuyCatch", ui, "PanelBuyCatch").gameObject;
		mCatch.shopImage = Add<Image> ("ShopImage", buy);
		mCatch.tittleShop = Label ("Title", buy);
		mCatch.descriptionShop = Label ("Description", buy);
		mCatch.image_ConfirmBuy = Add<Image> ("ImageConfirm", buy);
		mCatch.text_confirmBuy = Label ("TextConfirm", buy);
		mCatch.Btn_ConfirmBuy = Btn ("ConfirmBuy", buy, "ManagerCatch.ConfirmBuy");
		mCatch.btn_ChosseCubeball = Obj ("ChooseCubeball", ui);
		mCatch.Button_Shop = Btn ("ButtonShop", ui, "ManagerCatch.ButtonShop true").gameObject;
		mCatch.Button_Close = Btn ("ButtonClose", ui, "ManagerCatch.Back").gameObject;
		mCatch.Button_MenuLateral = Btn ("ButtonMenuLateral", ui, "ManagerCatch.PanelLateral").gameObject;
		mCatch.panelVideo = Obj ("PanelVideo", ui);
		mCatch.textResult = Label ("TextResult", mCatch.panelVideo);

		SaveScreen photo = Add<SaveScreen> ("Photo", ui);
		photo.panelShare = Obj ("PanelShare", ui);
		photo.panelShare.AddComponent<AudioSource> ();
		photo.imageShot = Add<RawImage> ("ImageShot", photo.panelShare);
		Btn ("Share", photo.panelShare, "SaveScreen.ShareImage");
		Btn ("Close", photo.panelShare, "SaveScreen.ClosePanelShare");
		photo.btn_Photo = Btn ("ButtonPhoto", ui, "SaveScreen.ButtonScreenShot").gameObject;
		photo.btn_ClosePhoto = Btn ("ButtonClosePhoto", ui, "SaveScreen.TakePhoto false").gameObject;
		photo.btn_Camera = Btn ("ButtonCamera", ui, "SaveScreen.TakePhoto true").gameObject;
		// SaveScreen gets the same button objects ManagerCatch holds, so both scripts show and
		// hide the same ones.
		photo.btn_Shop = mCatch.Button_Shop;
		photo.btn_Menu = mCatch.Button_MenuLateral;
		photo.btn_Close = mCatch.Button_Close;
		// The Camera is added only now, after the catch UI is built.
		return mCatch.cameraCatch.AddComponent<Camera> ();
	}

	/// <summary>
	/// All of it goes under CanvasCity inside SceneCity, so it hides with the city.
	/// </summary>
	static void BuildCityUI (ManagerCity mc, GameObject ui) {
		mc.infoKey = Obj ("InfoKey", ui);
		Label ("TextKey", mc.infoKey, "TextKey");
		mc.imageKey = Add<Animation> ("ImageKey", mc.infoKey).gameObject;
		mc.infoCash = Obj ("InfoCash", ui);
		Label ("TextCash", mc.infoCash, "TextCash");
		mc.imageCash = Add<Animation> ("ImageCash", mc.infoCash).gameObject;
		mc.health = Obj ("Health", ui);
		mc.healthBar = Add<Animation> ("HealthBar", mc.health).gameObject;

		GameObject menu = Add<Animator> ("PanelMenu", ui, "PanelMenu").gameObject;
		// No handlers are passed, so these buttons are not entered in wiring.
		mc.btn_Sound = Btn ("ButtonSound", menu);
		mc.btn_Music = Btn ("ButtonMusic", menu);
		mc.imgBtnSoundOn = new Sprite { name = "SoundOn" };
		mc.imgBtnSoundOff = new Sprite { name = "SoundOff" };
		mc.imgBtnMusicOn = new Sprite { name = "MusicOn" };
		mc.imgBtnMusicOff = new Sprite { name = "MusicOff" };
		Add<ShareApp> ("ButtonShareApp", menu);
		// Btn creates objects Untagged; the tag is set afterwards so scripts can find the button
		// by tag.
		Btn ("ButtonMenu", ui, "ManagerCity.Menu").tag = "btn_Menu";
		mc.imageBtn_Menu = Add<Animation> ("ImageMenu", ui).gameObject;
		// Setting tag through the Animation component sets the button object's tag.
		Btn ("ButtonMenuLateral", ui, "ManagerCity.MenuLateralItems").gameObject.AddComponent<Animation> ().tag = "Btn_MenuLateral";
		Btn ("ButtonGps", ui).tag = "Btn_Gps";
		Obj ("ButtonPersonaje", ui, "Btn_Personaje");
		Obj ("ButtonCamara", ui, "Btn_Camara");
		Button cash = Btn ("ButtonCash", ui, "ManagerCity.WithdrawCash true");
		cash.tag = "Btn_Cash";
		Label ("Text", cash.gameObject);

		GameObject lateral = Add<Animator> ("MenuLateral", ui, "MenuLateral").gameObject;
		// Shares its handler with ButtonMenuLateral; Session.Click presses whichever of the two is
		// shown, enabled and not slid away.
		Btn ("Close", lateral, "ManagerCity.MenuLateralItems");
		mc.Btn_MenuLateral = new Button[foods.Length];
		for (int f = 0; f < foods.Length; f++) {
			// The handler name takes the food with no space, for example
			// ManagerCity.Btn_MenuLateralBurger, so it is called without an argument.
			mc.Btn_MenuLateral [f] = Btn (foods [f], lateral, "ManagerCity.Btn_MenuLateral" + foods [f]);
			// Sets the sprite on the Image that Btn added.
			mc.Btn_MenuLateral [f].GetComponent<Image> ().sprite = new Sprite { name = foods [f] };
			Label ("Count", mc.Btn_MenuLateral [f].gameObject);
		}
		GameObject shop = Add<Animator> ("PanelShopCity", ui, "PanelShopCity").gameObject;
		Label ("TextCashShop", shop, "TextCashShop");
		// Six items, ShopItem0 to ShopItem5; item 5 is priced 0 and is the one the money panel's
		// video button buys.
		mc.btn_ShopBuy = ShopButtons ("ManagerCity", shop, 50, 80, 120, 150, 200, 0);
		mc.btn_ShopImage = Blanks ("ShopCity", 6);
		mc.sprite_videoShop = new Sprite { name = "Video" };
		GameObject buy = Add<Animator> ("PanelBuyCity", ui, "PanelBuyCity").gameObject;
		mc.shopImage = Add<Image> ("ShopImage", buy);
		mc.tittleShop = Label ("Title", buy);
		mc.descriptionShop = Label ("Description", buy);
		mc.image_ConfirmBuy = Add<Image> ("ImageConfirm", buy);
		mc.text_confirmBuy = Label ("TextConfirm", buy);
		mc.Btn_ConfirmBuy = Btn ("ConfirmBuy", buy, "ManagerCity.ConfirmBuy");
		GameObject inventory = Add<Animator> ("PanelInventoryCity", ui, "PanelInventoryCity").gameObject;
		mc.img_Inventory = new Image[6];
		mc.text_Inventory = new Text[6];
		// Six slots, each an image Empty0 to Empty5 with its count text Count0 to Count5.
		for (int i = 0; i < 6; i++) {
			mc.img_Inventory [i] = Add<Image> ("Empty" + i, inventory);
			mc.text_Inventory [i] = Label ("Count" + i, inventory);
		}
		GameObject cubemons = Add<Animator> ("PanelCubemons", ui, "PanelCubemons").gameObject;
		mc.Btn_cubemon = new Button[cubemonNames.Length];
		for (int i = 0; i < cubemonNames.Length; i++)
			mc.Btn_cubemon [i] = Btn (cubemonNames [i], cubemons, "ManagerCity.CubemonData " + i);
		mc.catchedText = Label ("Catched", cubemons);
		mc.hunterText = Label ("Hunter", cubemons);
		GameObject money = Add<Animator> ("PanelMoney", ui, "PanelMoney").gameObject;
		// Session.Click runs all three handlers in order: the video, then selecting shop item 5,
		// then confirming the buy.
		Btn ("ButtonVideo", money, "ManagerCity.VideoForCash", "ManagerCity.ShopBuy 5", "ManagerCity.ConfirmBuy");
		GameObject drink = Add<Animator> ("PanelDrink", ui, "PanelDrink").gameObject;
		mc.Btn_BuyDrink = Btn ("ButtonBuyDrink", drink, "ManagerCity.BuyDrinkCash");

		mc.panelItemFood = Item ("PanelItemFood", ui);
		mc.panelItemKey = Item ("PanelItemKey", ui);
		mc.panelItemCash = Item ("PanelItemCash", ui);
		mc.panelItemCubeballs = Item ("PanelItemCubeballs", ui);
		mc.panelExit = Obj ("PanelExit", ui);
		Btn ("Exit", mc.panelExit, "ManagerCity.Exit true");
		Btn ("Stay", mc.panelExit, "ManagerCity.Exit false");
		mc.panelTutorial = Obj ("PanelTutorial", ui);
		Label ("Text", mc.panelTutorial);
		mc.imgTutorial = Add<Image> ("Image", mc.panelTutorial);
		Btn ("Next", mc.panelTutorial, "ManagerCity.ContinueTutorial");
		mc.btn_CloseTutorial = Btn ("Close", mc.panelTutorial, "ManagerCity.Tutorial false").gameObject;
		// Four sprites Tutorial0 to Tutorial3, the same count as the four tutorial texts below.
		mc.spriteTutorial = Blanks ("Tutorial", 4);
		mc.textTutorial = new[] { "Walk the city to find cubemons", "Tap a cubemon and throw cubeballs to catch it", "Boxes and bags hide food, keys, cash and cubeballs", "Save your progress in the safe house" };
		mc.btn_Save = Btn ("ButtonSave", ui, "ManagerCity.SaveData").gameObject;
		mc.panelPlayerUnlocked = Obj ("PanelPlayerUnlocked", ui);
		mc.txt_PanelPlayerUnlocked = Label ("Title", mc.panelPlayerUnlocked);
		mc.img_Players = Add<Image> ("Player", mc.panelPlayerUnlocked);
		mc.txt_PlayersName = Label ("Name", mc.panelPlayerUnlocked);
		mc.btn_OpenBag = Btn ("OpenBag", mc.panelPlayerUnlocked, "ManagerCity.OpenBag").gameObject;
		mc.btn_ClosePanelPlayerUnlocked = Btn ("Close", mc.panelPlayerUnlocked, "ManagerCity.BUttonClosePanelPlayerUnlocked").gameObject;
		mc.spritePlayers = new[] { new Sprite { name = "Player 2" }, new Sprite { name = "Player 3" } };
		mc.spriteBags = Blanks ("Bag", 2);
		mc.panel_Dead = Obj ("PanelDead", ui);
		Btn ("Save", mc.panel_Dead, "ManagerCity.DeadSave");
		Btn ("NotSave", mc.panel_Dead, "ManagerCity.DeadNotSave");
		mc.panelVideo = Add<Image> ("PanelVideo", ui).gameObject;
		mc.textResult = Label ("TextResult", mc.panelVideo);
		// The city's video panel starts hidden.
		mc.panelVideo.SetActive (false);
	}

	/// <summary>
	/// Each prefab is built as a root object and passed to Host.Prefab once its components and
	/// fields are set.
	/// </summary>
	static void BuildPrefabs (ManagerCity mc) {
		string[] types = { "Fire", "Water", "Earth", "Air" };
		mc.cubemons = new GameObject[cubemonNames.Length];
		for (int i = 0; i < cubemonNames.Length; i++) {
			GameObject cubemon = Obj (cubemonNames [i], null);
			cubemon.AddComponent<Collider> ();
			cubemon.AddComponent<Rigidbody> ();
			// Animator and AudioSource are added before Pixelmon because its Awake fetches both.
			cubemon.AddComponent<Animator> ();
			cubemon.AddComponent<AudioSource> ();
			Pixelmon pixelmon = cubemon.AddComponent<Pixelmon> ();
			// Index 0 is the idle clip and 1 the cry, as PlaySound picks them.
			pixelmon.cries = new[] { Clip ("Idle"), Clip ("Cry") };
			// Stats rise or fall with the index; for i = 0 to 3, strength is 40, 50, 60, 70,
			// resistance 60, 55, 50, 45, attack 30, 45, 60, 75, and weight 20, 27, 34, 41.
			pixelmon.strength = 40 + 10 * i;
			pixelmon.resistance = 60 - 5 * i;
			pixelmon.attack = 30 + 15 * i;
			pixelmon.weight = 20 + 7 * i;
			// i % 4 gives Fire, Water, Earth and Air for the four cubemons.
			pixelmon.typeAttack = types [i % types.Length];
			Add<Collider> ("ColliderCatch", cubemon, "EnemyColliderCatch");
			Add<Collider> ("Collider", cubemon, "EnemyCollider");
			mc.cubemons [i] = Prefab (cubemon);
		}
		// Percentages per ball; the integer division below truncates, so 80 and 90 end up with the
		// same threshold.
		int[] catchChances = { 50, 65, 80, 90 };
		// One array is shared by every cubeball prefab.
		Material[] rays = { new Material (), new Material (), new Material (), new Material () };
		// These six effects are created once and referenced by all four balls; burst also gets
		// Sparks and Smoke children.
		GameObject ray = Effect ("Ray"), open = Effect ("Open"), beam = Effect ("Beam"), cloud = Effect ("Cloud"), star = Effect ("Star"), burst = Effect ("Burst");
		Add<ParticleSystem> ("Sparks", burst);
		Add<ParticleSystem> ("Smoke", burst);
		mc.pokeball = new GameObject[catchChances.Length];
		for (int j = 0; j < catchChances.Length; j++) {
			GameObject ball = Obj ("Cubeball" + j, null);
			ball.AddComponent<Rigidbody> ();
			ball.AddComponent<SphereCollider> ().isTrigger = true;
			ball.AddComponent<Animation> ();
			ball.AddComponent<MeshRenderer> ().material = new Material ();
			Add<MeshRenderer> ("Center", ball, "BtnCtroPokeball").material = new Material ();
			PocketBall pocketBall = ball.AddComponent<PocketBall> ();
			pocketBall.numReg = j;
			// A roll of 0 to 4 catches when it is at most maxRandomCatch: 40, 60, 80 and 80 %.
			pocketBall.maxRandomCatch = catchChances [j] * 5 / 100 - 1;
			pocketBall.particle = ray;
			pocketBall.particle1 = open;
			pocketBall.particle2 = beam;
			pocketBall.cloud = cloud;
			pocketBall.star = star;
			pocketBall.efect = burst;
			pocketBall.materialRay = rays;
			pocketBall.animOpen = "Open";
			pocketBall.animCatch = "Catch";
			pocketBall.animCatchYes = "CatchYes";
			mc.pokeball [j] = Prefab (ball);
		}
		mc.effect = Prefab (Effect ("Appear"));
		mc.bigEffect = Prefab (Effect ("BigAppear"));
		// Each box: its kind (0 food, 1 keys, 2 cash, 3 cubeballs) and the food item or the amount.
		int[,] boxes = { { 0, 0 }, { 1, 2 }, { 2, 100 }, { 3, 2 } };
		// GetLength (0) counts the four rows, so there is one box prefab per row.
		mc.box = new GameObject[boxes.GetLength (0)];
		for (int b = 0; b < mc.box.Length; b++) {
			Box box = Add<Box> ("Box" + b, null, "Box");
			box.gameObject.AddComponent<Collider> ().isTrigger = true;
			box.tipeItem = boxes [b, 0];
			// For example, row 2 makes a cash box worth 100; Box destroys itself after giving the
			// reward.
			box.valor = boxes [b, 1];
			mc.box [b] = Prefab (box.gameObject);
		}
		// Registered after the loop; the ball prefabs already hold references to these same
		// objects.
		foreach (GameObject prefab in new[] { ray, open, beam, cloud, star, burst })
			Prefab (prefab);
	}

	/// <summary>
	/// The tag is set in the initializer; without a parent the object is a scene root.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, string tag = "Untagged") {
		GameObject g = new GameObject (name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static GameObject At (string name, GameObject parent, float x, float y, float z, string tag = "Untagged") {
		GameObject g = Obj (name, parent, tag);
		// position is the world position, so the coordinates hold whatever the parent's placement.
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// Makes a new object carrying one component T and returns that component.
	/// </summary>
	static T Add<T> (string name, GameObject parent, string tag = "Untagged") where T : Component, new () => Obj (name, parent, tag).AddComponent<T> ();

	static Text Label (string name, GameObject parent, string tag = "Untagged") => Add<Text> (name, parent, tag);

	/// <summary>
	/// Every button gets an Image for its sprite; only buttons given handlers enter wiring, keyed
	/// by the first handler.
	/// </summary>
	static Button Btn (string name, GameObject parent, params string[] handlers) {
		Button button = Add<Button> (name, parent);
		button.gameObject.AddComponent<Image> ();
		if (handlers.Length > 0) wiring.Add (new KeyValuePair<GameObject, string[]> (button.gameObject, handlers));
		return button;
	}

	/// <summary>
	/// One button per price, so the array's order is the shop's item indices.
	/// </summary>
	static GameObject[] ShopButtons (string manager, GameObject shop, params int[] prices) {
		GameObject[] buttons = new GameObject[prices.Length];
		for (int i = 0; i < prices.Length; i++) {
			buttons [i] = Btn ("ShopItem" + i, shop, manager + ".ShopBuy " + i).gameObject;
			buttons [i].AddComponent<ButtonBuy> ().valor = prices [i];
		}
		return buttons;
	}

	static GameObject Item (string name, GameObject parent) {
		GameObject item = Add<Image> (name, parent).gameObject;
		item.AddComponent<Animation> ();
		return item;
	}

	static GameObject Effect (string name) {
		GameObject effect = Obj (name, null);
		effect.AddComponent<ParticleSystem> ();
		effect.AddComponent<Renderer> ();
		return effect;
	}

	/// <summary>
	/// Returns the same object, so callers can store it in a field in one step.
	/// </summary>
	static GameObject Prefab (GameObject prefab) {
		Host.Prefab (prefab);
		return prefab;
	}

	/// <summary>
	/// Names are the prefix plus the index, for example Blanks ("Tutorial", 4) gives Tutorial0 to
	/// Tutorial3.
	/// </summary>
	static Sprite[] Blanks (string name, int count) {
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites [i] = new Sprite { name = name + i };
		return sprites;
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };
}
