/*
 * Runs a console loop that loads the menu scene, then turns each typed line into simulated pointer
 * input or a direct method call on a scene object. Scenes.Build is set as the scene builder before
 * the first LoadLevel, so every level load goes through it. Commands moves Input.mousePosition,
 * sets Input.mouseHeld and sends OnMouseDown, OnMouseDrag and OnMouseUp through
 * Engine.SendMessage, stepping Engine.Frame or Engine.Run between phases. An exception from a
 * command is printed and the loop goes on until input ends or the line is "quit".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the menu, then reads typed commands and delivers them to the scene as Unity
/// delivers touches and button presses.
/// </summary>
public static class Program {
	public static void Main () {
		// Set before LoadLevel so that the "menu" load already goes through Scenes.Build.
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadLevel ("menu");
		Engine.Frame ();
		Console.WriteLine ("menu; commands: tap NAME, hold NAME SECONDS, drag NAME ONTO, swipe DX DY, call NAME METHOD [ARG], wait SECONDS, look, quit");
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Console.WriteLine (Commands.Run (line));
			} catch (Exception e) {
				// Reflection wraps exceptions thrown by an invoked method, so the inner message is
				// printed when there is one.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}
}

public static class Commands {
	/// <summary>Carries out one command and tells what it did, or why it could not.</summary>
	public static string Run (string line) {
		// Runs of spaces are dropped, so a blank line gives an empty reply, but no argument can
		// contain a space: an object named "Main Camera" can't be addressed.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return "";
		}
		if (w [0] == "wait") {
			// A missing argument throws, and Main prints the error; the invariant culture means
			// "1.5" parses the same in any locale.
			Engine.Run (Seconds (w [1]));
			return "waited " + w [1] + " s";
		}
		if (w [0] == "swipe") {
			// The pointer is held at the screen origin for one frame, then at (DX, DY) for the
			// next, so scripts see it move by DX, DY while held.
			Input.mouseHeld = true;
			Input.mousePosition = new Vector3 (0, 0);
			Engine.Frame ();
			Input.mousePosition = new Vector3 (Seconds (w [1]), Seconds (w [2]));
			Engine.Frame ();
			Input.mouseHeld = false;
			return "swiped; the camera is at " + Camera.main.transform.position;
		}
		if (w [0] == "look") {
			// One line per active object with a sprite or non-empty text; Describe returns null
			// for the rest.
			return string.Join ("\n", Engine.Objects ().Where (go => go.activeInHierarchy).Select (Describe).Where (d => d != null));
		}
		if (!new [] { "tap", "hold", "drag", "call" }.Contains (w [0])) {
			return "unknown command: " + w [0];
		}
		GameObject target = w.Length > 1 ? GameObject.Find (w [1]) : null;
		if (target == null) {
			return "no such object: " + (w.Length > 1 ? w [1] : "");
		}
		switch (w [0]) {
		case "tap":
		case "hold":
			// When no component handles OnMouseDown, no release is sent.
			if (!Press (target)) {
				return target.name + " takes no touch";
			}
			if (w [0] == "hold") {
				// Running the engine between press and release lets hold timers pass: "hold
				// CoopSlot0 0.3" outlasts ClickSelectCoop's 0.2 s timer, so that release counts as
				// a hold.
				Engine.Run (Seconds (w [2]));
			}
			Release (target);
			return (w [0] == "tap" ? "tapped " : "held ") + target.name;
		case "drag":
			GameObject onto = GameObject.Find (w [2]);
			if (onto == null) {
				return "no such object: " + w [2];
			}
			if (!Press (target)) {
				return target.name + " takes no touch";
			}
			Engine.Frame ();
			// The pointer moves to the screen point of the ONTO object before OnMouseDrag, so a
			// drag handler reading the pointer finds the drop spot there.
			Input.mousePosition = Camera.main.WorldToScreenPoint (onto.transform.position);
			Engine.SendMessage (target, "OnMouseDrag");
			Engine.Frame ();
			Release (target);
			return "dragged " + target.name + " onto " + onto.name;
		}
		// call NAME METHOD [ARG]
		object[] args = w.Skip (3).Select (a => int.TryParse (a, out int n) ? (object)n : GameObject.Find (a)).ToArray ();
		foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour> ()) {
			// Picks the first public instance method with a matching name and parameter count,
			// checking components in order; argument types aren't compared, so a mismatch makes
			// Invoke throw.
			MethodInfo m = b.GetType ().GetMethods (BindingFlags.Public | BindingFlags.Instance).FirstOrDefault (x => x.Name == w [2] && x.GetParameters ().Length == args.Length);
			if (m != null) {
				m.Invoke (b, args);
				return "called " + b.GetType ().Name + "." + m.Name + " on " + target.name;
			}
		}
		return "no such method: " + w [2] + " on " + target.name;
	}

	static float Seconds (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static bool Press (GameObject go) {
		// The pointer is put on the target first, so scripts reading Input.mousePosition see the
		// press land on it.
		Input.mousePosition = Camera.main.WorldToScreenPoint (go.transform.position);
		Input.mouseHeld = true;
		return Engine.SendMessage (go, "OnMouseDown");
	}

	static void Release (GameObject go) {
		Engine.SendMessage (go, "OnMouseUp");
		Input.mouseHeld = false;
	}

	static string Describe (GameObject go) {
		// A SpriteRenderer's sprite wins; a UI Image's sprite is the fallback.
		Sprite sprite = go.GetComponent<SpriteRenderer> ()?.sprite ?? go.GetComponent<Image> ()?.sprite;
		Text text = go.GetComponent<Text> ();
		if (sprite == null && (text == null || text.text == "")) {
			return null;
		}
		return go.name + ":" + (sprite != null ? " [" + sprite.name + "]" : "") + (text != null && text.text != "" ? " \"" + text.text + "\"" : "");
	}
}
