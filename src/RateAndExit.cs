/*
 * Handles the Escape key by hiding this camera and showing either a rating prompt or an exit
 * panel; the panel buttons quit, return to the game, or open the store page.
 */
using UnityEngine;

public class RateAndExit : MonoBehaviour {
	public GameObject panelExit;
	public GameObject panelRate;
	private int randomRate;
	private bool rated;

	private void Start () {
		panelExit.SetActive(false);
		panelRate.SetActive (false);
		// Integer Random.Range excludes its top, so randomRate is 1 to 4 and the rating prompt
		// appears for one value in four unless the game was already rated.
		randomRate = Random.Range (1, 5);
		if (PlayerPrefs.GetString ("Rated") == "Yes") {
			rated = true;
		} else {
			rated = false;
		}
	}

	private void Update () {
		if (Input.GetKey(KeyCode.Escape)) {
			GetComponent<Camera>().enabled = false;
			if (!rated & randomRate == 1) {
				panelRate.SetActive(true);
			} else {
				panelExit.SetActive(true);
			}
		}
	}

	public void Exit(bool userExit) {
		if (userExit == true) {
			Application.Quit ();
		} else {
			GetComponent<Camera>().enabled = true;
			panelExit.SetActive (false);
			// Rerolled so each later Escape press gets a fresh one-in-four chance.
			randomRate = Random.Range (1, 5);
		}
	}
	public void Rate(bool userRate) {
		if (userRate == true) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.social.pixelmongo");
			rated = true;
			PlayerPrefs.SetString ("Rated", "Yes");
			panelRate.SetActive (false);
			Application.Quit ();
		} else {
			panelRate.SetActive (false);
			panelExit.SetActive (true);
		}
	}

}
