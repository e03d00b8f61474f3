using System;
using System.Collections.Generic;
using UnityEngine;

public class ReplayManager : MonoBehaviour
{
	public static ReplayManager Instance;

	public class ShamReplayContainer									 // must be a class (= null)
	{
		public LevelManager.LevelArt Level;
		public GameManager.TimeMode Time;
		public float GlobalTime;
		public uint Seed;
		public bool FriendSaved;
		public LevelPowerUpTrigger.PowerUps PowerUpChunkDrawn;
		public LevelDifficulty.Difficulty ObsChunkDrawn;
		public Vector2 Position;
		public Vector2 Velocity;
		public bool IfPowers;
	}

	public string HashFromWeb = "NoHash";
	public Replay CurrentReplay;
	public ShamReplayContainer WebReplay;
	public List<Replay> Replays;										 // only .Count is used
	public List<Replay> ReplaysFull;									 // needs Replay_ID, Height, Level, CreationDateTime
	public void LoadWebReplay() { }
	public void LoadTestReplay() { }
	public void Reset() { }
	public void SetCurrentContainer(int level) { }
	public void RetrieveReplays() { }
	public void RetrieveRangeOfReplays() { }
	public Replay RetrieveReplay(string replayId) { return null; }
	public void DateSort() { }
	public void HeightSort() { }
	public float ScrollTo() { return 0f; }
	public void CreateReplay() { }
	public void CreateWebReplay() { }
}
