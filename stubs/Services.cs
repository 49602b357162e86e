// Stand-ins for the services around the game: the Android bridge (share intents; there is no JVM),
// Unity Ads (videos report what the host set) and the Google Mobile Ads banner (nothing is shown).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>Keeps the calls made on it; the activity prints the intent it is asked to start.</summary>
	public class AndroidJavaObject {
		readonly string className;
		readonly List<string> calls = new List<string> ();

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public T Call<T> (string methodName, params object[] args) {
			Call (methodName, args);
			return (T) (object) this;
		}

		public void Call (string methodName, params object[] args) {
			calls.Add (methodName + "(" + string.Join (", ", args) + ")");
			if (methodName == "startActivity" && className == "com.unity3d.player.UnityPlayer.currentActivity")
				Host.Record ("intent started: " + args[0]);
		}

		public T CallStatic<T> (string methodName, params object[] args) => new AndroidJavaObject (className).Call<T> (methodName, args);

		/// <summary>A string field gives its own name; any other an object named after it.</summary>
		public T GetStatic<T> (string fieldName) => typeof (T) == typeof (string) ? (T) (object) fieldName : (T) (object) new AndroidJavaObject (className + "." + fieldName);

		public override string ToString () => className + " " + string.Join (" ", calls);
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public static void Show () => Show (null, null);

		/// <summary>The video reports what Host.nextVideo holds, then Finished again.</summary>
		public static void Show (string placementId, ShowOptions options) {
			ShowResult result = Host.nextVideo;
			Host.nextVideo = ShowResult.Finished;
			Host.Record ("video shown: " + (placementId ?? "default placement") + ", " + result);
			options?.resultCallback?.Invoke (result);
		}
	}
}

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class BannerView {
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public bool shown { get; private set; }
		public void Show () => shown = true;
		public void Hide () => shown = false;
	}
}
