using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the device camera behind the catch view, on this object's RawImage.
/// </summary>
public class backgroundCamera : MonoBehaviour {
	WebCamTexture webCam;

	void Awake () {
		webCam = new WebCamTexture ();
		GetComponent<RawImage> ().texture = webCam;
	}

	public void PlayCamera () {
		webCam.Play ();
	}

	public void StopCamera () {
		webCam.Stop ();
	}
}
