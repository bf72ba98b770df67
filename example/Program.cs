using System;
using UnityEngine;

/// <summary>
/// Starts the game in scene 0 and plays the commands typed on standard input, one a line.
/// --android sets the platform to Android and presses with touches.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Host.Start(Array.IndexOf(args, "--android") >= 0);
		Console.Write(Host.Describe());
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line)) {
		}
		if (!Player.quit) {
			Application.Quit();
		}
	}
}
