using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's part: loads the scene, runs the frames and feeds the typed commands. After each
// command it prints what a player would see change: objects shown or hidden, and each active
// Text whose string changed.
public static class Host {

	static Vector3 pointer;
	static Dictionary<GameObject, bool> states;
	static Dictionary<Text, string> shown;

	/// <summary>Builds and loads the scene, saving under saveFolder (null: "save" here), and runs the first frame.</summary>
	public static void Start (string saveFolder) {
		Engine.NewScene (saveFolder);
		Scene.Build ();
		states = new Dictionary<GameObject, bool> ();
		shown = new Dictionary<Text, string> ();
		foreach (GameObject go in Engine.Scene ()) {
			if (go.transform.parent == null && go.transform.childCount > 0) {
				states [go] = false;
			}
		}
		Engine.Load ();
		Frame (false, false);
		Report ();
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool Run (string line) {
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		switch (words [0]) {
		case "wait":
			int frames = (int)Math.Round (Number (words, 1) / Time.deltaTime);
			for (int f = 0; f < frames && !Engine.Quitting; f++) {
				Frame (false, false);
			}
			break;
		case "tap":
			Point (words);
			Frame (true, false);
			Frame (false, true);
			break;
		case "down":
			Point (words);
			Frame (true, false);
			break;
		case "move":
			Point (words);
			Frame (false, false);
			break;
		case "up":
			Frame (false, true);
			break;
		case "click":
			Click (words.Length > 1 ? words [1] : string.Empty);
			Frame (false, false);
			break;
		case "pause":
		case "resume":
			Engine.Broadcast ("OnApplicationPause", words [0] == "pause");
			break;
		case "show":
			foreach (Text t in Engine.Active<Text> ()) {
				Console.WriteLine (Path (t.gameObject) + ": " + t.text);
			}
			return true;
		case "quit":
			Engine.Broadcast ("OnApplicationQuit");
			Report ();
			return false;
		default:
			Console.WriteLine ("unknown command: " + line + " (wait S, tap X Y, down X Y, move X Y, up, click NAME, pause, resume, show, quit)");
			return true;
		}
		Report ();
		return !Engine.Quitting;
	}

	static float Number (string[] words, int index) {
		return float.Parse (words [index], CultureInfo.InvariantCulture);
	}

	static void Point (string[] words) {
		pointer = new Vector3 (Number (words, 1), Number (words, 2), 0f);
	}

	static void Frame (bool press, bool release) {
		Engine.Frame (press, release, pointer);
	}

	// NAME is an object's name, or A/B for child B of A.
	static void Click (string name) {
		string[] parts = name.Split ('/');
		GameObject go = GameObject.Find (parts [0]);
		for (int i = 1; i < parts.Length && go != null; i++) {
			Transform child = go.transform.Find (parts [i]);
			go = child != null ? child.gameObject : null;
		}
		Button button = go != null && go.activeInHierarchy ? go.GetComponent<Button> () : null;
		if (button == null) {
			Console.WriteLine ("no button shown: " + name);
		} else if (!button.enabled) {
			Console.WriteLine ("button disabled: " + name);
		} else {
			button.onClick.Invoke ();
		}
	}

	static void Report () {
		Dictionary<GameObject, bool> now = new Dictionary<GameObject, bool> ();
		foreach (GameObject go in Engine.Scene ()) {
			bool was;
			if (states.TryGetValue (go, out was) && was != go.activeSelf) {
				Console.WriteLine ((go.activeSelf ? "shown: " : "hidden: ") + Path (go));
			}
			now [go] = go.activeSelf;
		}
		states = now;
		foreach (Text t in Engine.Active<Text> ()) {
			string last;
			if ((shown.TryGetValue (t, out last) ? last : string.Empty) != t.text) {
				shown [t] = t.text;
				Console.WriteLine (Path (t.gameObject) + ": " + t.text);
			}
		}
	}

	public static string Path (GameObject go) {
		Transform parent = go.transform.parent;
		return parent == null ? go.name : Path (parent.gameObject) + "/" + go.name;
	}
}
