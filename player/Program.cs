// The player: the host's part of the game. Loads scene 0 on the engine stand-in and turns typed lines into input.
using System;
using System.IO;
using UnityEngine.StandIn;

public static class Program
{
	public static void Main()
	{
		Engine.PersistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".george-climbs", "save");
		Driver driver = new Driver(Console.Out);
		driver.Start();
		string line;
		while ((line = Console.ReadLine()) != null && driver.Execute(line))
		{
		}
	}
}
