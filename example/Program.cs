// Starts the game on 1Main and takes the steps given, printing each scene and what changed on it.
using System;
using System.IO;
using System.Runtime.CompilerServices;

public static class Program
{
	static string Here([CallerFilePath] string file = "")
	{
		return Path.GetDirectoryName(file);
	}

	public static void Main(string[] steps)
	{
		Player.echo = line => Console.WriteLine("  | " + line);
		Player.Start(Path.Combine(Here(), "save"));
		Show();
		foreach (string step in steps)
		{
			if (UnityEngine.Engine.quit)
				break;
			Console.WriteLine("> " + step);
			Player.Step(step);
			Show();
		}
	}

	static void Show()
	{
		Console.WriteLine("[" + Player.Scene + "]");
		foreach (string line in Player.Changes())
			Console.WriteLine("  " + line);
	}
}
