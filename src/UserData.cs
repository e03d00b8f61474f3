/*
 * Serializable save data: replayed flick input, the player's settings, purchases, powers,
 * achievements and per-level heights.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerInputReplayData
{
    /// <summary>
    /// One recorded flick: its x and y components and the time it happened.
    /// </summary>
    public float flickx;
    public float flicky;
    public float flickTime;
}

[Serializable]
public class UserData
{
    public int NoAdPlays;
    /// <summary>
    /// New saves start with ads shown and one level unlocked.
    /// </summary>
    public bool ShowAds = true;
    public DateTime LastFreebie;
    public bool[] FirstPlayDay;
    public bool[] FirstPlayNight;

    //settings
    public bool muteSound;
    public float MusicVolume;
    public float SFXVolume;

    public float Currency;
    public int LevelsUnlocked = 1;

    public bool[] ItemsOwned;
    public bool[] ItemsOn;

    /// <summary>
    /// Permanent, temporary and vanity items are each stored as a string array next to a toggle or
    /// count array.
    /// </summary>
    public string[] Perma;
    public bool[] PermaToggles;
    public int PowersOn;

    public string[] Temp;
    public int[] TempCount;

    public string[] Vanity;
    public bool[] VanityToggles;

    public Inventory Skin;

    public bool[] Achievements;
    public AchievementParams AParams;

    public LevelSaveData[] LevelData;

    public bool[] FriendSaves;

    public bool[] PowerUpChunks;

	public LevelDifficulty.Difficulty obstacleDifficulty;

    public bool Contructed;
}

[Serializable]
public class LevelSaveData
{
    /// <summary>
    /// Two heights kept for each level.
    /// </summary>
    public float dHeight;
    public float nHeight;
}
