/*
 * Keeps the player's progress in a JSON file in the persistent data folder. SaveGame copies the
 * bug balance into GameManager.saveData and writes it; the other managers keep their own parts of
 * saveData up to date themselves. LoadGame, called by GameManager at start-up, reads the file back
 * or, on a first start (or an unreadable file), builds a new save with its arrays sized for the
 * levels, friends, shop listings, achievements and level power-ups. It is kept across scenes.
 */
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class GameSaveSystem : MonoBehaviour
{
	private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { IncludeFields = true };

	//this is the singleton
	private static GameSaveSystem instance = null;
	public static GameSaveSystem Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake ()
	{
		// A later copy destroys its GameObject and stops, leaving the first one in place.
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private static string SavePath()
	{
		return Path.Combine(Application.persistentDataPath, "UserData.json");
	}

	public void SaveGame()
	{
		GameManager.saveData.Currency = GameManager.Instance.TotalBugs;

		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(SavePath(), JsonSerializer.Serialize(GameManager.saveData, s_JsonOptions));
	}

	public static UserData LoadGame()
	{
		if(File.Exists(SavePath()))
		{
			try
			{
				UserData saved = JsonSerializer.Deserialize<UserData>(File.ReadAllText(SavePath()), s_JsonOptions);
				if(saved != null)
				{
					return saved;
				}
			}
			catch(JsonException e)
			{
				Debug.LogWarning("Save file unreadable, starting a new one: " + e.Message);
			}
		}
		return NewSave();
	}

	// The save of a first start
	private static UserData NewSave()
	{
		UserData data = new UserData();

		int levels = Enum.GetValues(typeof(LevelManager.LevelArt)).Length;
		data.FirstPlayDay = new bool[levels];
		data.FirstPlayNight = new bool[levels];
		data.LevelData = new LevelSaveData[levels];
		for(int i = 0; i < levels; i++)
		{
			data.FirstPlayDay[i] = true;
			data.FirstPlayNight[i] = true;
			data.LevelData[i] = new LevelSaveData();
		}
		data.FriendSaves = new bool[(int)Friend_Platform_Property.Buddy.COUNT];

		// PowerUpManager's Awake may not have run yet, so its object is looked up
		PowerUpManager powerUps = FindObjectOfType<PowerUpManager>();
		int items = powerUps != null ? powerUps.ShopListings.Count : 0;
		data.ItemsOwned = new bool[items];
		data.ItemsOn = new bool[items];
		for(int i = 0; i < items; i++)
		{
			data.ItemsOwned[i] = powerUps.ShopListings[i].Owned;
			data.ItemsOn[i] = powerUps.ShopListings[i].On;
		}

		data.Achievements = new bool[Enum.GetValues(typeof(AchievementMonitor.Achieve)).Length];
		data.PowerUpChunks = new bool[(int)LevelPowerUpTrigger.PowerUps.COUNT];
		data.MusicVolume = 1;
		data.SFXVolume = 1;
		data.AParams = new AchievementParams();
		data.Skin = new Inventory();
		data.Contructed = true;
		return data;
	}
}
