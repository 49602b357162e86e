/*
 * Holds a single serialized index, pokReg, on its game object.
 */
using UnityEngine;

public class PoketballReg : MonoBehaviour {
	public int pokReg;

}
