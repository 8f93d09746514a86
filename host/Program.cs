// Starts the game in the main menu and reads the host's commands from standard input; saved
// preferences are kept in the file named by the first argument (playerprefs.txt by default).
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Scenes.Boot(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null) Commands.Run(line);
		// Unity writes the preferences on quit.
		PlayerPrefs.Save();
	}
}
