using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. It builds the city scene, runs the frames, and turns the user's
/// actions, one a line on standard input, into touches, keys, clicks and contacts.
/// </summary>
public static class Session {
	public static void Main () {
		Start ();
		Console.WriteLine ("Progress is kept in " + Application.persistentDataPath);
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "" || line.StartsWith ("#")) continue;
			Console.WriteLine ("> " + line);
			try {
				Do (line);
			} catch (Exception e) {
				// As Unity's console would, the error is shown and the game goes on.
				Console.WriteLine ("exception: " + e);
			}
		}
	}

	/// <summary>A new process: the city scene built and its first frame run.</summary>
	public static void Start (string dataPath = null, int seed = 1) {
		Host.Reset ();
		if (dataPath != null) Application.persistentDataPath = dataPath;
		UnityEngine.Random.InitState (seed);
		CityScene.Build ();
		Host.Frame ();
	}

	public static void Do (string line) {
		string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w [0]) {
		case "wait":
			Host.Run (Number (w [1]));
			break;
		case "click":
			Click (string.Join (" ", w.Skip (1)));
			Host.Frame ();
			break;
		case "tap":
			GameObject target = WithScript (w [0], w [1]);
			if (target == null) break;
			Host.Tap (target);
			Touch (TouchPhase.Began, 0f, 0f);
			Touch (TouchPhase.Ended, 0f, 0f);
			break;
		case "swipe":
			// Over half a second: a touch begins, moves the whole way, and ends.
			int frames = (int) Math.Round (0.5f / Host.frameTime);
			Touch (TouchPhase.Began, 0f, 0f);
			for (int f = 1; f < frames; f++)
				Touch (TouchPhase.Moved, Number (w [1]) * f / (frames - 1), Number (w [2]) * f / (frames - 1));
			Touch (TouchPhase.Ended, Number (w [1]), Number (w [2]));
			// A throw chosen in Update is applied by the next frame's FixedUpdate.
			Host.Frame ();
			break;
		case "key":
			if (w [1] == "Jump") Host.buttonsDown.Add ("Jump");
			else Host.keys.Add (Enum.Parse<KeyCode> (w [1]));
			Host.Frame ();
			// As after a swipe, the next frame's FixedUpdate applies a Jump throw.
			Host.Frame ();
			break;
		case "enter":
		case "leave":
			GameObject player = Tagged (w [0], "Player"), reached = Tagged (w [0], w [1]);
			if (player == null || reached == null) break;
			Host.Contact (player.GetComponent<Collider> (), reached.GetComponent<Collider> (), w [0] == "enter");
			Host.Frame ();
			break;
		case "hit":
			GameObject thrown = WithScript (w [0], "PocketBall"), hit = Tagged (w [0], w [1]);
			if (thrown == null || hit == null) break;
			Collider ball = thrown.GetComponent<Collider> (), met = hit.GetComponent<Collider> ();
			Host.Contact (ball, met, true);
			Host.Contact (ball, met, false);
			Host.Frame ();
			break;
		case "tilt":
			Host.attitude = Quaternion.Euler (Number (w [1]), Number (w [2]), Number (w [3]));
			Host.Frame ();
			break;
		case "ad":
			Host.nextVideo = Enum.Parse<ShowResult> (w [1], true);
			break;
		case "show":
			Show ();
			break;
		case "play":
			// What the title scene does: the city scene is loaded again.
			UnityEngine.SceneManagement.SceneManager.LoadScene ("City");
			CityScene.Build ();
			Host.Frame ();
			break;
		default:
			Console.WriteLine ("  unknown action; use wait, click, tap, swipe, key, enter, leave, hit, tilt, ad, show or play");
			break;
		}
	}

	/// <summary>The first scene object with that component, shown or not.</summary>
	public static T Find<T> () => Host.objects.SelectMany (g => g.GetComponents<T> ()).FirstOrDefault ();

	/// <summary>The object found; when there is none, the action says so.</summary>
	static GameObject Shown (string action, string what, GameObject found) {
		if (found == null) Console.WriteLine ("  nothing to " + action + ": no " + what + " is shown");
		return found;
	}

	static GameObject Tagged (string action, string tag) => Shown (action, tag, GameObject.FindGameObjectWithTag (tag));

	static GameObject WithScript (string action, string type) =>
		Shown (action, type, Host.objects.FirstOrDefault (g => g.activeInHierarchy && g.GetComponents<MonoBehaviour> ().Any (b => b.GetType ().Name == type)));

	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

	static void Touch (TouchPhase phase, float dx, float dy) {
		Host.touches.Add (new Touch { phase = phase, position = new Vector2 (Screen.width / 2 + dx, Screen.height / 4 + dy) });
		Host.Frame ();
	}

	/// <summary>Presses the button wired to the handler, if it is shown and enabled, and runs its
	/// handlers; a handler no button state guards is called as it is.</summary>
	static void Click (string handler) {
		List<KeyValuePair<GameObject, string[]>> buttons = CityScene.wiring.FindAll (b => b.Value [0] == handler);
		if (buttons.Count == 0) {
			Call (handler);
			return;
		}
		KeyValuePair<GameObject, string[]> pressed = buttons.Find (b => b.Key.activeInHierarchy && b.Key.GetComponent<Button> ().interactable && !SlidAway (b.Key));
		if (pressed.Key == null) {
			Console.WriteLine ("  the button of " + handler + " is hidden or disabled");
			return;
		}
		foreach (string call in pressed.Value)
			Call (call);
	}

	/// <summary>On a panel that its animator has slid out of view.</summary>
	static bool SlidAway (GameObject g) {
		Animator panel = g.GetComponentInParent<Animator> ();
		return panel != null && !panel.GetBool ("Show") && !panel.GetBool ("MenuOn");
	}

	static void Call (string handler) {
		string[] words = handler.Split (' ');
		string[] typeAndMethod = words [0].Split ('.');
		MonoBehaviour target = Host.objects.SelectMany (g => g.GetComponents<MonoBehaviour> ()).FirstOrDefault (b => b.GetType ().Name == typeAndMethod [0]);
		MethodInfo method = target?.GetType ().GetMethod (typeAndMethod [1]);
		if (method == null) {
			Console.WriteLine ("  no handler " + words [0] + " in this scene");
			return;
		}
		ParameterInfo[] parameters = method.GetParameters ();
		object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType (words [1], parameters [0].ParameterType, CultureInfo.InvariantCulture) };
		try {
			method.Invoke (target, args);
		} catch (TargetInvocationException e) {
			ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
		}
	}

	/// <summary>What the screen shows: the view, the counters, the texts and the buttons.</summary>
	static void Show () {
		ManagerCity mc = Find<ManagerCity> ();
		if (mc == null) {
			Console.WriteLine ("  scene: " + Host.sceneName + " (the title scene; play starts the city)");
			return;
		}
		string view = mc.sceneCatch.activeSelf ? "catch" : mc.sceneCubemon.activeSelf ? "cubemon data" : "city";
		Console.WriteLine ("  scene: " + view + ", play time " + mc.totalTimeGame.ToString ("0") + " s");
		Console.WriteLine ("  cash " + mc.cantCash + ", keys " + mc.cantKey + ", cubeballs " + string.Join ("/", mc.cantPokeball)
			+ ", food " + string.Join ("/", mc.cantItems) + ", health " + mc.player.GetComponent<PlayerController> ().curHealth
			+ ", cubemons in the city " + mc.contPixEnPantalla);
		IEnumerable<GameObject> shown = Host.objects.Where (g => g.activeInHierarchy && !SlidAway (g));
		Console.WriteLine ("  texts: " + string.Join (" | ", shown.SelectMany (g => g.GetComponents<Text> ()).Where (t => t.enabled && t.text != "").Select (t => t.text.Replace ("\n", " "))));
		Console.WriteLine ("  disabled buttons: " + string.Join (", ", shown.SelectMany (g => g.GetComponents<Button> ()).Where (b => !b.interactable).Select (b => b.name)));
	}
}
