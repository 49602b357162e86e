/*
 * Runs the catch scene. CatchPixel switches from the city scene to this one, spawns the current
 * creature at zoomObj and a ball at posPokeball. Each frame the side menu and its ball counts are
 * kept in step with the counts and cash held on ManagerCity, which every method reads and changes.
 * The shop works in two steps: ShopBuy stores the chosen item in tipeBuy and opens the buy panel,
 * then ConfirmBuy acts on that choice. A video reward is paid only when the ad callback marks it
 * finished and the two-second result coroutine ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class ManagerCatch : MonoBehaviour {

	public Transform zoomObj; //objeto a zoomear
	public Transform posPokeball;
	/// <summary>
	/// Found by tag in Awake, so it is set before Start or any button handler uses it.
	/// </summary>
	ManagerCity managerCity;

	public GameObject actualPokeball;
	public GameObject btn_ChosseCubeball;
	GameObject actualPixelmon;

//paneles con animacion
	public Animator animPanel;
	public Animator animPanelShop;
	public Animator animPanelBuy;

	public backgroundCamera bc;

	public bool showPanel;
	public bool showPanelShop;
	public bool showPanelBuy;
	public Button[] Btn_MenuLateral;
	public Button Btn_Shop;
	/// <summary>
	/// Whether the inspector assigns posPokeball or not, Awake replaces it with the object tagged
	/// PokeballPos.
	/// </summary>
	int[] cantItems;

	public Text infoCashText;
	public Sprite[] btn_ShopImage;
	public Image shopImage;
	public Text tittleShop;
	public Text descriptionShop;
	public Image image_ConfirmBuy;
	public Text text_confirmBuy;
	public Sprite sprite_videoShop;
	public Button Btn_ConfirmBuy;

	public string cantCubeballs;
	public GameObject cameraCatch;
	public GameObject textBuyCubeballs;
	public GameObject txt_CubemonEscape;
	public GameObject sceneCatch;
	public GameObject[] btn_ShopBuy;
	public GameObject panelDontTouch;

	public Transform targetPosition;
	public float smoothFactor;
	public bool cameraApproach;
	public bool catched;

	public GameObject fondo;
	public Transform finalPosCubeball;

	public GameObject Button_Shop;
	public GameObject Button_Close;
	public GameObject Button_MenuLateral;

	public Transform posDerecha;
	public Transform posIzquierda;
	public Transform posCentro;
	public Transform posFinal;

	public string zoneId;
	public Text textResult;
	public GameObject panelVideo;
	bool videoCompleted;

	Ads ads;

	/// <summary>
	/// Item chosen in ShopBuy and read later by ConfirmBuy: 0 to 3 are the four three-ball packs, 4
	/// is the video reward.
	/// </summary>
	int tipeBuy;

	void Awake() {
		managerCity = GameObject.FindGameObjectWithTag ("Code").GetComponent<ManagerCity> ();
		posPokeball = GameObject.FindGameObjectWithTag ("PokeballPos").GetComponent<Transform>();
	}

	void Start () {
		// The panels, texts and animators below are looked up by tag and replace any inspector
		// values; each must exist in the scene or the GetComponent calls fail.
		panelDontTouch = GameObject.FindGameObjectWithTag ("DontTouch");
		panelDontTouch.SetActive (false);
		cameraApproach = false;
		catched = false;

		textBuyCubeballs = GameObject.FindGameObjectWithTag ("TxtCatchScene");
		textBuyCubeballs.SetActive (false);
		txt_CubemonEscape = GameObject.FindGameObjectWithTag ("TxtDontCatch");
		txt_CubemonEscape.SetActive (false);

		animPanel = GameObject.FindGameObjectWithTag ("MenuLateralCatch").GetComponent<Animator>();
		animPanelShop = GameObject.FindGameObjectWithTag ("PanelShopCatch").GetComponent<Animator>();
		animPanelBuy = GameObject.FindGameObjectWithTag ("PanelBuyCatch").GetComponent<Animator>();
		showPanel = false;
		showPanelShop = false;
		showPanelBuy = false;

		bc = GameObject.FindGameObjectWithTag ("Background").GetComponent<backgroundCamera>();
		ads = GameObject.FindGameObjectWithTag ("Ads").GetComponent<Ads> ();
		panelVideo.SetActive (false);

	}

	void Update () {
		// Panel animators get the show flags every frame, so handlers only flip the bools and
		// never touch the animators directly.
		if (sceneCatch.activeInHierarchy) {
			animPanel.SetBool ("Show", showPanel);
			animPanelShop.SetBool ("Show", showPanelShop);
			animPanelBuy.SetBool ("Show", showPanelBuy);

			infoCashText.text = "$" + managerCity.cantCash.ToString ();
			// The loop length comes from the ball prefab array, so Btn_MenuLateral and
			// cantPokeball must have at least that many entries.
			for (int i = 0; i < managerCity.pokeball.Length; i++) {
				Btn_MenuLateral [i].GetComponentInChildren<Text> ().text = "x "+managerCity.cantPokeball [i].ToString ();
				// A type with no balls left gets a blacked-out button that cannot be pressed; for
				// example counts {0,2,5,0} disable the first and last buttons.
				if (managerCity.cantPokeball [i] == 0) {
					Btn_MenuLateral [i].interactable = false;
					Btn_MenuLateral [i].GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
				} else {
					Btn_MenuLateral [i].interactable = true;
					Btn_MenuLateral [i].GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				}
			}
		}

		// This runs even while the catch scene is hidden, so the choose-ball button is shown
		// whenever the side panel is closed.
		if (showPanel) {
			btn_ChosseCubeball.SetActive (false);
		} else {
			btn_ChosseCubeball.SetActive (true);

		}
			
	}



	public void CatchPixel() {
		// The ball is picked before the creature is spawned; if no ball is left, the buy prompt
		// and shop buttons are shown but the creature still appears.
		CheckCubeballsAcount ();
		InstancioPixelmonNuevo ();
		managerCity.sceneCity.SetActive (false);
		managerCity.sceneCatch.SetActive (true);
		managerCity.audioSource.clip = managerCity.soundBackgroundCatch;
		if (managerCity.music) {
			managerCity.audioSource.Play ();
		}
		managerCity.mainCameraCity.enabled = false;
		managerCity.mainCameraCatch.enabled = true;
		bc.PlayCamera ();
	}

	//instancia la pokebola que seleccionamos
	public void ElijoPokeball(int j) {
		// The previous ball is destroyed first so only one ball sits under posPokeball; this one
		// takes the camera's rotation, not the prefab's.
		managerCity.pokeballInUse = managerCity.pokeball [j];
		Destroy (actualPokeball);
		actualPokeball = Instantiate (managerCity.pokeballInUse, posPokeball.position, cameraCatch.transform.rotation) as GameObject;
		actualPokeball.transform.parent = posPokeball.transform;
		showPanel = false;

	}

	public void InstancioPixelmonNuevo() {
		// Camera position and rotation go back to zero and the approach and catch flags are
		// cleared, so each encounter starts from the same view.
		cameraCatch.transform.rotation = Quaternion.Euler (Vector3.zero);
		cameraApproach = false;
		catched = false;
		bc.PlayCamera ();


		cameraCatch.transform.position = Vector3.zero;
		cameraCatch.transform.rotation = Quaternion.Euler (Vector3.zero);
		
		panelDontTouch.SetActive (false);
		txt_CubemonEscape.SetActive (false);
		// The prefab comes from managerCity.cubemons at managerCity.numberPixel, which the city
		// side must set before CatchPixel runs.
		actualPixelmon = Instantiate (managerCity.cubemons[managerCity.numberPixel], zoomObj.position, managerCity.cubemons [managerCity.numberPixel].transform.rotation) as GameObject;
		// Each axis shrinks to three quarters; a scale of 2 becomes 1.5.
		actualPixelmon.transform.localScale = new Vector3(actualPixelmon.transform.localScale.x * 0.75f, actualPixelmon.transform.localScale.y * 0.75f, actualPixelmon.transform.localScale.z * 0.75f);
		// With gravity off, the creature stays at zoomObj instead of falling.
		actualPixelmon.GetComponent<Rigidbody> ().useGravity = false;
		actualPixelmon.transform.position = zoomObj.position;
		// The spawned creature is turned 180 degrees about Y from the prefab's rotation.
		actualPixelmon.transform.rotation = Quaternion.Euler(actualPixelmon.transform.eulerAngles.x, actualPixelmon.transform.eulerAngles.y - 180, actualPixelmon.transform.eulerAngles.z);
		actualPixelmon.transform.parent = zoomObj;//hacemos que sea hijo de zoomObj
	}

	public void CheckCubeballsAcount() {
		// The first type with a count above zero is used, checked in index order; with counts
		// {0,2,5,0} the type at index 1 is chosen.
		if (managerCity.cantPokeball [0] > 0) {
			managerCity.pokeballInUse = managerCity.pokeball [0];
			actualPokeball = Instantiate (managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation) as GameObject;
			actualPokeball.transform.parent = posPokeball.transform;
		} 	else if (managerCity.cantPokeball [1] > 0) {
			managerCity.pokeballInUse = managerCity.pokeball [1];
			actualPokeball = Instantiate (managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation) as GameObject;
			actualPokeball.transform.parent = posPokeball.transform;
		}	else if (managerCity.cantPokeball [2] > 0) {
			managerCity.pokeballInUse = managerCity.pokeball [2];
			actualPokeball = Instantiate (managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation) as GameObject;
			actualPokeball.transform.parent = posPokeball.transform;
		}	else if (managerCity.cantPokeball [3] > 0) {
			managerCity.pokeballInUse = managerCity.pokeball [3];
			actualPokeball = Instantiate (managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation) as GameObject;
			actualPokeball.transform.parent = posPokeball.transform;
		}else {
			// With all four counts at zero no ball is created, and the side menu and shop buttons
			// are shown so more can be bought.
			textBuyCubeballs.GetComponent<Text> ().text = "You need buy more cubeballs";
			textBuyCubeballs.SetActive (true);
			panelDontTouch.SetActive (false);
			Button_Shop.SetActive (true);
			Button_Close.SetActive (true);
			Button_MenuLateral.SetActive (true);
		}
	}

	public void Back() {
		// Both spawned objects are destroyed before ManagerCity.BackWithoutCatch runs, then the
		// cameras, scenes and music go back to the city.
		managerCity.PlaySound ();
		bc.StopCamera ();
		Destroy (actualPixelmon);
		Destroy (actualPokeball);
		managerCity.BackWithoutCatch ();
		managerCity.mainCameraCity.enabled = true;
		managerCity.mainCameraCatch.enabled = false;
		managerCity.sceneCatch.SetActive (false);
		managerCity.sceneCity.SetActive (true);
		managerCity.audioSource.clip = managerCity.soundBackgroundCity;
		if (managerCity.music) {
			managerCity.audioSource.Play ();
		}

	}
		
	public void PanelLateral() {
		managerCity.PlaySound ();
		showPanel = !showPanel;
	}

	public void ButtonShop(bool active) {
		managerCity.PlaySound ();
		// Buy buttons are refreshed before the shop opens, so their state matches the cash at that
		// moment.
		ActiveButtonBuy ();
		showPanelShop = active;
	}

	public void ShopBuy(int x) {
		managerCity.PlaySound ();
		shopImage.sprite = btn_ShopImage [x];
		// For x from 0 to 3 the price shown matches what ConfirmBuy takes for the same index; for
		// a value outside 0 to 4 the texts and tipeBuy keep what the last valid call set.
		switch (x) {
		case 0: 
			tittleShop.text = "Cubeballs Standard X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[4];
			text_confirmBuy.text = "50";
			descriptionShop.text = "50 % chance of catching a cubemon";
			ActiveButtonBuy ();
			tipeBuy = 0;
			break;
		case 1: 
			tittleShop.text = "Cubeballs Energy X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[4];
			text_confirmBuy.text = "80";
			descriptionShop.text = "65 % chance of catching a cubemon";
			ActiveButtonBuy ();
			tipeBuy = 1;
			break;
		case 2: 
			tittleShop.text = "Cubeballs Power X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[4];
			text_confirmBuy.text = "120";
			descriptionShop.text = "80 % chance of catching a cubemon";
			ActiveButtonBuy ();
			tipeBuy = 2;
			break;
		case 3: 
			tittleShop.text = "Cubeballs Full X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[4];
			text_confirmBuy.text = "150";
			descriptionShop.text = "90 % chance of catching a cubemon";
			ActiveButtonBuy ();
			tipeBuy = 3;
			break;
		case 4: 
			tittleShop.text = "Blockycash x 500";
			image_ConfirmBuy.sprite = sprite_videoShop;
			text_confirmBuy.text = "Watch a video";
			descriptionShop.text = "Buy cubeballs, keys, food and other things";
			tipeBuy = 4;
			// Only the video entry sets the confirm button here, since it costs no cash.
			Btn_ConfirmBuy.interactable = true;
			break;
		}
		showPanelBuy = true;
	}

	public void ConfirmBuy() {
		switch (tipeBuy) {
		case 0: 
			managerCity.audioBuy.Play ();
			// Each pack adds three balls of its type and takes its price from cash; for example
			// with 100 cash, type 0 leaves 50 and adds 3 balls.
			managerCity.cantPokeball [0] += 3;
			managerCity.cantCash -= 50;
			textBuyCubeballs.SetActive (false);
			break;
		case 1: 
			managerCity.audioBuy.Play ();
			managerCity.cantPokeball [1] += 3;
			managerCity.cantCash -= 80;
			textBuyCubeballs.SetActive (false);
			break;
		case 2: 
			managerCity.audioBuy.Play ();
			managerCity.cantPokeball [2] += 3;
			managerCity.cantCash -= 120;
			textBuyCubeballs.SetActive (false);
			break;
		case 3: 
			managerCity.audioBuy.Play ();
			managerCity.cantPokeball [3] += 3;
			managerCity.cantCash -= 150;
			textBuyCubeballs.SetActive (false);
			break;
		case 4:
			// An empty zone id is passed as null rather than as an empty string.
			if (string.IsNullOrEmpty (ads.zoneId)) {
				ads.zoneId = null;
			}
			// No cash is added here; the reward is paid later through HandleShowResultBalls and
			// ResultVideo.
			var options = new ShowOptions { resultCallback = HandleShowResultBalls };
			Advertisement.Show (ads.zoneId, options);
			break;
		}
		// Every branch ends by closing the buy panel and refreshing the buy buttons.
		CloseShopBuy ();
	}

	public void CloseShopBuy() {
		ActiveButtonBuy ();
		// This is the class's own PlaySound, which checks managerCity.sound first, unlike the
		// direct managerCity.PlaySound calls elsewhere.
		PlaySound ();
		showPanelBuy = false;
	}

	void  ActiveButtonBuy() {
		for (int i = 0; i < btn_ShopBuy.Length - 1; i++) { //menos 1 para que no sea el anunciobtn
		// A button is enabled when cash is at least its ButtonBuy.valor; with 100 cash, an item
		// worth 120 is disabled and one worth 80 is enabled.
		if (managerCity.cantCash >= btn_ShopBuy[i].GetComponent<ButtonBuy>().valor) {
				btn_ShopBuy [i].GetComponent<Button> ().interactable = true;
			} else {
				btn_ShopBuy [i].GetComponent<Button> ().interactable = false;
			}
		}
	}

	void HandleShowResultBalls (ShowResult result)
	{
		switch (result)
		{
		// Only a finished video sets the flag that pays the reward; skipped or failed videos only
		// change the message.
		case ShowResult.Finished:
			textResult.text = "Great!!! \n You win 500 Blockycash";
			videoCompleted = true;
			break;
		case ShowResult.Skipped:
			textResult.text = "Video was skipped";
			break;
		case ShowResult.Failed:
			textResult.text = "Video failed to show.";
			break;
		}
		// The result panel is shown for every result, not only for a finished video.
		StartCoroutine (ResultVideo ());
	}
		
	IEnumerator ResultVideo() {
		panelVideo.SetActive (true);
		yield return new WaitForSeconds (2f);
		panelVideo.SetActive (false);
		if (videoCompleted) {
			// Cash is added after the panel closes and the flag is reset, so a later skipped video
			// pays nothing.
			managerCity.cantCash += 500;
			videoCompleted = false;
		}
		// Buy buttons are refreshed so items the new cash can pay for become pressable.
		ActiveButtonBuy ();
	}
		
	public void PlaySound() {
		if (managerCity.sound) {
			managerCity.PlaySound ();
		}
	}

	/// <summary>
	/// Hides the ball, if there is one, while a photo is taken and shows it again afterwards.
	/// </summary>
	public void TakePhoto(bool active) {
		if (actualPokeball != null) {
			actualPokeball.SetActive (!active);
		}
	}

}
