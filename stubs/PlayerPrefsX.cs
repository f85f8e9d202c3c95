// Working replacement for the PlayerPrefsX helper: longs and int arrays kept in PlayerPrefs as
// text. A missing array reads as `size` copies of the default.
using UnityEngine;

public static class PlayerPrefsX {

	public static void SetLong (string key, long value) {
		PlayerPrefs.SetString (key, value.ToString ());
	}

	public static long GetLong (string key, long defaultValue) {
		long value;
		return long.TryParse (PlayerPrefs.GetString (key, string.Empty), out value) ? value : defaultValue;
	}

	public static void SetIntArray (string key, int[] array) {
		PlayerPrefs.SetString (key, string.Join (",", array));
	}

	public static int[] GetIntArray (string key, int defaultValue, int defaultSize) {
		string text = PlayerPrefs.GetString (key, null);
		if (text == null) {
			int[] filled = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				filled [i] = defaultValue;
			}
			return filled;
		}
		return text.Length == 0 ? new int[0] : System.Array.ConvertAll (text.Split (','), int.Parse);
	}
}
