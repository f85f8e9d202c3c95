using System;
using System.Text;

// The host's part: starts the game, then reads one command a line; end of input quits.
public static class Program {

	public static void Main (string[] args) {
		Console.OutputEncoding = Encoding.UTF8;
		Host.Start (args.Length > 0 ? args [0] : null);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (!Host.Run (line)) {
				return;
			}
		}
		Host.Run ("quit");
	}
}
