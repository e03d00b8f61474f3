/*
 * Keeps the list of achievements and hands them out. Gameplay calls UpdateAchievement whenever a
 * counter in AParams or a game value may have reached an achievement's threshold; the first time it
 * does, the achievement is marked achieved (in the save too), its reward is paid in bugs, a toast
 * shows it, George smiles if he is about, and the game is saved. A threshold of 0 means the call
 * itself is the deed (a friend's power, a bonk, a close call). Night achievements can only be earned
 * at night; the others at any time. CheckProgress gives how far along one is (0..1) for the overlay
 * and TotalProgress how many are achieved. It is kept across scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementMonitor : MonoBehaviour
{
	// Order must equal the order of the Achievements list (AchievementDisplayObject casts the index).
	public enum Achieve
	{
		Ape, Shep, Tookie, Magnolia, GetBonked, JustSayNo, Height1, Height2, Height3, Height4,
		Dodger1, Dodger2, Dodger3, Challenge, TotalHeight, TheFall, TotalFall, Infected1, Infected2,
		Infected3, Repellant, BugCollector1, BugCollector2, BugCollector3, TotalBugs, OverPowered,
		Level2, Level3, Level4, CloseCall, Cosmetics, Powerups
	}

	public List<Achievement> Achievements = new List<Achievement>
	{
		A("Ape Assist", "Get saved by Ape.", "Ape save", 10),
		A("Trunk Launch", "Get launched by Shep.", "Shep launch", 10),
		A("Bird Brained", "Let Tookie eat bugs for you.", "Tookie", 10),
		A("Bug Spray", "Get rescued by Magnolia.", "Magnolia", 10),
		A("Bonked", "Hit a platform too hard.", "Bonk!", 10),
		A("Just Say No", "Reach 250 ft in one run without collecting a power-up.", "No powers", 50),
		A("Climber", "Reach 100 ft in one run.", "100 ft", 10),
		A("High Climber", "Reach 250 ft in one run.", "250 ft", 25),
		A("Sky Climber", "Reach 500 ft in one run.", "500 ft", 50),
		A("Cloud Climber", "Reach 1000 ft in one run.", "1000 ft", 100),
		A("Dodger", "Reach 100 ft at night.", "100 ft night", 25, GameManager.TimeMode.Night),
		A("Bat Dodger", "Reach 250 ft at night.", "250 ft night", 50, GameManager.TimeMode.Night),
		A("Night Dodger", "Reach 500 ft at night.", "500 ft night", 100, GameManager.TimeMode.Night),
		A("The Challenge", "Reach 2000 ft in one run.", "2000 ft", 200),
		A("Long Haul", "Climb 10000 ft in total.", "10000 ft total", 100),
		A("The Fall", "Fall 100 ft in one fall.", "100 ft fall", 25),
		A("Frequent Faller", "Fall 2500 ft in total.", "2500 ft fallen", 50),
		A("Itchy", "Spend 10 seconds infected.", "10 s infected", 10),
		A("Very Itchy", "Spend 60 seconds infected.", "60 s infected", 25),
		A("Patient Zero", "Spend 300 seconds infected.", "300 s infected", 50),
		A("Forgot the Repellant", "Be taken by the swarm.", "Swarmed", 10),
		A("Bug Collector", "Collect 25 bugs in one run.", "25 bugs", 10),
		A("Bug Catcher", "Collect 50 bugs in one run.", "50 bugs", 25),
		A("Bug Master", "Collect 100 bugs in one run.", "100 bugs", 50),
		A("Bug Hoarder", "Collect 1000 bugs in total.", "1000 bugs total", 100),
		A("Over Powered", "Collect 3 power-ups in one run.", "3 powers", 25),
		A("Explorer", "Unlock the second level.", "2 levels", 25),
		A("Adventurer", "Unlock the third level.", "3 levels", 50),
		A("Globetrotter", "Unlock every level.", "4 levels", 100),
		A("Close Call", "Escape the swarm with less than 2 seconds to spare.", "Close call", 25),
		A("Dressed Up", "Own 3 costumes.", "3 costumes", 50),
		A("Powered Up", "Own 3 power-ups.", "3 power-ups", 50)
	};

	// What each achievement needs, in Achieve order (0: the call itself earns it).
	public float[] Thresholds =
	{
		0, 0, 0, 0, 0,				// Ape, Shep, Tookie, Magnolia, GetBonked
		250,						// JustSayNo: feet this run with no power collected
		100, 250, 500, 1000,		// Height1-4: best feet
		100, 250, 500,				// Dodger1-3: best feet at night
		2000,						// Challenge: feet this run
		10000, 100, 2500,			// TotalHeight, TheFall (highest fall), TotalFall: feet
		10, 60, 300,				// Infected1-3: seconds infected in total
		0,							// Repellant
		25, 50, 100, 1000,			// BugCollector1-3: bugs this run; TotalBugs: bugs in total
		3,							// OverPowered: powers this run
		2, 3, 4,					// Level2-4: levels unlocked
		0,							// CloseCall
		3, 3						// Cosmetics, Powerups: owned
	};

	public AchievementParams AParams = new AchievementParams();

	private static AchievementMonitor instance = null;
	public static AchievementMonitor Instance { get { return instance; } }

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		if (GameManager.saveData != null)
		{
			if (GameManager.saveData.AParams != null)
				AParams = GameManager.saveData.AParams;
			GameManager.saveData.AParams = AParams;
			for (int i = 0; i < Achievements.Count; i++)
				Achievements[i].Achieved = GameManager.saveData.Achievements[i];
		}
	}

	// Earns the achievement the first time its measure reaches the threshold.
	public void UpdateAchievement(Achieve achievement)
	{
		int i = (int)achievement;
		Achievement ach = Achievements[i];
		if (ach.Achieved || (ach.timeToAchieve != GameManager.TimeMode.Day && ach.timeToAchieve != GameManager.Instance.timeMode) ||
			Measure(achievement) < Thresholds[i])
			return;

		ach.Achieved = true;
		GameManager.saveData.Achievements[i] = true;
		GameManager.saveData.AParams = AParams;
		GameManager.Instance.EarnBugs((int)ach.Reward);

		if (NotificationManager.Instance != null)
			NotificationManager.Instance.AddNotification(true, false, true, false, NotificationManager.Instance.AchievementImege, false, ach.Title, ach.Description, ach.Reward.ToString());
		if (GameManager.Instance._playerState)
			GameManager.Instance._playerState.GetComponent<PlayerData>().Smile();

		GameSaveSystem.Instance.SaveGame();
	}

	// How far along an achievement is, 0..1 (the overlay shows it as a fill and a percentage).
	public float CheckProgress(Achieve achievement)
	{
		int i = (int)achievement;
		if (Achievements[i].Achieved)
			return 1f;
		if (Thresholds[i] <= 0f)
			return 0f;
		return Mathf.Clamp01(Measure(achievement) / Thresholds[i]);
	}

	// The number of achievements earned (the trophy badge).
	public int TotalProgress()
	{
		int count = 0;
		foreach (Achievement ach in Achievements)
			if (ach.Achieved)
				count++;
		return count;
	}

	// The counter or game value an achievement is measured by.
	float Measure(Achieve achievement)
	{
		GameManager gm = GameManager.Instance;
		bool running = gm.GetState() == GameManager.GameState.Playing;
		float height = running ? gm.heightAttained : 0f;
		float best = height;

		switch (achievement)
		{
			case Achieve.JustSayNo:
				return AParams.PowersThisRun == 0 ? height : 0f;
			case Achieve.Height1: case Achieve.Height2: case Achieve.Height3: case Achieve.Height4:
				foreach (float h in AParams.LevelCompletions)
					best = Mathf.Max(best, h);
				return best;
			case Achieve.Dodger1: case Achieve.Dodger2: case Achieve.Dodger3:
				if (gm.timeMode != GameManager.TimeMode.Night)
					best = 0f;
				foreach (LevelSaveData level in GameManager.saveData.LevelData)
					best = Mathf.Max(best, level.nHeight);
				return best;
			case Achieve.Challenge:
				return height;
			case Achieve.TotalHeight:
				return AParams.TotalHeight;
			case Achieve.TheFall:
				return AParams.HighestFall;
			case Achieve.TotalFall:
				return AParams.TotalFall;
			case Achieve.Infected1: case Achieve.Infected2: case Achieve.Infected3:
				return AParams.TotalInfection;
			case Achieve.BugCollector1: case Achieve.BugCollector2: case Achieve.BugCollector3:
				return running ? gm.bugsCollected : 0f;
			case Achieve.TotalBugs:
				return AParams.TotalBugs;
			case Achieve.OverPowered:
				return AParams.PowersThisRun;
			case Achieve.Level2: case Achieve.Level3: case Achieve.Level4:
				return LevelManager.Instance.LevelsUnlocked;
			case Achieve.Cosmetics:
				return Owned(ShopItem.PowerType.Vanity);
			case Achieve.Powerups:
				return Owned(ShopItem.PowerType.Perma);
		}
		return 0f;
	}

	int Owned(ShopItem.PowerType type)
	{
		int count = 0;
		foreach (ShopItem item in PowerUpManager.Instance.ShopListings)
			if (item.PowerUpType == type && item.Owned)
				count++;
		return count;
	}

	static Achievement A(string title, string description, string mini, float reward, GameManager.TimeMode time = GameManager.TimeMode.Day)
	{
		return new Achievement { Title = title, Description = description, MiniDescription = mini,
			Reward = reward, timeToAchieve = time };
	}
}
