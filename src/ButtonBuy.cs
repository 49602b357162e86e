using UnityEngine;

/// <summary>
/// The price of a shop item, on its buy button; the button is enabled only while the cash covers it.
/// </summary>
public class ButtonBuy : MonoBehaviour {
	public int valor;

}
