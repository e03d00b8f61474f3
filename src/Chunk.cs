/*
 * Serializable data for one level chunk: its type, difficulty, art, friend and power-up, plus
 * lists of platforms, bug positions, obstacles and texts. ReverseChunk mirrors every element
 * horizontally in place. Bug x values are flipped as 1 - x, so they act as fractions of the chunk
 * width. NonSerialized fields are not saved with the chunk.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Chunk
{
	public enum ChunkType
	{
		Game,
		Friend,
		PowerUp,
		Tutorial,
		Obstacle
	}

	//Serialized fields for Chunk Manager use only, and then are reset
	public ChunkType chunkType;
	public string chunkName = string.Empty;
	[System.NonSerialized]
	public bool visibility;
	[System.NonSerialized]
	public bool platformsVisibility;
	[System.NonSerialized]
	public int platformListSize;
	[System.NonSerialized]
	public bool bugVisibility;
	[System.NonSerialized]
	public int bugListSize;
	[System.NonSerialized]
	public bool purpleBugVisibility;
	[System.NonSerialized]
	public int purpleBugListSize;
	[System.NonSerialized]
	public bool obstacleVisibility;
	[System.NonSerialized]
	public int obstacleListSize;
	[System.NonSerialized]
	public bool chunkTextVisibility;
	[System.NonSerialized]
	public int chunkTextListSize;
	public bool useGlobalDifficulty;
	public LevelDifficulty.Difficulty secondaryDifficulty = LevelDifficulty.Difficulty.Count;
	
	//Chunk Properties
	public Friend_Platform_Property.Buddy friend;
	public LevelPowerUpTrigger.PowerUps powerUp;
	public LevelManager.LevelArt chunkArt;
	public LevelDifficulty.Difficulty chunkDifficulty;
	public bool canBeReversed;
	public bool randomizeBugMovement = true;

	//Chunk Information
	[SerializeField]
	public List<PlatformChunk> platforms = new List<PlatformChunk>();

	//Chunk Bugs
	[SerializeField]
	public List<Vector2> bugPositions = new List<Vector2>();
	
	//Chunk Bugs
	[SerializeField]
	public List<Vector2> purpleBugPositions = new List<Vector2>();

	//Chunk Obstacles
	[SerializeField]
	public List<Obstacle> obstacles = new List<Obstacle>();
	
	//Chunk Texts
	[SerializeField]
	public List<ChunkText> chunkTexts = new List<ChunkText>();

	//The Chunk Reverse Function
	public void ReverseChunk()
	{
		// Bug positions return to their start after a second call: x 0.2 becomes 0.8 and then 0.2
		// again.
		for (int i = 0; i < platforms.Count; i++)
		{
			platforms[i].ReversePlatform();
		}

		for (int i = 0; i < bugPositions.Count; i++)
		{
			// Vector2 is a struct, so the list entry is replaced whole; assigning x through the
			// list indexer would not compile.
			bugPositions[i] = new Vector2(1.0f - bugPositions[i].x, bugPositions[i].y);
		}
		
		for (int i = 0; i < purpleBugPositions.Count; i++)
		{
			purpleBugPositions[i] = new Vector2(1.0f - purpleBugPositions[i].x, purpleBugPositions[i].y);
		}

		for (int i = 0; i < obstacles.Count; i++)
		{
			obstacles[i].ReverseObstacle();
		}

		for (int i = 0; i < chunkTexts.Count; i++)
		{
			chunkTexts[i].ReverseText();
		}
	}
}
