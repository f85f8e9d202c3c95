// Stand-in for the IMobileSdkAdsUnityPlugin ad service: it serves no ads and prints each call.
using System;

public static class IMobileSdkAdsUnityPlugin {

	public enum AdType {
		Banner
	}

	public enum AdAlignPosition {
		Center
	}

	public enum AdValignPosition {
		Bottom
	}

	public static void registerInline (string publisherId, string mediaId, string spotId) {
		Console.WriteLine ("ad: register inline " + publisherId + " " + mediaId + " " + spotId);
	}

	public static void registerFullScreen (string publisherId, string mediaId, string spotId) {
		Console.WriteLine ("ad: register full screen " + publisherId + " " + mediaId + " " + spotId);
	}

	public static void addObserver (string gameObjectName) {
		Console.WriteLine ("ad: observer " + gameObjectName);
	}

	public static void start (string spotId) {
		Console.WriteLine ("ad: start " + spotId);
	}

	public static void show (string spotId) {
		Console.WriteLine ("ad: show " + spotId);
	}

	public static void show (string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool visible) {
		Console.WriteLine ("ad: show " + spotId + " " + type + " " + align + "/" + valign);
	}
}
