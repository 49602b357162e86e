using UnityEngine;

/// <summary>
/// A box in the city; reaching it gives its reward through ManagerCity, and the box goes.
/// tipeItem: 0 food (valor is the food item), 1 keys, 2 cash, 3 cubeballs (valor is the amount).
/// </summary>
public class Box : MonoBehaviour {
	public int tipeItem;
	public int valor;

	private void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			ManagerCity mc = GameObject.FindGameObjectWithTag ("Code").GetComponent<ManagerCity> ();
			switch (tipeItem) {
			case 0:
				mc.StartCoroutine (mc.ItemFood (valor));
				break;
			case 1:
				mc.StartCoroutine (mc.ItemKey (valor));
				break;
			case 2:
				mc.StartCoroutine (mc.ItemCash (valor));
				break;
			case 3:
				mc.StartCoroutine (mc.ItemCubeballs (valor));
				break;
			}
			Destroy (gameObject);
		}
	}
}
