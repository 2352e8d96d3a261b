/*
 * Reads commands from standard input until it ends and turns each one into Host calls. The scene
 * builders are registered and the Loading scene is loaded first, then Run handles every line.
 * Commands that give input also run one frame. Show prints the active Text, the last frame's GUI
 * labels and where each collider stands.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game's scenes from commands typed one a line: frames N, tap [NAME], key K,
/// click NAME METHOD, gui LABEL, scene NAME, show.
/// </summary>
public static class Program {

	public static void Main () {
		// This must come first: LoadScene looks the name up in Host.Scenes, and a name that is not
		// registered throws.
		Scenes.Register ();
		Host.LoadScene ("Loading");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words [0]) {
		case "frames":
			Host.Frames (int.Parse (words [1]));
			break;
		case "tap":
			Host.Tap (words.Length > 1 ? words [1] : null);
			// The frame runs now because Host.Frame clears touches, keys and pressedButton at its
			// end, so input set here counts for this one frame only.
			Host.Frame ();
			break;
		case "key":
			Host.Key (words [1]);
			Host.Frame ();
			break;
		case "click":
			GameObject target = GameObject.Find (words [1]);
			if (target == null) {
				Console.WriteLine ("no active object " + words [1]);
				return;
			}
			target.SendMessage (words [2]);
			Host.Frame ();
			break;
		case "gui":
			// The words are joined again so that a label with spaces still equals the string
			// MenuBase.Button compares against exactly.
			Host.pressedButton = string.Join (" ", words.Skip (1));
			Host.Frame ();
			break;
		case "scene":
			Host.LoadScene (words [1]);
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static void Show () {
		foreach (GameObject go in Host.Active) {
			Text text = go.GetComponent<Text> ();
			if (text != null) {
				Console.WriteLine (go.name + ": " + text.text);
			}
		}
		foreach (string label in Host.labels) {
			Console.WriteLine ("GUI: " + label);
		}
		foreach (GameObject go in Host.Active) {
			if (go.GetComponent<Collider2D> () != null) {
				Console.WriteLine (go.name + " at " + (Vector2)go.transform.position);
			}
		}
	}
}
