using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a new scene with its own save folder and drives it with the example's commands.
public abstract class GameTest : IDisposable {

	protected readonly string save = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));

	protected GameTest () {
		Restart ();
	}

	// Starts the game again on the same save; returns what the start printed.
	protected string Restart () {
		return Capture (() => Host.Start (save));
	}

	// Runs the commands; returns what they printed.
	protected static string Run (params string[] commands) {
		return Capture (() => Array.ForEach (commands, command => Host.Run (command)));
	}

	protected static string Capture (Action action) {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		action ();
		return output.ToString ();
	}

	protected static string ToMenu () {
		return Run ("wait 1.2", "tap 400 640");
	}

	// Starts an easy round and waits for the first bundle to lie on the floor.
	protected static string StartEasy () {
		return ToMenu () + Run ("click SceneChangeGameBtn", "click GameModeEasyStart", "wait 4");
	}

	// Takes the bundle lying on the floor at (-2, -4.55) and lets it go at pixel (x, y).
	protected static string Drop (int x, int y) {
		return Run ("down 200 185", "move " + x + " " + y, "up", "wait 2");
	}

	// Lets the bundle on the floor fall through the gap between floor and bar: the round ends.
	protected static string EndRound () {
		return Run ("down 200 185", "move 400 600", "up", "wait 3");
	}

	protected static GameObject Object (string path) {
		return Engine.Scene ().Find (go => Host.Path (go) == path);
	}

	protected static string Text (string path) {
		return Object (path).GetComponent<Text> ().text;
	}

	protected static T Manager<T> () where T : Component {
		return GameObject.Find (typeof (T).Name).GetComponent<T> ();
	}

	public void Dispose () {
		if (Directory.Exists (save)) {
			Directory.Delete (save, true);
		}
	}
}
