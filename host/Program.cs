// The start: `dotnet run --project host [prefs-file]` loads scene 0, then plays one command a line
// from standard input and prints the screen after each; the end of input quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		Host.Run(Host.commandSeconds);
		Console.Write(Host.Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Console.Write(Host.Command(line));
		}
		if (!Engine.quit) Application.Quit();
	}
}
