using System;
using UnityEngine;

// The start: plays the engine's part for the game. It opens the title and runs the typed
// commands; the optional argument names a file that keeps PlayerPrefs.
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0) Engine.UsePrefsFile(args[0]);
		Scenes.Register();
		Engine.Open(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Commands.Run(line); }
			catch (Exception e) { Console.WriteLine("bad command: " + line + " (" + e.Message + ")"); }
		}
	}
}
