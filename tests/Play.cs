using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test is a new process of the game with its own save folder, played through the
/// start's scene and actions.</summary>
public abstract class Play : IDisposable {
	protected readonly string folder = Path.Combine (Path.GetTempPath (), "cubemon-test-" + Guid.NewGuid ().ToString ("N"));

	protected Play () => Restart ();

	public void Dispose () => Directory.Delete (folder, true);

	protected void Restart () => Session.Start (folder);

	protected static void Do (params string[] actions) {
		foreach (string action in actions)
			Session.Do (action);
	}

	protected static ManagerCity City => Session.Find<ManagerCity> ();
	protected static ManagerCatch Catch => Session.Find<ManagerCatch> ();
	protected static PocketBall Ball => Session.Find<PocketBall> ();
	protected static float Health { get => City.player.GetComponent<PlayerController> ().curHealth; set => City.player.GetComponent<PlayerController> ().curHealth = value; }

	/// <summary>The first component of that type on a shown object.</summary>
	protected static T Shown<T> () => Host.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<T> ()).FirstOrDefault ();

	/// <summary>Whether the panel's animator is told to show it.</summary>
	protected static bool Shown (string panelTag) => GameObject.FindGameObjectWithTag (panelTag).GetComponent<Animator> ().GetBool ("Show");

	protected static bool Recorded (string start) => Host.records.Exists (r => r.StartsWith (start));

	/// <summary>Owning these cubeballs, the player taps the first cubemon.</summary>
	protected static void Meet (params int[] cubeballs) {
		cubeballs.CopyTo (City.cantPokeball, 0);
		Do ("tap Pixelmon", "wait 0.1");
	}

	protected void SaveAndRestart () {
		Do ("enter SafeHouse", "click ManagerCity.SaveData");
		Restart ();
	}
}
