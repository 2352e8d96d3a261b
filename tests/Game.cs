using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts clean (PlayerPrefs, Utils, Facebook, score files), loads a scene and plays it
/// through the example program's commands; what the stand-ins print is kept in Output.
/// </summary>
public abstract class Game : IDisposable {

	readonly StringWriter output = new StringWriter ();
	protected readonly string ServerFile = Path.GetTempFileName ();
	protected readonly string FacebookFile = Path.GetTempFileName ();

	protected Game () {
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		Utils.Pause = false;
		Utils.IsContinue = false;
		FB.LogOut ();
		Environment.SetEnvironmentVariable ("EGGJUMP_SCORE_FILE", ServerFile);
		Environment.SetEnvironmentVariable ("FB_SCORES_FILE", FacebookFile);
		Environment.SetEnvironmentVariable ("FB_ACCOUNT", null);
		Console.SetOut (output);
	}

	public void Dispose () {
		File.Delete (ServerFile);
		File.Delete (FacebookFile);
	}

	protected string Output { get { return output.ToString (); } }

	protected static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	protected static GameObject Find (string name) { return GameObject.Find (name); }

	protected static string TextOf (string name) { return Find (name).GetComponent<Text> ().text; }

	protected static ClickEvents Clicks { get { return Find ("ClickEvents").GetComponent<ClickEvents> (); } }

	protected static EggController Egg { get { return Find ("Egg").GetComponent<EggController> (); } }

	/// <summary>Loads the game and starts a round with a tap on empty screen.</summary>
	protected static void StartRound () {
		Run ("scene EggsGame", "frames 2", "tap");
	}

	/// <summary>
	/// A jump timed to fall back when the first panel's nest is at the far end of its swing, so it
	/// misses, and the egg is back in Nest1 when the wait ends.
	/// </summary>
	protected static void Miss () {
		Run ("tap", "frames 219");
	}

	/// <summary>Each score row's text under the child that ClickEvents fills (Image1 score, Image2 rank, Image3 name).</summary>
	protected static string[] Rows (GameObject panel, string child) {
		return panel.transform.Cast<Transform> ().Select (row => row.Find (child).GetChild (0).GetComponent<Text> ().text).ToArray ();
	}

	protected static int Count (string namePrefix) {
		return Host.Active.Count (o => o.name.StartsWith (namePrefix));
	}
}
