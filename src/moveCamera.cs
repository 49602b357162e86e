using UnityEngine;

/// <summary>
/// The catch camera turns with the device's gyroscope, and holds still while touched is set
/// (PocketBall sets it for the whole catch sequence).
/// </summary>
public class moveCamera : MonoBehaviour {
	public bool touched;

	void Start () {
		Input.gyro.enabled = true;
		touched = false;
	}

	void Update () {
		if (!touched) {
			transform.rotation = Input.gyro.attitude;
		}
	}
}
