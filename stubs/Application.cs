// Stand-in for the Unity engine: the application, PlayerPrefs (kept in a file), scenes, and Unity's
// Social API (leaderboard and achievements), which keeps and prints what is reported.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Application {
		static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Cubemon");

		/// <summary>A folder the host or a test may set.</summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory (dataPath); return dataPath; }
			set { dataPath = value; }
		}

		public static void OpenURL (string url) => Host.Record ("URL opened: " + url);

		public static void Quit () {
			Host.quit = true;
			Host.Record ("application quit");
		}
	}

	/// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath; a missing key gives the default.</summary>
	public static class PlayerPrefs {
		sealed class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float> ();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
		}

		static Store store;
		static string storeFile;

		static Store Values {
			get {
				string file = Path.Combine (Application.persistentDataPath, "PlayerPrefs.json");
				if (file != storeFile) {
					store = File.Exists (file) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (file)) : new Store ();
					storeFile = file;
				}
				return store;
			}
		}

		static void Save () => File.WriteAllText (storeFile, JsonSerializer.Serialize (store));

		public static int GetInt (string key, int defaultValue = 0) => Values.ints.TryGetValue (key, out int v) ? v : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0f) => Values.floats.TryGetValue (key, out float v) ? v : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Values.strings.TryGetValue (key, out string v) ? v : defaultValue;
		public static void SetInt (string key, int value) { Values.ints[key] = value; Save (); }
		public static void SetFloat (string key, float value) { Values.floats[key] = value; Save (); }
		public static void SetString (string key, string value) { Values.strings[key] = value; Save (); }
	}

	public static class Social {
		public static void ReportScore (long score, string board, Action<bool> callback) {
			Host.Record ("score reported: " + score + " on " + board);
			callback (true);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Host.Record ("achievement reported: " + achievementID + " at " + progress + "%");
			callback (true);
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>The scene's objects go and the name is kept; the host builds the next scene.</summary>
	public static class SceneManager {
		public static void LoadScene (string sceneName) => Host.LoadScene (sceneName);
	}
}
