/*
 * Shows the city manager's save button while a Player-tagged collider stays inside this trigger,
 * and hides it when that collider leaves.
 */
using UnityEngine;

public class SafeHouse : MonoBehaviour {
	public ManagerCity mc;
	// Use this for initialization
	void Start () {
		mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
	}
	
	private void OnTriggerStay(Collider col) {
		if (col.tag == "Player") {
			this.mc.btn_Save.SetActive(true);	
		}
	}

	private void OnTriggerExit(Collider col) {
		if (col.tag == "Player") {
			this.mc.btn_Save.SetActive(false);	
		}
	}
}
