// Starts the game as the player does, on a fresh save folder, and runs typed commands through the player's driver.
using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Screen = new StringWriter();
	protected readonly Driver Player;
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Engine.PersistentDataPath = SaveFolder;
		Player = new Driver(Screen);
		Player.Start();
	}

	// Runs the lines and returns what they printed.
	protected string Play(params string[] lines)
	{
		int from = Screen.GetStringBuilder().Length;
		foreach (string line in lines)
			Player.Execute(line);
		return Screen.ToString().Substring(from);
	}

	// Starts the player anew on the same save folder, as a second launch of the game.
	protected void Restart()
	{
		Engine.Reset();
		Engine.PersistentDataPath = SaveFolder;
		Player.Start();
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Exceptions);
		Engine.Reset();
		if (Directory.Exists(SaveFolder))
			Directory.Delete(SaveFolder, true);
	}
}
