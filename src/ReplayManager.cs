/*
 * Keeps the shared replays. CreateReplay records the run that just ended from what George, the
 * terrain and the HUD kept of it and uploads it to the replay server. The replay screen picks a
 * container (a level, in the current time mode), RetrieveReplays reads every replay of it,
 * RetrieveRangeOfReplays loads one more page into ReplaysFull, and the sorts order the replays by
 * date or height, newest or highest first. RetrieveReplay downloads one replay by its id for the
 * ReplayGame scene. The web build names its replay in the page hash ("#<id>") and plays it as a
 * ShamReplayContainer. It is kept across scene loads.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class ReplayManager : MonoBehaviour
{
	public static ReplayManager Instance;

	// The cut-down replay of the web build: the death fall only.
	public class ShamReplayContainer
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

	private static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true };

	// Replays shown per page of the replay screen
	[SerializeField]
	private int m_PageSize = 10;

	// The level of the current container
	private LevelManager.LevelArt m_Level;

	// How many replays were loaded before the last page
	private int m_PreviousCount;

	public string HashFromWeb = "NoHash";
	public Replay CurrentReplay;
	public ShamReplayContainer WebReplay;

	// Every replay of the current container
	public List<Replay> Replays = new List<Replay>();

	// The replays loaded so far, page by page
	public List<Replay> ReplaysFull = new List<Replay>();

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// Records the run that just ended and uploads it.
	public void CreateReplay()
	{
		PlayerData george = GameManager.Instance._playerState.GetComponent<PlayerData>();
		TerrainGeneration terrain = TerrainGeneration.Instance;
		Replay replay = new Replay();

		replay.Replay_ID = Guid.NewGuid().ToString("N");
		replay.CreationDateTime = DateTime.UtcNow;
		replay.Height = GameManager.Instance.BestHieghtAttained;
		replay.Level = LevelManager.Instance.currentArt.ToString();
		replay.TimeOfDay = GameManager.Instance.timeMode.ToString();
		replay.Seed = terrain.seed;
		replay.FriendSaved = terrain.friendSaved;
		replay.PowerUpChunkDrawn = terrain.powerUpChunkDrawn;
		replay.ObsChunkDrawn = terrain.obsChunkDrawn;
		replay.PermPowerUps = new List<string>(terrain.permPowerUps);

		// Start from the jump before the last one when it was made in this run, so the last flick
		// is replayed too; otherwise from the last jump.
		float runStart = HUDManager.Instance.TimeAtDeath - HUDManager.Instance.TimeOfRun();
		replay._georgeReplayData = george.replay1.airTime > runStart ? george.replay1 : george.replay2;
		replay.YList = new List<float> { replay._georgeReplayData.posy };
		replay._inputReplayData = george.inputReplay;
		replay.deathTime = george.timeOfDeath;
		replay.deathPosx = HUDManager.Instance.PositionAtDeath.x;
		replay.deathPosy = HUDManager.Instance.PositionAtDeath.y;
		replay.deathVelx = HUDManager.Instance.VelocityAtDeath.x;
		replay.deathVely = HUDManager.Instance.VelocityAtDeath.y;

		ReplayServer.Upload(replay.Replay_ID, replay.Level, replay.TimeOfDay, JsonSerializer.Serialize(replay, s_Json));
	}

	// Clears the lists; the chosen replay stays for the ReplayGame scene.
	public void Reset()
	{
		Replays.Clear();
		ReplaysFull.Clear();
		m_PreviousCount = 0;
	}

	public void SetCurrentContainer(int level)
	{
		m_Level = (LevelManager.LevelArt)level;
	}

	// Reads every replay of the container and starts the paging again.
	public void RetrieveReplays()
	{
		Reset();
		foreach (string json in ReplayServer.List(m_Level.ToString(), GameManager.Instance.timeMode.ToString()))
		{
			Replays.Add(JsonSerializer.Deserialize<Replay>(json, s_Json));
		}
	}

	// Loads the next page.
	public void RetrieveRangeOfReplays()
	{
		m_PreviousCount = ReplaysFull.Count;
		int count = Mathf.Min(m_PageSize, Replays.Count - ReplaysFull.Count);
		ReplaysFull.AddRange(Replays.GetRange(ReplaysFull.Count, count));
	}

	public Replay RetrieveReplay(string replayId)
	{
		string json = ReplayServer.Download(replayId);
		return json == null ? null : JsonSerializer.Deserialize<Replay>(json, s_Json);
	}

	// Newest first
	public void DateSort()
	{
		Sort((a, b) => b.CreationDateTime.CompareTo(a.CreationDateTime));
	}

	// Highest first
	public void HeightSort()
	{
		Sort((a, b) => b.Height.CompareTo(a.Height));
	}

	// The loaded pages always hold the first replays in the chosen order.
	private void Sort(Comparison<Replay> order)
	{
		Replays.Sort((a, b) =>
		{
			int c = order(a, b);
			return c != 0 ? c : string.CompareOrdinal(a.Replay_ID, b.Replay_ID);
		});
		int count = ReplaysFull.Count;
		ReplaysFull.Clear();
		ReplaysFull.AddRange(Replays.GetRange(0, count));
	}

	// Where the previous end of the list now sits, from 0 at the top to 1 at the bottom.
	public float ScrollTo()
	{
		return ReplaysFull.Count > 0 ? (float)m_PreviousCount / ReplaysFull.Count : 0f;
	}

	// The web build asks its page for the hash; the page answers through SetHash.
	public void LoadWebReplay()
	{
		if (GameManager.Instance.WebVersion)
		{
			Application.ExternalCall("HashPass");
		}
	}

	public void SetHash(string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			HashFromWeb = value;
			LoadTestReplay();
		}
	}

	// Plays the replay named by the hash, once.
	public void LoadTestReplay()
	{
		if (HashFromWeb == "NoHash")
		{
			return;
		}
		CreateWebReplay();
		if (WebReplay != null)
		{
			LevelManager.Instance.currentArt = WebReplay.Level;
			GameManager.Instance.SetState(GameManager.GameState.Replay);
		}
	}

	// Builds WebReplay (and CurrentReplay) from the replay named by the hash; the hash is used once.
	public void CreateWebReplay()
	{
		CurrentReplay = RetrieveReplay(HashFromWeb.TrimStart('#'));
		HashFromWeb = "NoHash";
		WebReplay = null;
		if (CurrentReplay == null)
		{
			return;
		}
		WebReplay = new ShamReplayContainer();
		WebReplay.Level = (LevelManager.LevelArt)Enum.Parse(typeof(LevelManager.LevelArt), CurrentReplay.Level);
		WebReplay.Time = (GameManager.TimeMode)Enum.Parse(typeof(GameManager.TimeMode), CurrentReplay.TimeOfDay);
		WebReplay.GlobalTime = CurrentReplay.deathTime;
		WebReplay.Seed = CurrentReplay.Seed;
		WebReplay.FriendSaved = CurrentReplay.FriendSaved;
		WebReplay.PowerUpChunkDrawn = CurrentReplay.PowerUpChunkDrawn;
		WebReplay.ObsChunkDrawn = CurrentReplay.ObsChunkDrawn;
		WebReplay.Position = new Vector2(CurrentReplay.deathPosx, CurrentReplay.deathPosy);
		WebReplay.Velocity = new Vector2(CurrentReplay.deathVelx, CurrentReplay.deathVely);
		WebReplay.IfPowers = CurrentReplay.PermPowerUps != null && CurrentReplay.PermPowerUps.Contains("BugBonus");
	}
}
