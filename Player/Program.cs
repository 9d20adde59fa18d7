// The start: plays the part of the Unity player on a phone. It loads FirstScene, then reads typed
// device input, one command a line, until `quit` or the end of input.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cover-shooter", "prefs.json");
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		Game.Boot(prefs);
		var device = new Device(Console.Out);
		Game.Launch();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			device.Run(line);
	}
}
