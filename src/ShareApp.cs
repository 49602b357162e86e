/*
 * Opens the Android send flow with a fixed subject and promotional text that holds a store link.
 * It builds an ACTION_SEND intent with type text/plain and starts it from the running Unity
 * activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareApp : MonoBehaviour
{
	private string subject = "Blockymon Go!";
	private string body = "Be the best monster hunter and show your collection! https://play.google.com/store/apps/details?id=com.social.pixelmongo";

	public void shareText()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
		// UnityPlayer.currentActivity supplies the running Android activity that startActivity
		// needs.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject); 
	}
}
