using UnityEngine;

/// <summary>
/// A bag in the city; reaching it unlocks player numPlayer, and the bag goes.
/// </summary>
public class UnlockedPlayers : MonoBehaviour {
	public int numPlayer;
	public int numBag; //sprite de la bolsa

	private void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			GameObject.FindGameObjectWithTag ("Code").GetComponent<ManagerCity> ().ShowPanelPlayerUnlocked (numPlayer, numBag);
			Destroy (gameObject);
		}
	}
}
