// Stand-in for the game's server: receives each request line that the game's NetClient sends,
// keeps it and prints it. It answers nothing.
using System;
using System.Collections.Generic;

public static class GameServer {
	public static readonly List<string> Requests = new List<string>();

	public static void Receive(string line) {
		Requests.Add(line);
		Console.WriteLine("GameServer <- " + line);
	}
}
