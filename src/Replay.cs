using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Replay													  // must be a class (= null)
{
	public string Replay_ID;
	public float Height;
	public string Level;												 // LevelArt name
	public DateTime CreationDateTime;									// UTC
	public string TimeOfDay;											 // TimeMode name
	public uint Seed;
	public bool FriendSaved;
	public LevelPowerUpTrigger.PowerUps PowerUpChunkDrawn;
	public LevelDifficulty.Difficulty ObsChunkDrawn;
	public List<string> PermPowerUps;
	public List<float> YList;
	public GeorgeReplayData _georgeReplayData;
	public PlayerInputReplayData _inputReplayData;
	public float deathTime;
}
