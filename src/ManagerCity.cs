/*
 * Runs the city scene. At start it restores saved counts and settings from PlayerPrefs, places the
 * player at the safe house, and spawns creatures and boxes at tagged points. Each frame it adds to
 * the total play time, which widens the spawn interval, and it pushes the panel visibility flags
 * into their Animators and refreshes the counters and side-menu buttons. Button handlers flip
 * those flags or spend cash and items, while pickup coroutines play an animation, wait, then add
 * to a count. Ad callbacks set videoCompleted, and follow-up coroutines read it to grant cash or
 * to call SaveData, which writes everything back and loads the "Marquesina" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ManagerCity : MonoBehaviour {
	public GameObject exit;
	public AudioSource audioSource;
	public AudioSource audioButton;
	public AudioSource audioEat;
	public AudioSource audioDrink;
	public AudioSource audioBuy;
	public AudioSource audioItem;
	public AudioClip soundItemFood;
	public AudioClip soundItemCash;
	public AudioClip soundItemKeys;
	public AudioClip soundItemCubeballs;
	public AudioClip soundBackgroundCity;
	public AudioClip soundBackgroundCatch;
	public AudioClip soundBag;
	public AudioClip soundGarbage;
	public AudioSource soundATM;
	public bool music;
	public bool sound;
	public static ManagerCity managerCity;
	public ManagerCatch managerCatch;
	public GameObject sceneCity;
	public GameObject sceneCatch;
	public GameObject sceneCubemon;

	public GameObject player;
	public GameObject infoKey;
	public GameObject infoCash;
	public GameObject health;
	public GameObject effect;
	public GameObject bigEffect;
	public GameObject panelPlayerUnlocked;
	public GameObject healthBar;

	public Text infoKeyText;
	public Text infoCashText;
	public Text infoCashTextShop;
	private Transform safePos;
	public GameObject btn_Save;
	/// <summary>
	/// Spawn points found by tag in Start; an index here is the same index in pointsInUse and
	/// pixelInUse.
	/// </summary>
	private GameObject[] pointsCreatePixelmon;
	private GameObject[] pointsCreateBox;
	public GameObject[] box;
	public GameObject[] bag;
	public GameObject[] items;
	public int[] cantItems;
	/// <summary>
	/// Per spawn point, true once UbicarPixelmon has reserved it for a creature.
	/// </summary>
	public bool[] pointsInUse;
	/// <summary>
	/// Per spawn point, the index into cubemons of the creature placed there.
	/// </summary>
	public int[] pixelInUse;
	public GameObject[] pokeball;
	public GameObject pokeballInUse;
	public int[] cantPokeball;
	/// <summary>
	/// Spawn point index picked by UbicarPixelmon and read right after it by CreatePixelmon.
	/// </summary>
	private int pointUse;
	[SerializeField]
	public GameObject[] cubemons;
	private int numPixelmon;
	private int numPointCatch;
	private Button btn_Gps;
	private GameObject Btn_Personaje;
	private GameObject Btn_Camara;
	public Camera mainCameraCity, zoomCamera,mainCameraCatch;
	[SerializeField]
	private Camera mapCamera;
	private bool camActive;
	/// <summary>
	/// Seconds left before the next timed spawn; it counts down in Update only while
	/// contPixEnPantalla is below maxCubemons.
	/// </summary>
	private float tiempo;
	[SerializeField]
	private float t1 = 5;
	private float t2 = 30;
	private bool vuelvo;
	private bool comeDeath;
	private bool activateScenes;
	public int contPixEnPantalla;
	/// <summary>
	/// Cap on creatures counted by contPixEnPantalla for timed spawning; Update lowers it to 4 once
	/// play time reaches 4800 seconds.
	/// </summary>
	private int maxCubemons = 5;
	/// <summary>
	/// Play time in seconds, loaded from "TotalTime"; a value of 0 after loading is how Start
	/// recognises a first game.
	/// </summary>
	public float totalTimeGame = 0;


	//Panels
	private Animator animPanelMenu;
	private Animator animPanelShop;
	private Animator animPanelBuy;
	private Animator animPanelInventory;
	private Animator animPanelCubemons;
	private Animator animPanelMoney;
	private Animator animPanelDrink;
	private bool inMenu;
	private bool showPanelShop;
	private bool showPanelBuy;
	private bool showPanelInventory;
	private bool showPanelCubemons;
	private bool showPanelMoney;
	private bool showPanelDrink;
	public bool lateralShow;
	public Animator menuLateral;
	public Animation[] animBtn_MenuLateral;
	public GameObject panelItemFood;
	public GameObject panelItemKey;
	public GameObject panelItemCash;
	public GameObject panelItemCubeballs;
	public GameObject imageKey;
	public GameObject imageCash;
	public GameObject imageBtn_Menu;
	public GameObject panelExit;
	public GameObject panelTutorial;
	public GameObject btn_MenuLateral;
	public GameObject btn_CloseTutorial;
	public Sprite[] spriteTutorial;
	public Sprite[] spritePlayers;
	public Sprite[] spriteBags;
	public Image img_Players;
	public Text txt_PlayersName;
	public Text txt_PanelPlayerUnlocked;
	public GameObject btn_OpenBag;
	public GameObject btn_ClosePanelPlayerUnlocked;
	public Image imgTutorial;
	public string[]textTutorial;
	private int posTutorial;

	//Buttons
	private Button btn_Menu;
	private Button btn_Close;
	private Button btn_MenuLateralOpen;
	public Button btn_Music;
	public Button btn_Sound;
	public Sprite imgBtnSoundOn;
	public Sprite imgBtnSoundOff;
	public Sprite imgBtnMusicOn;
	public Sprite imgBtnMusicOff;
	public Button[] Btn_MenuLateral;

	//Data
	public int cantKey;// llaves
	public int cantCash;// $
	public int numberPixel;
	public int numberPoint;

	//FPS
	private float deltaTime;
	public Text fpsText;

	//Shop-Buy
	//cubeball - key - BlockyCash
	//Item - 0 - 1 - 2 - 3 - 4 - 5
	private int tipeBuy;
	public Sprite[] btn_ShopImage;
	public Image shopImage;
	public Text tittleShop;
	public Text descriptionShop;
	public Image image_ConfirmBuy;
	public Text text_confirmBuy;
	public Sprite sprite_videoShop;
	public Button Btn_ConfirmBuy;
	public Button Btn_BuyDrink;
	public GameObject[]btn_ShopBuy;
	public GameObject btn_Cash;

	//panelInventory
	public Image[] img_Inventory;
	public Text[] text_Inventory;


	//panelCubemons
	public Button[] Btn_cubemon;
	/// <summary>
	/// Per creature button, 1 if its "CubemonUnlocked" key was saved as 1 and 0 otherwise; filled
	/// by RecoverData.
	/// </summary>
	public int[] cubemonUnlocked;
	public int cubemonsCatched;
	public Text catchedText;
	public Text hunterText;

	//panelCubemonData
	public Text tittleSceneCubemon;
	public Transform pointInstance;
	private GameObject cubeData;
	private Transform mainCameraPos;
	public bool animStateCubedata;
	public GameObject panel_Dead;

	//Lists
	public ArrayList listCubemonCatched;
	public ArrayList listPlayersUnlocked;

	public Text datos;
	public Text titleCubemonData;
	public Ads ads;
	public Text textResult;
	public GameObject panelVideo;
	/// <summary>
	/// Set by an ad callback only when the video finished; the result coroutines clear it once the
	/// reward is applied.
	/// </summary>
	private bool videoCompleted;

	/// <summary>
	/// Starts from ads.totalHunter; SaveData stores it and submits a score only when it has grown
	/// past that total.
	/// </summary>
	public int hunter;


	//Value of items
	private int burgerValue = 9;
	private int chickenValue = 10;
	private int pizzaValue = 7;
	private int hotdogValue = 5;
	private int bananaValue = 12;
	private int drinkValue = 50;

	void Awake () {
		// Looked up in Awake so the cash button is found before any Start runs.
		btn_Cash = GameObject.FindGameObjectWithTag ("Btn_Cash");
	}

	void Start () {
		posTutorial = 0;
		panelTutorial.SetActive (false);
		panelExit.SetActive (false);
		panelItemCubeballs.GetComponent<Image> ().enabled = false;
		panelItemKey.GetComponent<Image> ().enabled = false;
		panelItemCash.GetComponent<Image> ().enabled = false;
		panelItemFood.GetComponent<Image> ().enabled = false;
		panelPlayerUnlocked.SetActive (false);
		panel_Dead.SetActive (false);
		cubemonsCatched = 0;
		listCubemonCatched = new ArrayList ();
		listPlayersUnlocked = new ArrayList ();

		// Sized from the creature buttons before RecoverData fills it; the array must exist first
		// or RecoverData fails.
		cubemonUnlocked = new int[Btn_cubemon.Length];
		managerCatch.bc.StopCamera ();
		// FindGameObjectWithTag only finds active objects, so both scene roots must be found
		// before the catch root is switched off.
		sceneCity = GameObject.FindGameObjectWithTag ("SceneCity");
		sceneCatch = GameObject.FindGameObjectWithTag ("SceneCatch");
		sceneCity.SetActive (true);
		sceneCatch.SetActive (false);

		//Info Pantalla principal - consola 
		infoKeyText = GameObject.FindGameObjectWithTag ("TextKey").GetComponent<Text> ();
		infoCashText = GameObject.FindGameObjectWithTag ("TextCash").GetComponent<Text> ();
		infoCashTextShop = GameObject.FindGameObjectWithTag ("TextCashShop").GetComponent<Text> ();

		//panel
		inMenu = false;
		lateralShow = false;
		animPanelMenu = GameObject.FindGameObjectWithTag ("PanelMenu").GetComponent<Animator> ();
		menuLateral = GameObject.FindGameObjectWithTag ("MenuLateral").GetComponent<Animator> ();
		animPanelShop = GameObject.FindGameObjectWithTag ("PanelShopCity").GetComponent<Animator> ();
		animPanelBuy = GameObject.FindGameObjectWithTag ("PanelBuyCity").GetComponent<Animator> ();
		animPanelInventory = GameObject.FindGameObjectWithTag ("PanelInventoryCity").GetComponent<Animator> ();
		animPanelCubemons = GameObject.FindGameObjectWithTag ("PanelCubemons").GetComponent<Animator> ();
		animPanelMoney = GameObject.FindGameObjectWithTag ("PanelMoney").GetComponent<Animator> ();
		animPanelDrink = GameObject.FindGameObjectWithTag ("PanelDrink").GetComponent<Animator> ();
		showPanelShop = false;
		showPanelBuy = false;
		showPanelInventory = false;
		showPanelCubemons = false;
		showPanelMoney = false;
		showPanelDrink = false;
		btn_MenuLateralOpen = GameObject.FindGameObjectWithTag ("Btn_MenuLateral").GetComponent<Button> ();
		btn_MenuLateral = GameObject.FindGameObjectWithTag ("Btn_MenuLateral");
		btn_MenuLateralOpen.interactable = true;
		btn_MenuLateralOpen.GetComponentInParent<Image> ().enabled = true;
		//panelCubemonData
		animStateCubedata = false;

		//Cubeballs Inicialitation
		cantPokeball = new int[pokeball.Length];
		cantItems = new int[6];


		//CameraMapear ubicar mascotas
		zoomCamera = GameObject.FindGameObjectWithTag ("ZoomCamera").GetComponent<Camera>();
		zoomCamera.enabled=false;
		vuelvo = false;

		//Cronómetro Generar aleatoriamente mascotas 
		tiempo = Random.Range(0, 30);

		//Creacion de Mascotas
		contPixEnPantalla = 0;

		//Botones
		btn_Gps = GameObject.FindGameObjectWithTag ("Btn_Gps").GetComponent<Button> ();
		btn_Menu = GameObject.FindGameObjectWithTag ("btn_Menu").GetComponent<Button> ();
		Btn_Personaje = GameObject.FindGameObjectWithTag ("Btn_Personaje");
		Btn_Camara = GameObject.FindGameObjectWithTag ("Btn_Camara");

		//Encontrar Puntos creadores de pixelmon 
		pointsCreatePixelmon = GameObject.FindGameObjectsWithTag ("PointCreate");
		pointsCreateBox = GameObject.FindGameObjectsWithTag ("PointBox");

		//Camara del mapa
		camActive = true;
		mainCameraCity.enabled = true;
		mainCameraCatch.enabled = false;
		mapCamera.enabled = false;

		//areglos cubemons por pagina
		pointsInUse = new bool[pointsCreatePixelmon.Length];
		pixelInUse = new int[pointsCreatePixelmon.Length];

		player = GameObject.FindGameObjectWithTag ("Player");
		//encontrar safehouse ,Posicionar personaje en punto de partida 
		safePos= GameObject.FindGameObjectWithTag ("SafeHouse").GetComponent<Transform> ();
		player.transform.position=safePos.position;
		// The player's world rotation is set from the safe house's local Euler angles.
		player.transform.eulerAngles = new Vector3(safePos.transform.localEulerAngles.x,
			safePos.transform.localEulerAngles.y,
			safePos.transform.localEulerAngles.z);

		for(int p=0;p<pointsCreatePixelmon.Length;p++)
		{
			pointsInUse [p] = false;
		}

		// Player numbers start at 2, so p runs from 2 to bag.Length+1; with 3 bags it checks 2, 3
		// and 4. Each bag whose player was already unlocked is destroyed, so it does not appear
		// again.
		bag = GameObject.FindGameObjectsWithTag ("Bag");
		for (int p = 2; p < bag.Length+2; p++) 
		{
			if (PlayerPrefs.GetInt ("UnlockedPlayer" + p) == 1) 
			{
				for (int b = 0; b < bag.Length; b++)
				{
					if (bag [b].GetComponent<UnlockedPlayers> ().numPlayer == p) {
						// Destroy takes effect at the end of the frame, so the remaining bag[b]
						// entries can still be read in this loop.
						Destroy (bag [b]);
					}
				}
			}
		}

		// Must run after the arrays above are allocated and before the checks below that read
		// totalTimeGame and cantItems.
		RecoverData ();
		if (totalTimeGame == 0)
		{
			// The close button stays hidden until ContinueTutorial reaches the last page.
			btn_CloseTutorial.SetActive (false);
			posTutorial = 0;
			Tutorial (true);
		}

		// Spawns one creature at once and resets the timer to a random value in [t1, t2]; each box
		// point then gets a box with a one in two chance.
		CreatePixelmon ();
		CreateBox ();
		comeDeath = false;
		Btn_MenuLateral [0].GetComponentInChildren<Text> ().text = "x " + cantItems[0];
		Btn_MenuLateral [1].GetComponentInChildren<Text> ().text = "x " + cantItems[1];
		Btn_MenuLateral [2].GetComponentInChildren<Text> ().text = "x " + cantItems[2];
		Btn_MenuLateral [3].GetComponentInChildren<Text> ().text = "x " + cantItems[3];
		Btn_MenuLateral [4].GetComponentInChildren<Text> ().text = "x " + cantItems[4];
		Btn_MenuLateral [5].GetComponentInChildren<Text> ().text = "x " + cantItems[5];

		btn_Save.SetActive (false);
		sceneCubemon.SetActive (false);


		// The ad object is found here, so handlers that use ads must not run before Start.
		ads = GameObject.FindGameObjectWithTag ("Ads").GetComponent<Ads> ();
		ads.bannerView.Hide ();

		hunter = ads.totalHunter;
	}

	void Update () {
		totalTimeGame = totalTimeGame + Time.deltaTime;

		// Spawn interval bounds by play time: up to 600 s the serialized t1 and 30; (600, 1200]
		// gives 20–60; (1200, 2400) gives 30–90; from 2400 it is 50–120, and from 4800 the cap
		// also drops to 4.
		if(totalTimeGame>600 &totalTimeGame<=1200)
		{
			t1 = 20;
			t2 = 60;
		}
		if (totalTimeGame > 1200 & totalTimeGame < 2400) 
		{
			t1 = 30;
			t2 = 90;
		}
		if (totalTimeGame >= 2400 & totalTimeGame < 4800) 
		{
			t1 = 50;
			t2 = 120;
		}
		if (totalTimeGame >= 4800) 
		{
			t1 = 50;
			t2 = 120;
			maxCubemons = 4;
		}

		catchedText.text = "Catched\n" + cubemonsCatched+"/"+cubemons.Length;
		hunterText.text = "Hunter\n" + hunter.ToString ();

		// Smoothed frame time: each frame moves 10% of the way toward the latest delta, e.g. 0.02
		// + (0.03 − 0.02) × 0.1 = 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		// Panel state lives only in the show* flags; while the city root is active they are copied
		// to the Animators every frame, so handlers only need to flip a flag.
		if (sceneCity.activeInHierarchy) 
		{
			imgTutorial.sprite = spriteTutorial [posTutorial];
			panelTutorial.GetComponentInChildren<Text> ().text = textTutorial [posTutorial];
			animPanelShop.SetBool ("Show", showPanelShop);
			animPanelBuy.SetBool ("Show", showPanelBuy);
			menuLateral.SetBool ("Show", lateralShow);
			animPanelMenu.SetBool ("MenuOn", inMenu);
			animPanelCubemons.SetBool ("Show", showPanelCubemons);
			animPanelInventory.SetBool ("Show", showPanelInventory);
			animPanelMoney.SetBool ("Show", showPanelMoney);
			animPanelDrink.SetBool ("Show", showPanelDrink);
			// At the cap the countdown freezes; e.g. with 5 of 5 on screen, tiempo keeps its value
			// until the count drops.
			if (contPixEnPantalla < maxCubemons)
			{
				tiempo = tiempo - Time.deltaTime;
				if (tiempo < 0)
					CreatePixelmon ();
			}

			infoKeyText.text = "X " + cantKey.ToString ();
			infoCashText.text = infoCashTextShop.text = "$" + cantCash.ToString ();

			// Counts are redrawn every frame, so any code that changes cantItems shows up here
			// without further calls.
			Btn_MenuLateral [0].GetComponentInChildren<Text> ().text = "x " + cantItems[0];
			Btn_MenuLateral [1].GetComponentInChildren<Text> ().text = "x " + cantItems[1];
			Btn_MenuLateral [2].GetComponentInChildren<Text> ().text = "x " + cantItems[2];
			Btn_MenuLateral [3].GetComponentInChildren<Text> ().text = "x " + cantItems[3];
			Btn_MenuLateral [4].GetComponentInChildren<Text> ().text = "x " + cantItems[4];
			Btn_MenuLateral [5].GetComponentInChildren<Text> ().text = "x " + cantItems[5];
			// A zero count disables the button and tints it black, which keeps the eat and drink
			// handlers from taking a count below zero through the UI.
			if (cantItems [0] == 0)
			{
				Btn_MenuLateral[0].interactable = false;
				Btn_MenuLateral[0].GetComponent<Image> ().color = new Color (0f, 0f,0f,1f);
			} 
			else 
			{
				Btn_MenuLateral[0].interactable = true;
				Btn_MenuLateral[0].GetComponent<Image> ().color = new Color (1f, 1f,1f,1f);
			}
			if (cantItems [1] == 0)
			{
				Btn_MenuLateral[1].interactable = false;
				Btn_MenuLateral[1].GetComponent<Image> ().color = new Color (0f, 0f,0f,1f);
			} 
			else 
			{
				Btn_MenuLateral[1].interactable = true;
				Btn_MenuLateral[1].GetComponent<Image> ().color = new Color (1f, 1f,1f,1f);
			}
			if (cantItems [2] == 0)
			{
				Btn_MenuLateral[2].interactable = false;
				Btn_MenuLateral[2].GetComponent<Image> ().color = new Color (0f, 0f,0f,1f);
			} 
			else 
			{
				Btn_MenuLateral[2].interactable = true;
				Btn_MenuLateral[2].GetComponent<Image> ().color = new Color (1f, 1f,1f,1f);
			}
			if (cantItems [3] == 0)
			{
				Btn_MenuLateral[3].interactable = false;
				Btn_MenuLateral[3].GetComponent<Image> ().color = new Color (0f, 0f,0f,1f);
			} 
			else 
			{
				Btn_MenuLateral[3].interactable = true;
				Btn_MenuLateral[3].GetComponent<Image> ().color = new Color (1f, 1f,1f,1f);
			}
			if (cantItems [4] == 0)
			{
				Btn_MenuLateral[4].interactable = false;
				Btn_MenuLateral[4].GetComponent<Image> ().color = new Color (0f, 0f,0f,1f);
			} 
			else 
			{
				Btn_MenuLateral[4].interactable = true;
				Btn_MenuLateral[4].GetComponent<Image> ().color = new Color (1f, 1f,1f,1f);
			}
			if (cantItems [5] == 0)
			{
				Btn_MenuLateral[5].interactable = false;
				Btn_MenuLateral[5].GetComponent<Image> ().color = new Color (0f, 0f,0f,1f);
			} 
			else 
			{
				Btn_MenuLateral[5].interactable = true;
				Btn_MenuLateral[5].GetComponent<Image> ().color = new Color (1f, 1f,1f,1f);
			}
		}
		//panelCubemonData
		if(animStateCubedata)
		{
			StartCoroutine (AnimCubemonData ());
		}
	}
		
	/// <summary>
	/// Chooses a random creature, reserves a free point, and spawns the creature with two effects,
	/// all parented under the city root so they hide with it.
	/// </summary>
	public void CreatePixelmon()
	{
		int a=Random.Range(0,cubemons.Length);
		GameObject pixel = cubemons [a];
		// The index and point are written to the prefab's component before Instantiate rather than
		// to the spawned object.
		pixel.GetComponent<Pixelmon> ().numPixel = a;
		UbicarPixelmon ();
		pixelInUse[pointUse]=a;
		GameObject point=pointsCreatePixelmon[pointUse];
		pixel.GetComponent<Pixelmon>().numPoint=pointUse;
		// The point keeps its Y and Z angles but takes the prefab's local X angle, and the spawn
		// uses the point's resulting rotation.
		point.transform.eulerAngles=new Vector3(pixel.transform.localEulerAngles.x,
			point.transform.localEulerAngles.y,
			point.transform.localEulerAngles.z);
		GameObject pix=Instantiate(pixel,point.transform.position,Quaternion.Euler(point.transform.eulerAngles)) as GameObject;
		pix.transform.parent=sceneCity.transform;
		GameObject part=Instantiate(effect,point.transform.position,Quaternion.Euler(point.transform.eulerAngles)) as GameObject;
		part.transform.parent=sceneCity.transform;
		GameObject bigpart=Instantiate(bigEffect,point.transform.position,Quaternion.Euler(point.transform.eulerAngles)) as GameObject;
		bigpart.transform.parent=sceneCity.transform;
		// Counts toward maxCubemons and draws the next timed spawn delay from [t1, t2].
		contPixEnPantalla++;
		tiempo = Random.Range(t1,t2);
	}
	public void CreateBox()
	{
		for (int c = 0; c < pointsCreateBox.Length; c++)
		{
			// Random.Range with ints excludes the upper bound, so x is 0 or 1: each box point gets
			// a box half the time.
			int x=Random.Range(0,2);
			if (x == 1) 
			{
				int a = Random.Range (0, box.Length);
				GameObject newBox = Instantiate (box [a], pointsCreateBox [c].transform.position, Quaternion.Euler(pointsCreateBox [c].transform.eulerAngles)) as GameObject;
				newBox.transform.parent=sceneCity.transform;
			}
		}

	}
	/// <summary>
	/// Toggles between the city camera and the map camera; the HUD buttons, counters and health are
	/// shown only while the city camera is on.
	/// </summary>
	public void Map()
	{
		camActive = !camActive;
		mainCameraCity.enabled=camActive;
		mapCamera.enabled=!camActive;
		Btn_Camara.SetActive (camActive);
		Btn_Personaje.SetActive (camActive);
		btn_Menu.interactable = camActive;
		btn_Menu.GetComponentInParent<Image>().enabled=camActive;
		btn_MenuLateralOpen.interactable = camActive;
		btn_MenuLateralOpen.GetComponentInParent<Image>().enabled=camActive;
		infoKey.SetActive (camActive);
		infoCash.SetActive (camActive);
		health.SetActive (camActive);
		player.GetComponent<PlayerController> ().sound.Stop ();
		PlaySound ();
	}
	/// <summary>
	/// Draws random point indices until it finds one whose flag is false, then reserves it. There
	/// must be at least one free point, because the loop only ends when it draws one.
	/// </summary>
	private void UbicarPixelmon()
	{
		pointUse= Random.Range(0,pointsCreatePixelmon.Length);
		while(pointsInUse[pointUse])
		{
			pointUse= Random.Range(0,pointsCreatePixelmon.Length);
		}
		pointsInUse[pointUse] = true;
	}
	public void Death()
	{
		panel_Dead.SetActive (true);
	}
	/// <summary>
	/// Puts creature numberPixel back at point numberPoint as those fields stand. Unlike
	/// CreatePixelmon, it reserves no new point, adds no effects and leaves contPixEnPantalla
	/// unchanged.
	/// </summary>
	public void BackWithoutCatch()
	{
		GameObject pixel = cubemons [numberPixel];
		pixel.GetComponent<Pixelmon> ().numPixel = numberPixel;
		pixelInUse[numberPoint]=numberPixel;
		GameObject point=pointsCreatePixelmon[numberPoint];
		pixel.GetComponent<Pixelmon>().numPoint=numberPoint;
		point.transform.eulerAngles=new Vector3(pixel.transform.localEulerAngles.x,
			point.transform.localEulerAngles.y,
			point.transform.localEulerAngles.z);
		GameObject pix=Instantiate(pixel,point.transform.position,Quaternion.Euler(point.transform.eulerAngles)) as GameObject;
		pix.transform.parent=sceneCity.transform;
	}
	/// <summary>
	/// Writes keys, cash, health, cubeball and item counts, unlock flags, play time and sound
	/// settings to PlayerPrefs, then leaves for the "Marquesina" scene.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetInt ("Keys", cantKey);
		PlayerPrefs.SetInt ("Cash", cantCash);
		PlayerPrefs.SetFloat ("Healt", player.GetComponent<PlayerController> ().curHealth);
		for (int c = 0; c < cantPokeball.Length; c++) 
		{
			PlayerPrefs.SetInt ("Cubeballs" + c, cantPokeball [c]);
		}
		for (int c = 0; c < cantItems.Length; c++) 
		{
			PlayerPrefs.SetInt ("Item" + c, cantItems [c]);
		}
		// Unlock keys are only ever set to 1 here; nothing in this method clears an earlier
		// unlock.
		foreach (int number in listCubemonCatched)
		{
			PlayerPrefs.SetInt ("CubemonUnlocked" + number, 1);
		}
		foreach (int number in listPlayersUnlocked)
		{
			PlayerPrefs.SetInt ("UnlockedPlayer" + number, 1);
		}

		btn_Save.SetActive (false);
		PlayerPrefs.SetFloat ("TotalTime",totalTimeGame);
		if (music) {
			PlayerPrefs.SetInt ("Music", 1);
		} else {
			PlayerPrefs.SetInt ("Music", 0);
		}
		if (sound) {
			PlayerPrefs.SetInt ("Sound", 1);
		} else {
			PlayerPrefs.SetInt ("Sound", 0);
		}
		// The hunter total is stored and submitted only when it beats the stored best.
		if (hunter > ads.totalHunter) 
		{
			ads.totalHunter = hunter;
			PlayerPrefs.SetInt ("TotalHunter", hunter);
			ads.AddScore ();
		}

		ads.AchievementsControl (cubemonsCatched);
		// Loading the scene ends this city session, so this method is also the exit path after a
		// finished save video.
		SceneManager.LoadScene ("Marquesina");
	}
	/// <summary>
	/// Loads saved state into the fields; PlayerPrefs returns 0 for a missing key, so a first run
	/// starts with no music, no sound and zero counts.
	/// </summary>
	public void RecoverData()
	{
		totalTimeGame= PlayerPrefs.GetFloat ("TotalTime");


		// Background music starts only if it was saved as on.
		int a = PlayerPrefs.GetInt ("Music");
		if (a == 1) {
			music = true;
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOn;
			audioSource.clip = soundBackgroundCity;
			audioSource.Play ();
		} else {
			music = false;
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOff;
		}

		a = PlayerPrefs.GetInt ("Sound");
		if (a == 1) 
		{
			sound = true;
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOn;
		} else {
			sound = false;
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOff;
		}

		cantKey = PlayerPrefs.GetInt ("Keys");
		cantCash = PlayerPrefs.GetInt ("Cash");
		for (int c = 0; c < cantPokeball.Length; c++) 
		{
			cantPokeball [c] = PlayerPrefs.GetInt ("Cubeballs" + c);
		}
		for (int c = 0; c < cantItems.Length; c++) 
		{
			cantItems [c] = PlayerPrefs.GetInt ("Item" + c);
		}
		// The caught total is recounted from the saved flags; each 1 enables that creature's
		// button and adds one.
		cubemonsCatched = 0;
		for (int c = 0; c < Btn_cubemon.Length; c++) 
		{
			cubemonUnlocked [c]= PlayerPrefs.GetInt ("CubemonUnlocked" + c );
			if (cubemonUnlocked [c] == 0) 
			{
				Btn_cubemon [c].interactable = false;
			}
			else 
			{
				Btn_cubemon [c].interactable = true;
				cubemonsCatched++;
			}
		}


	}
	/// <summary>
	/// Slots 0–3 show the cubeball counts, slot 4 keys and slot 5 cash; the slot image is enabled
	/// only when its count is zero. cantPokeball needs at least four entries, and text_Inventory
	/// must be as long as img_Inventory.
	/// </summary>
	public void Inventory()
	{
		for (int p = 0; p < img_Inventory.Length; p++)
		{
			if (p < 4) {
				if (cantPokeball [p] > 0) {
					img_Inventory [p].enabled = false;
				} else {
					img_Inventory [p].enabled = true;
				}
				text_Inventory [p].text = " X " + cantPokeball [p].ToString ();
			}
			if (p == 4) {
				if (cantKey > 0) {
					img_Inventory [p].enabled = false;
				} else {
					img_Inventory [p].enabled = true;
				}
				text_Inventory [p].text = " X " + cantKey.ToString ();
			}
			if (p == 5) {
				if (cantCash > 0) {
					img_Inventory [p].enabled = false;
				} else {
					img_Inventory [p].enabled = true;
				}
				text_Inventory [p].text = " X " + cantCash.ToString ();
			}
		}
	}
	/// <summary>
	/// Shows the item's side-menu sprite, animates, and adds one to cantItems[item] only after 0.9
	/// s, so the counter updates after the animation.
	/// </summary>
	public IEnumerator ItemFood(int item)
	{
		panelItemFood.GetComponent<Image> ().sprite = Btn_MenuLateral [item].GetComponent<Image>().sprite;
		panelItemFood.GetComponent<Image> ().enabled = true;
		panelItemFood.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.9f);
		if (sound)
		{
			audioItem.clip = soundItemFood;
			audioItem.Play ();
		}
		panelItemFood.GetComponent<Image> ().enabled = false;
		btn_MenuLateral.GetComponent<Animation> ().Play ();
		cantItems [item]++;
		yield return 0;
	}
	/// <summary>
	/// The keys are added after 0.9 s plus 0.2 s, once the key icon animation has started.
	/// </summary>
	public IEnumerator ItemKey(int valor)
	{
		panelItemKey.GetComponent<Image> ().enabled = true;
		panelItemKey.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.9f);
		if (sound)
		{
			audioItem.clip = soundItemKeys;
			audioItem.Play ();
		}
		panelItemKey.GetComponent<Image> ().enabled = false;
		imageKey.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.2f);
		cantKey = cantKey + valor;
		yield return 0;
	}
	public IEnumerator ItemCash(int valor)
	{
		panelItemCash.GetComponent<Image> ().enabled = true;
		panelItemCash.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.9f);
		if (sound)
		{
			audioItem.clip = soundItemCash;
			audioItem.Play ();
		}
		panelItemCash.GetComponent<Image> ().enabled = false;
		imageCash.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.2f);
		cantCash = cantCash + valor;
		yield return 0;
	}
	/// <summary>
	/// Pickups always add to cubeball type 0.
	/// </summary>
	public IEnumerator ItemCubeballs(int valor)
	{
		panelItemCubeballs.GetComponent<Image> ().enabled = true;
		panelItemCubeballs.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.9f);
		if (sound)
		{
			audioItem.clip = soundItemCubeballs;
			audioItem.Play ();
		}
		panelItemCubeballs.GetComponent<Image> ().enabled = false;
		imageBtn_Menu.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (.2f);
		cantPokeball [0] += valor;
		yield return 0;
	}
	//panelCubemonData
	IEnumerator AnimCubemonData()
	{
		animStateCubedata = false;
		cubeData.GetComponent<Pixelmon> ().anim.SetBool ("Cast Spell",true);
		yield return new WaitForSeconds (.8f);
		cubeData.GetComponent<Pixelmon> ().anim.SetBool ("Cast Spell",false);
		yield return 0;
	}


	//panelPlayerUnlocked
	public void ShowPanelPlayerUnlocked(int numPlayer,int bag)
	{
		btn_ClosePanelPlayerUnlocked.SetActive (false);
		btn_OpenBag.GetComponent<Image> ().sprite = spriteBags [bag];
		btn_OpenBag.SetActive (true);
		txt_PanelPlayerUnlocked.text = "You found a Bag!";
		img_Players.sprite = spritePlayers [numPlayer-2];
		img_Players.enabled = false;
		txt_PlayersName.text = "Touch to open";
		panelPlayerUnlocked.SetActive (true);
		listPlayersUnlocked.Add (numPlayer);
	}
	public void OpenBag()
	{
		btn_OpenBag.SetActive (false);
		img_Players.enabled = true;
		txt_PanelPlayerUnlocked.text = "Unlocked!";
		// The shown name is the sprite asset's name.
		txt_PlayersName.text =img_Players.sprite.name;
		btn_ClosePanelPlayerUnlocked.SetActive (true);
		if (sound) 
		{
			audioItem.clip = soundBag;
			audioItem.Play ();
		}
	}
	/// <summary>
	/// The banner ad is shown while the menu is open and hidden when it closes.
	/// </summary>
	public void Menu()
	{
		inMenu = !inMenu;
		PlaySound ();
		if (inMenu) 
		{
			ads.bannerView.Show ();
		}
		else 
		{
			ads.bannerView.Hide ();
		}
	}
	/// <summary>
	/// Closes the menu flag and opens the exit confirmation, which Exit handles.
	/// </summary>
	public void ButtonBack()
	{
		PlaySound ();
		inMenu = false;
		panelExit.SetActive (true);
	}
	public void BUttonClosePanelPlayerUnlocked()
	{
		panelPlayerUnlocked.SetActive (false);
	}
	public void ButtonInventory(bool show)
	{
		PlaySound ();
		showPanelInventory=show;
		Inventory ();
	}
	public void ButtonCubemons(bool show)
	{
		PlaySound ();
		showPanelCubemons=show;
	}

	//panelCubemonData
	public void CubemonData(int select)
	{
		PlaySound ();
		if(music)
		{
			audioSource.Pause ();
		}
		cubeData = Instantiate (cubemons[select], pointInstance.transform.position, pointInstance.transform.rotation)as GameObject;
		cubeData.GetComponent<Rigidbody> ().isKinematic = true;
		datos.text = cubeData.GetComponent<Pixelmon>().strength+"\n"+
			cubeData.GetComponent<Pixelmon>().resistance+"\n"+
			cubeData.GetComponent<Pixelmon>().attack+"\n"+
			cubeData.GetComponent<Pixelmon>().weight+"\n"+
			cubeData.GetComponent<Pixelmon>().typeAttack;
		titleCubemonData.text =Btn_cubemon[select].name;
		sceneCity.SetActive (false);
		sceneCubemon.SetActive (true);
		cubeData.GetComponent<Pixelmon> ().time = 1000;
	}
	public void Btn_ImgCubemonData()
	{
		animStateCubedata = true;
		if (sound)
		{
			if (cubeData.GetComponent<Pixelmon> ().sound.isPlaying) 
			{
				cubeData.GetComponent<Pixelmon> ().sound.Stop ();
			}
			cubeData.GetComponent<Pixelmon> ().PlaySound (1);
		}
	}
	/// <summary>
	/// Undoes CubemonData: removes the viewer creature, brings back the city root and restarts the
	/// music if it is on.
	/// </summary>
	public void CloseCubemonData()
	{
		Destroy (cubeData);
		sceneCity.SetActive (true);
		sceneCubemon.SetActive (false);
		PlaySound ();
		if (music) {
			
			audioSource.Play ();
		}
	}

	//panelMenu
	public void MenuLateralItems()
	{
		PlaySound ();
		lateralShow =! lateralShow;
		btn_MenuLateralOpen.interactable = !lateralShow;
		btn_MenuLateralOpen.GetComponentInParent<Image>().enabled=!lateralShow;
	}

	//btn_MenuLateral
	public void Btn_MenuLateralBurger()
	{
		audioEat.Play ();
		healthBar.GetComponent<Animation> ().Play ();
		cantItems [0]--;
		player.GetComponent<PlayerController> ().curHealth += burgerValue;
		if (player.GetComponent<PlayerController> ().curHealth > 100) {
			player.GetComponent<PlayerController> ().curHealth = 100;
		}
		MenuLateralItems ();
	}
	public void Btn_MenuLateralChicken()
	{
		audioEat.Play ();
		healthBar.GetComponent<Animation> ().Play ();
		cantItems [1]--;
		player.GetComponent<PlayerController> ().curHealth += chickenValue;
		if (player.GetComponent<PlayerController> ().curHealth > 100) {
			player.GetComponent<PlayerController> ().curHealth = 100;
		}
		MenuLateralItems ();
	}
	public void Btn_MenuLateralPizza()
	{
		audioEat.Play ();
		healthBar.GetComponent<Animation> ().Play ();
		cantItems [2]--;
		player.GetComponent<PlayerController> ().curHealth += pizzaValue;
		if (player.GetComponent<PlayerController> ().curHealth >100) {
			player.GetComponent<PlayerController> ().curHealth = 100;
		}
		MenuLateralItems ();
	}
	public void Btn_MenuLateralHotDog()
	{
		audioEat.Play ();
		healthBar.GetComponent<Animation> ().Play ();
		cantItems [3]--;
		player.GetComponent<PlayerController> ().curHealth += hotdogValue;
		if (player.GetComponent<PlayerController> ().curHealth > 100) {
			player.GetComponent<PlayerController> ().curHealth = 100;
		}
		MenuLateralItems ();
	}
	public void Btn_MenuLateralBanana()
	{
		audioEat.Play ();
		healthBar.GetComponent<Animation> ().Play ();
		cantItems [4]--;
		player.GetComponent<PlayerController> ().curHealth += bananaValue;
		if (player.GetComponent<PlayerController> ().curHealth>100) {
			player.GetComponent<PlayerController> ().curHealth = 100;
		}
		MenuLateralItems ();
	}
	public void Btn_MenuLateralDrink()
	{
		audioDrink.Play ();
		healthBar.GetComponent<Animation> ().Play ();
		cantItems [5]--;
		player.GetComponent<PlayerController> ().curHealth += drinkValue;
		if (player.GetComponent<PlayerController> ().curHealth > 100) {
			player.GetComponent<PlayerController> ().curHealth = 100;
		}
		MenuLateralItems ();
	}

	//panelShop
	public void ButtonShop(bool active)
	{
		PlaySound ();
		ActiveButtonBuy ();
		showPanelShop = active;
	}
	/// <summary>
	/// Fills the confirm panel for shop item x and records it in tipeBuy. The prices here are
	/// display text only; ConfirmBuy deducts its own amounts, and ActiveButtonBuy checks
	/// ButtonBuy.valor, so all three must match.
	/// </summary>
	public void ShopBuy(int x)
	{
		PlaySound ();
		shopImage.sprite = btn_ShopImage [x];
		switch (x)
		{
		case 0:
			tittleShop.text = "Cubeballs Standard X 3";
			// btn_ShopImage[5] is used as the currency icon for every cash purchase; only the
			// video offer uses its own sprite.
			image_ConfirmBuy.sprite = btn_ShopImage [5];
			text_confirmBuy.text="x 50";
			descriptionShop.text="50 % chance of catching a cubemon";
			tipeBuy = 0;
			break;
		case 1:
			tittleShop.text = "Cubeballs Energy X 3";
			image_ConfirmBuy.sprite = btn_ShopImage [5];
			text_confirmBuy.text="x 80";
			descriptionShop.text="65 % chance of catching a cubemon";
			tipeBuy = 1;
			break;
		case 2:
			tittleShop.text = "Cubeballs Power X 3";
			image_ConfirmBuy.sprite = btn_ShopImage [5];
			text_confirmBuy.text="x 120";
			descriptionShop.text="80 % chance of catching a cubemon";
			tipeBuy = 2;
			break;
		case 3:
			tittleShop.text = "Cubeballs Full X 3";
			image_ConfirmBuy.sprite = btn_ShopImage [5];
			text_confirmBuy.text="X 150";
			descriptionShop.text="90 % chance of catching a cubemon";
			tipeBuy = 3;
			break;
		case 4:
			tittleShop.text = "Keys X 5";
			image_ConfirmBuy.sprite = btn_ShopImage [5];
			text_confirmBuy.text="x 200";
			descriptionShop.text="It allows to open doors, boxes and secret places";
			tipeBuy = 4;
			break;
		case 5:
			tittleShop.text = "Blockycash x 500";
			image_ConfirmBuy.sprite = sprite_videoShop;
			text_confirmBuy.text="Watch a video";
			descriptionShop.text="Buy cubeballs, keys, food and other things";
			tipeBuy = 5;
			break;

		}
		showPanelBuy = true;
	}
	private void ActiveButtonBuy()
	{
		// Stops at Length − 1, so the last entry's interactable state is never changed here.
		for (int p = 0; p < btn_ShopBuy.Length - 1; p++) 
		{
			if (cantCash >= btn_ShopBuy [p].GetComponent<ButtonBuy> ().valor) 
			{
				btn_ShopBuy [p].GetComponent<Button> ().interactable=true;
			} 
			else {
				btn_ShopBuy [p].GetComponent<Button> ().interactable=false;
			}
		}
	}
	/// <summary>
	/// Applies the recorded purchase. Cash is deducted without a check, which relies on
	/// ActiveButtonBuy having disabled unaffordable items. Case 5 only starts an ad, and its cash
	/// arrives later through HandleShowResultCash.
	/// </summary>
	public void ConfirmBuy()
	{
		switch (tipeBuy) 
		{
		case 0:
			audioBuy.Play ();
			cantPokeball [0] += 3;
			cantCash -= 50;
			break;
		case 1:
			audioBuy.Play ();
			cantPokeball [1] += 3;
			cantCash -= 80;
			break;
		case 2:
			audioBuy.Play ();
			cantPokeball [2] += 3;
			cantCash -= 120;
			break;
		case 3:
			audioBuy.Play ();
			cantPokeball [3] += 3;
			cantCash -= 150;
			break;
		case 4:
			audioBuy.Play ();
			cantKey += 5;
			cantCash -= 200;
			break;
		case 5:
			// An empty zone id is replaced with null before it is passed to Advertisement.Show.
			if(string.IsNullOrEmpty (ads.zoneId))
			{
				ads.zoneId = null;
			}
			ShowOptions options=new ShowOptions();
			options.resultCallback = HandleShowResultCash;
			Advertisement.Show (ads.zoneId,options);
			break;
		}
		// Runs for every case, so for the video offer the buy panel closes before the ad result
		// arrives.
		CloseShopBuy ();
	}
	public void CloseShopBuy()
	{
		PlaySound ();
		ActiveButtonBuy ();
		showPanelBuy = false;
	}
	/// <summary>
	/// Plays an ad from the death panel; only a finished video leads, through HandleShowResultSave,
	/// to SaveData.
	/// </summary>
	public void DeadSave()
	{
		if(string.IsNullOrEmpty (ads.zoneId))
		{
			ads.zoneId = null;
		}
		ShowOptions options=new ShowOptions();
		options.resultCallback = HandleShowResultSave;
		Advertisement.Show (ads.zoneId,options);
	}
	/// <summary>
	/// Leaves for the "Marquesina" scene without saving anything.
	/// </summary>
	public void DeadNotSave()
	{
		SceneManager.LoadScene ("Marquesina");
	}
	public void Exit(bool exitGame)
	{
		PlaySound ();
		// Confirming exit runs the player's death coroutine; declining just closes the panel and
		// hides the banner.
		if (exitGame)
		{
			PlaySound ();
			panelExit.SetActive (false);
			StartCoroutine (player.GetComponent<PlayerController> ().PlayerDeath ());
		} 
		else 
		{
			PlaySound ();
			panelExit.SetActive (false);
			ads.bannerView.Hide ();
		}
	}
	/// <summary>
	/// In a first game, stores a play time of 1 at once, so the tutorial does not reappear even if
	/// this session never reaches SaveData. A saved play time is kept.
	/// </summary>
	public void Tutorial(bool active)
	{
		PlaySound ();
		panelTutorial.SetActive (active);
		// Every opening starts from the first page.
		posTutorial = 0;
		if (PlayerPrefs.GetFloat ("TotalTime") == 0) {
			PlayerPrefs.SetFloat ("TotalTime", 1);
		}
	}
	/// <summary>
	/// After the last page the index wraps to 1, not 0, and the close button appears; with 4 pages
	/// it goes 0, 1, 2, 3, 1. Update indexes textTutorial with the same value, so it must be as
	/// long as spriteTutorial.
	/// </summary>
	public void ContinueTutorial()
	{
		PlaySound ();
		posTutorial++;
		if (posTutorial >= spriteTutorial.Length) 
		{
			btn_CloseTutorial.SetActive (true);
			posTutorial=1;
		}
	}
	/// <summary>
	/// The drink button is enabled only with at least 200 cash, the amount BuyDrinkCash deducts.
	/// </summary>
	public void BuyDrink(bool active)
	{
		
		if (active) 
		{
			showPanelDrink = true;
			if (cantCash >= 200) 
			{
				Btn_BuyDrink.interactable = true;
			} 
			else 
			{
				Btn_BuyDrink.interactable = false;
			}
		} 
		else 
		{
			showPanelDrink = false;
		}
	}
	/// <summary>
	/// Cash is taken at once, but the drink count rises only after ItemFood's 0.9 s delay.
	/// </summary>
	public void BuyDrinkCash()
	{
		imageCash.GetComponent<Animation> ().Play ();
		cantCash -= 200;
		StartCoroutine (ItemFood (5));
		showPanelDrink = false;
	}
	/// <summary>
	/// With sound on and the panel not yet shown, the money panel opens only after the 1.2 s ATM
	/// sound; otherwise it opens at once. The cash button text is hidden while the panel is open.
	/// </summary>
	public void WithdrawCash(bool active)
	{
		if (active) 
		{
			btn_Cash.GetComponentInChildren<Text> ().enabled = false;
			if (sound && !showPanelMoney) {
				StartCoroutine (ATMSound ());
			} else {
				showPanelMoney = true;
			}
		}
		else 
		{
			showPanelMoney = false;
			btn_Cash.GetComponentInChildren<Text> ().enabled = true;
		}
	}
	/// <summary>
	/// Adds one drink through the same pickup animation, without taking cash.
	/// </summary>
	public void CatchEnergy()
	{
		StartCoroutine (ItemFood (5));
	}
	IEnumerator ATMSound()
	{
		soundATM.Play ();
		yield return new WaitForSeconds (1.2f);
		showPanelMoney = true;
	}
	public void VideoForCash()
	{
		btn_Cash.GetComponentInChildren<Text> ().enabled = true;
	}
	/// <summary>
	/// Flips the sound flag that PlaySound and the pickup coroutines check; it is persisted only by
	/// SaveData.
	/// </summary>
	public void ButtonSound()
	{
		//buttonOptions
		sound =! sound;
		if (sound)
		{
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOn;
		} 
		else 
		{
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOff;
		}
	}
	public void PlaySound()
	{
		//buttonOptions
		if (sound) 
		{
			audioButton.Play ();
		}
	}
	/// <summary>
	/// The background clip is reassigned on every toggle; the setting is persisted only by
	/// SaveData.
	/// </summary>
	public void ButtonMusic()
	{
		//buttonOptions
		music=!music;
		audioSource.clip = soundBackgroundCity;
		if (music)
		{
			audioSource.Play ();
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOn;
		} 
		else 
		{
			audioSource.Stop ();
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOff;
		}
	}
	/// <summary>
	/// Only a finished video sets videoCompleted; skipped and failed results just set the message,
	/// and the result coroutine runs in every case.
	/// </summary>
	void HandleShowResultCash (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			textResult.text ="Great!!! \n You win 500 Blockycash";
			videoCompleted = true;
			break;
		case ShowResult.Skipped:
			textResult.text ="Video was skipped";
			break;
		case ShowResult.Failed:
			textResult.text ="Video failed to show.";
			break;
		}
		StartCoroutine (ResultVideoCash ());
	}
	void HandleShowResultSave (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			textResult.text ="Great!!! \n Progress Saved";
			videoCompleted = true;
			break;
		case ShowResult.Skipped:
			textResult.text ="Video was skipped";
			break;
		case ShowResult.Failed:
			textResult.text ="Video failed to show.";
			break;
		}
		StartCoroutine (ResultVideoSave ());
	}
	/// <summary>
	/// Shows the result for 2 s. If the money panel is open, it closes it and grants 500 through
	/// ItemCash's animation; otherwise it adds 500 at once and refreshes the buy buttons.
	/// </summary>
	IEnumerator ResultVideoCash()
	{
		panelVideo.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		panelVideo.SetActive (false);
		if (videoCompleted && showPanelMoney)
		{
			showPanelMoney = false;
			yield return new WaitForSeconds (.3f);
			StartCoroutine (ItemCash (500));
			// The first branch sets showPanelMoney to false, so videoCompleted must be cleared
			// here or the second branch would add the 500 a second time.
			videoCompleted = false;
		}
		if (videoCompleted && !showPanelMoney) 
		{
			cantCash += 500;
			videoCompleted = false;
			ActiveButtonBuy ();
		}
	}
	/// <summary>
	/// The result panel turns opaque black. A finished video calls SaveData, which leaves the
	/// scene; any other result just hides the panel again.
	/// </summary>
	IEnumerator ResultVideoSave()
	{
		panelVideo.GetComponent<Image> ().color = new Color (0f, 0f, 0f,1f);
		panelVideo.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		if (videoCompleted) {
			videoCompleted = false;
			SaveData ();
		}
		else
			panelVideo.SetActive (false);
		yield return 0;
	}
}
