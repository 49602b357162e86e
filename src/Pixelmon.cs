using UnityEngine;

/// <summary>
/// A cubemon. In the city a tap on it starts the encounter; in the catch view the ball removes it.
/// </summary>
public class Pixelmon : MonoBehaviour {
	public int numPixel;
	public int numPoint;
	public Animator anim;
	public AudioSource sound;
	public AudioClip[] cries;
	public int strength;
	public int resistance;
	public int attack;
	public int weight;
	public string typeAttack;
	public float time;

	void Awake () {
		anim = GetComponent<Animator> ();
		sound = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Only a cubemon shown in the city starts an encounter; it leaves the city, and
	/// ManagerCity.BackWithoutCatch puts it back at its point if the player leaves the catch.
	/// </summary>
	void OnMouseDown () {
		ManagerCity managerCity = GameObject.FindGameObjectWithTag ("Code").GetComponent<ManagerCity> ();
		if (managerCity.sceneCity.activeInHierarchy) {
			managerCity.numberPixel = numPixel;
			managerCity.numberPoint = numPoint;
			GameObject.FindGameObjectWithTag ("CodeMaster").GetComponent<ManagerCatch> ().CatchPixel ();
			Destroy (gameObject);
		}
	}

	public void PlaySound (int cry) {
		sound.clip = cries [cry];
		sound.Play ();
	}

	public void Destroy () {
		Destroy (gameObject);
	}
}
