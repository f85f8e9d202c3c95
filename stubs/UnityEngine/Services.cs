// Stand-in for Unity's services: input, camera and screen, the application, saved prefs,
// resources, sprites and a plain audio device that prints what it plays, pauses or stops.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	// The host feeds one pointer: a press or release holds for one frame.
	public static class Input {
		static bool down;
		static bool up;

		public static Vector3 mousePosition { get; private set; }

		internal static void Set (bool press, bool release, Vector3 pointer) {
			down = press;
			up = release;
			mousePosition = pointer;
		}

		/// <summary>
		/// Only button 0 can report a press here; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && up;
		}
	}

	// Orthographic, 100 px per world unit, the world origin at the screen's centre.
	public class Camera : Behaviour {
		public static Camera main {
			get {
				// This stub takes the first active camera, whatever its tag; Unity's Camera.main
				// is the first enabled camera tagged MainCamera.
				List<Camera> cameras = Engine.Active<Camera> ();
				return cameras.Count > 0 ? cameras [0] : null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 origin = transform.position;
			// The input z is ignored and z comes out as 0; Unity places the point position.z in
			// front of the camera.
			return new Vector3 (origin.x + (position.x - Screen.width / 2) / 100f, origin.y + (position.y - Screen.height / 2) / 100f, 0f);
		}
	}

	public static class Screen {
		public static int sleepTimeout;

		public static int width {
			get { return 800; }
		}

		public static int height {
			get { return 1280; }
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum RuntimePlatform {
		Android,
		IPhonePlayer
	}

	public static class Application {
		// A 1 x 1 transparent PNG: the blank placeholder a screenshot writes.
		const string blankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

		static string dataPath;

		public static string persistentDataPath {
			get { return dataPath ?? Path.GetFullPath ("save"); }
			set { dataPath = value; }
		}

		public static RuntimePlatform platform {
			// This is always Android here; Unity reports the device that is actually running.
			get { return RuntimePlatform.Android; }
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("open URL: " + url);
		}

		public static void CaptureScreenshot (string filename) {
			Directory.CreateDirectory (persistentDataPath);
			string file = Path.Combine (persistentDataPath, filename);
			File.WriteAllBytes (file, Convert.FromBase64String (blankPng));
			Console.WriteLine ("screenshot: " + file);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	// Kept in memory, written to a file under persistentDataPath on Save.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static void Reload () {
			values = File.Exists (FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath))
				: new Dictionary<string, string> ();
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					Reload ();
				}
				return values;
			}
		}

		public static void SetInt (string key, int value) {
			Values [key] = value.ToString ();
		}

		public static int GetInt (string key, int defaultValue) {
			string s;
			int v;
			return Values.TryGetValue (key, out s) && int.TryParse (s, out v) ? v : defaultValue;
		}

		public static void SetString (string key, string value) {
			Values [key] = value;
		}

		public static string GetString (string key, string defaultValue) {
			string s;
			return Values.TryGetValue (key, out s) ? s : defaultValue;
		}

		public static void Save () {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (Values));
		}
	}

	// Reads the Resources folder beside the program: a sprite from a PNG of that name, a
	// ScriptableObject from JSON naming its class in "m_Script", or an asset the host registered.
	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path) {
			Object asset;
			if (assets.TryGetValue (path, out asset)) {
				return asset;
			}
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (File.Exists (file + ".png")) {
				return new Sprite { name = Path.GetFileName (path) };
			}
			if (!File.Exists (file + ".json")) {
				return null;
			}
			string json = File.ReadAllText (file + ".json");
			string script = JsonDocument.Parse (json).RootElement.GetProperty ("m_Script").GetString ();
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type type = a.GetType (script);
				if (type != null) {
					asset = (Object)JsonSerializer.Deserialize (json, type, new JsonSerializerOptions { IncludeFields = true });
					asset.name = Path.GetFileName (path);
					return asset;
				}
			}
			return null;
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path) as T;
		}

		/// <summary>
		/// This does nothing here; Unity unloads assets that are no longer referenced and returns
		/// an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets () {
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
		public Color color = Color.white;
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		float position;
		double playedAt;

		public bool isPlaying { get; private set; }

		// Seconds into the clip.
		public float time {
			// The time keeps growing while playing and never ends, looped or not; Unity wraps or
			// stops at the clip's length.
			get { return isPlaying ? position + (float)(Engine.time - playedAt) : position; }
		}

		public void Play () {
			Run (0f, "play");
		}

		public void UnPause () {
			Run (position, "resume");
		}

		void Run (float from, string verb) {
			position = from;
			playedAt = Engine.time;
			isPlaying = true;
			Console.WriteLine ("audio: " + verb + " " + clip.name + " at " + from.ToString ("0.00") + "s");
		}

		public void Pause () {
			if (isPlaying) {
				position = time;
				isPlaying = false;
				Console.WriteLine ("audio: pause " + clip.name + " at " + position.ToString ("0.00") + "s");
			}
		}

		public void Stop () {
			if (isPlaying || position > 0f) {
				Console.WriteLine ("audio: stop " + clip.name);
			}
			isPlaying = false;
			position = 0f;
		}

		public void PlayOneShot (AudioClip shot, float volumeScale) {
			Console.WriteLine ("audio: once " + shot.name + " (volume " + volumeScale + ")");
		}
	}
}
