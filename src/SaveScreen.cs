/*
 * Runs photo mode in the city: TakePhoto swaps the normal buttons for the photo buttons,
 * ButtonScreenShot captures the screen to a PNG in the persistent data folder and shows it in a
 * share panel, and ShareImage hands that file to an Android send intent. The shot flag blocks a
 * second capture until ClosePanelShare clears it and restores the photo buttons.
 */
using UnityEngine;
using System.Collections;           
using System.Collections.Generic;    
using UnityEngine.UI;                
using System;
using System.IO;                    

public class SaveScreen : MonoBehaviour {
	private ManagerCatch mc;
	private ManagerCity mCity;
	public GameObject panelShare;
	public GameObject btn_Photo;
	public GameObject btn_Shop;
	public GameObject btn_Menu;
	public GameObject btn_Close;
	public GameObject btn_ClosePhoto;
	public GameObject btn_Camera;
	public RawImage imageShot;
	private string destination;
	private Texture2D screenTexture;
	bool shot;

	private void Awake () {
		mc = GameObject.FindGameObjectWithTag("CodeMaster").GetComponent<ManagerCatch>();
		mCity = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
	}

	private void Start () {
		panelShare.SetActive (false);
		btn_Photo.SetActive (false);
		btn_ClosePhoto.SetActive (false);
	}

	/// <summary>
	/// True enters photo mode by hiding or disabling the menu, close, shop and camera buttons and
	/// showing the photo and close-photo buttons; false reverses each of these.
	/// </summary>
	public void TakePhoto (bool active) {
		mCity.PlaySound ();
		this.mc.TakePhoto (active);
		btn_Camera.SetActive (!active);
		btn_Menu.GetComponent<Button> ().interactable = !active;
		btn_Menu.GetComponent<Image> ().enabled = !active;
		btn_Close.SetActive (!active);
		btn_Shop.SetActive (!active);
		btn_Photo.SetActive (active);
		btn_ClosePhoto.SetActive (active);
	}

	public void ButtonScreenShot () {
		if (shot == false) {
			shot = true;
			// The photo buttons are turned off before the capture waits for the end of the frame,
			// so they are not drawn into the shot.
			btn_Photo.SetActive (false);
			btn_ClosePhoto.SetActive (false);
			StartCoroutine (Capture ());
		}
	}

	IEnumerator Capture () {
		// ReadPixels copies from the rendered frame, so it has to run after rendering finishes for
		// this frame.
		yield return new WaitForEndOfFrame ();
		// The texture of the last shot is released before a new one is made.
		if (screenTexture != null) {
			Destroy (screenTexture);
		}
		screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();
		byte[] bytes = screenTexture.EncodeToPNG ();
		// The file is named from the current local time, formatted as
		// year-month-day-hourminutesecond.
		destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		Debug.Log (destination);
		File.WriteAllBytes (destination, bytes);
		imageShot.texture = screenTexture;
		panelShare.SetActive (true);
		if (mCity.sound == true) {
			panelShare.GetComponent<AudioSource> ().Play ();
		}
	}

	public void ShareImage () { 
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		// Points the intent at the PNG that Capture last wrote, as a file URI.
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
		// The later setType replaces the earlier one, so the intent is sent as image/png, the
		// format the shot is saved in.
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		AndroidJavaClass unity =new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}

	public void ClosePanelShare () {
		mCity.PlaySound ();
		shot = false;
		panelShare.SetActive (false);
		btn_Photo.SetActive (true);
		btn_ClosePhoto.SetActive (true);
	}
}
