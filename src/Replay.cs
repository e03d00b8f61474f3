/*
 * One shared replay: who made it when and how high, the level and time of day, what rebuilds the
 * level (seed and chunk state), George's state at the start of the replay, his last flick and the
 * time of death, and where and how fast he fell at death (for the web build).
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Replay
{
	public string Replay_ID;
	public DateTime CreationDateTime;									// UTC
	public float Height;
	public string Level;												 // LevelArt name
	public string TimeOfDay;											 // TimeMode name
	public uint Seed;
	public bool FriendSaved;
	public LevelPowerUpTrigger.PowerUps PowerUpChunkDrawn;
	public LevelDifficulty.Difficulty ObsChunkDrawn;
	public List<string> PermPowerUps;
	public List<float> YList;											// height the replay starts from
	public GeorgeReplayData _georgeReplayData;
	public PlayerInputReplayData _inputReplayData;
	public float deathTime;
	public float deathPosx;
	public float deathPosy;
	public float deathVelx;
	public float deathVely;
}
