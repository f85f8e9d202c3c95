// Stand-in for the SocialConnector share plugin: it opens no share sheet and prints what it is
// asked to post.
using System;

public static class SocialConnector {

	public enum ServiceType {
		Twitter
	}

	public static void PostMessage (ServiceType service, string message, string url, string imagePath) {
		Console.WriteLine ("share: " + service + " | " + message.Replace ("\n", " ") + " | " + url.Replace ("\n", " ") + " | " + imagePath);
	}
}
