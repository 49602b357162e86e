using UnityEngine;
using System.Collections;

/// <summary>
/// The player in the city: health (0 to 100, saved by ManagerCity.SaveData as "Healt"), footsteps, and
/// the death that leaving the game through the exit panel starts.
/// </summary>
public class PlayerController : MonoBehaviour {
	public float curHealth;
	public AudioSource sound;

	void Start () {
		curHealth = PlayerPrefs.GetFloat ("Healt", 100);
	}

	public IEnumerator PlayerDeath () {
		sound.Stop ();
		yield return new WaitForSeconds (1f);
		GameObject.FindGameObjectWithTag ("Code").GetComponent<ManagerCity> ().Death ();
	}
}
