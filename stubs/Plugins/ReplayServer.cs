// Stand-in for the replay server that shared replays are uploaded to and listed from: each replay is
// one JSON file in a folder under Application.persistentDataPath, grouped by level and time of day.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ReplayServer
{
	private static string Root
	{
		get { return Path.Combine(Application.persistentDataPath, "ReplayServer"); }
	}

	// Whether the server answers: its storage can be reached.
	public static bool Reachable()
	{
		try
		{
			Directory.CreateDirectory(Root);
			return true;
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
		{
			return false;
		}
	}

	// Stores a replay under its id in the list of its level and time of day.
	public static void Upload(string id, string level, string timeOfDay, string json)
	{
		string folder = Path.Combine(Root, level, timeOfDay);
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, id + ".json"), json);
	}

	// Every replay of a level and time of day.
	public static List<string> List(string level, string timeOfDay)
	{
		List<string> replays = new List<string>();
		string folder = Path.Combine(Root, level, timeOfDay);
		if (Directory.Exists(folder))
		{
			string[] files = Directory.GetFiles(folder, "*.json");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				replays.Add(File.ReadAllText(file));
			}
		}
		return replays;
	}

	// One replay by id, or null when there is none.
	public static string Download(string id)
	{
		if (Directory.Exists(Root))
		{
			foreach (string file in Directory.GetFiles(Root, "*.json", SearchOption.AllDirectories))
			{
				if (Path.GetFileNameWithoutExtension(file) == id)
				{
					return File.ReadAllText(file);
				}
			}
		}
		return null;
	}
}
