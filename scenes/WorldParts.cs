// Parts of the Game and ReplayGame scenes' world: the small controllers of bugs, bats and drones, and the designer
// chunks of ChunkContainer (index 0 is the tutorial start).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static class Controllers
{
	static AnimatorController s_Bug, s_Bat, s_Propeller, s_DroneBug;

	// A bug patrols and turns, and once infected flies red and turns toward its target.
	public static AnimatorController Bug
	{
		get
		{
			if (s_Bug != null) return s_Bug;
			s_Bug = new AnimatorController("Bug");
			State fly = s_Bug.Root.AddState("Fly");
			Turn<BugTurnBehaviour>(fly, "turn");
			State infected = s_Bug.Root.AddState("Infected");
			fly.AddTransition(infected).When("infected", true);
			infected.AddTransition(fly).When("infected", false);
			Turn<InfectedBugTurnBehaviour>(infected, "infectedturn");
			return s_Bug;
		}
	}

	public static AnimatorController Bat
	{
		get { return s_Bat ?? (s_Bat = Flier("Bat", "Fly", null, false)); }
	}

	// The propeller and the bug that carry a moving branch (states named as the platform code plays them).
	public static AnimatorController Propeller
	{
		get { return s_Propeller ?? (s_Propeller = Flier("Propeller", "Drone", "drone", true)); }
	}

	public static AnimatorController DroneBug
	{
		get { return s_DroneBug ?? (s_DroneBug = Flier("DroneBug", "Drone_Fly", "fly", false)); }
	}

	static AnimatorController Flier(string name, string flying, string when, bool still)
	{
		AnimatorController c = new AnimatorController(name);
		State rest = c.Root.AddState("Still");
		State fly = c.Root.AddState(flying);
		if (when != null)
			rest.AddTransition(fly).When(when, true);
		else
			c.Root.DefaultState = fly;
		if (name == "Bat")
			Turn<BatTurnBehaviour>(fly, "turn");
		else if (!still)
			Turn<DroneFlyBehaviour>(fly, "turn");
		return c;
	}

	// A short turn state entered on the bool; its behaviour clears the bool as the turn ends.
	static void Turn<T>(State from, string param) where T : StateMachineBehaviour
	{
		State turn = from.Parent.AddState(from.Name + "Turn", 0.3f, false);
		turn.AddBehaviour<T>();
		from.AddTransition(turn).When(param, true);
		turn.AddTransition(from, 1f);
	}

	// A one-state controller whose trigger plays a second state once (friends, snakes, landing boomps).
	public static AnimatorController OneShot(string name, string trigger, float length = 1f)
	{
		AnimatorController c = new AnimatorController(name);
		State idle = c.Root.AddState("Idle");
		State act = c.Root.AddState(trigger, length, false);
		idle.AddTransition(act).WhenTrigger(trigger);
		act.AddTransition(idle, 1f);
		return c;
	}
}

public static class Chunks
{
	public static List<Chunk> All()
	{
		List<Chunk> chunks = new List<Chunk>();
		Chunk tutorial = Make("TutStart", Chunk.ChunkType.Tutorial, Lane(1, 0f), Lane(2, 0.24f), Lane(1, 0.48f));
		tutorial.chunkTexts.Add(new ChunkText { text = "Pull down___and release", normalizedPos = new Vector2(0.5f, -0.12f) });
		tutorial.chunkTexts.Add(new ChunkText { text = "Jump from___branch to branch", normalizedPos = new Vector2(0.5f, 0.36f) });
		chunks.Add(tutorial);
		Chunk zigzag = Make("Zigzag", Chunk.ChunkType.Game, Lane(0, 0f), Lane(2, 0.22f), Lane(3, 0.44f));
		zigzag.chunkArt = LevelManager.LevelArt.Mystery;
		zigzag.secondaryDifficulty = LevelDifficulty.Difficulty.Medium;
		zigzag.canBeReversed = true;
		zigzag.bugPositions.Add(new Vector2(0.5f, 0.3f));
		chunks.Add(zigzag);
		Chunk vines = Make("Vines", Chunk.ChunkType.Game, Lane(1, 0f), Lane(3, 0.22f), Lane(1, 0.47f));
		vines.platforms[0].isVine = true;
		vines.chunkArt = LevelManager.LevelArt.Mystery;
		vines.chunkDifficulty = LevelDifficulty.Difficulty.Medium;
		vines.secondaryDifficulty = LevelDifficulty.Difficulty.Hard;
		chunks.Add(vines);
		Chunk obstacles = Make("Obstacles", Chunk.ChunkType.Obstacle, Lane(1, 0f), Lane(2, 0.3f), Lane(1, 0.55f));
		obstacles.obstacles.Add(new Obstacle { normalizedPos = new Vector2(0.6f, 0.2f), topFace = Obstacle.Hazard.Spike, bottomFace = Obstacle.Hazard.Bounce });
		obstacles.purpleBugPositions.Add(new Vector2(0.6f, 0.4f));
		obstacles.chunkArt = LevelManager.LevelArt.Mystery;
		chunks.Add(obstacles);
		// A friend to rescue on the second branch, one chunk for each (offered above 120 units of the friend's level)
		for (Friend_Platform_Property.Buddy friend = 0; friend < Friend_Platform_Property.Buddy.COUNT; friend++)
		{
			Chunk chunk = Make(friend + "Rescue", Chunk.ChunkType.Friend, Lane(1, 0f), Lane(2, 0.25f), Lane(0, 0.5f));
			chunk.platforms[1].isFriendPlatform = true;
			chunk.platforms[1].friendNormPos = new Vector2(0.7f, 0.28f);
			chunk.friend = friend;
			chunks.Add(chunk);
		}
		// A power-up on the first branch, one chunk for each power (offered above 150 units, one not yet tried)
		for (LevelPowerUpTrigger.PowerUps power = 0; power < LevelPowerUpTrigger.PowerUps.COUNT; power++)
		{
			Chunk chunk = Make(power.ToString(), Chunk.ChunkType.PowerUp, Lane(1, 0f), Lane(2, 0.25f), Lane(0, 0.5f));
			chunk.platforms[0].isPowerUp = true;
			chunk.powerUp = power;
			chunks.Add(chunk);
		}
		// One modifier each, on the first branch (the bouncers launch from branch to branch)
		foreach (string name in new[] { "Bouncers", "Mover", "Slider", "Spikes" })
		{
			int first = name == "Spikes" ? 3 : 1;
			Chunk chunk = Make(name, Chunk.ChunkType.Game, Lane(first, 0f), Lane(4 - first, 0.25f), Lane(first, 0.5f), Lane(2, 0.75f));
			PlatformChunk one = chunk.platforms[0];
			one.isMoving = name == "Mover";
			one.isTargetOnLane = one.isMoving;
			one.targetLane = 2;
			one.moveSpeed = 0.5f;
			one.isSliding = name == "Slider";
			one.slideSpeed = 0.5f;
			one.isFlipping = name == "Spikes";
			one.flipDuration = 8f;
			for (int i = 0; i < 2 && name == "Bouncers"; i++)
			{
				chunk.platforms[i].isBouncy = chunk.platforms[i].launchToNextPlatform = true;
				chunk.platforms[i].bounceDuration = 2f;
			}
			chunk.chunkArt = LevelManager.LevelArt.Mystery;
			chunk.chunkDifficulty = LevelDifficulty.Difficulty.Medium;
			chunk.secondaryDifficulty = LevelDifficulty.Difficulty.Hard;
			chunks.Add(chunk);
		}
		return chunks;
	}

	static Chunk Make(string name, Chunk.ChunkType type, params PlatformChunk[] platforms)
	{
		Chunk chunk = new Chunk { chunkName = name, chunkType = type };
		chunk.platforms.AddRange(platforms);
		for (int i = 0; i < platforms.Length - 1; i++)
			platforms[i].drawBugsFromThis = true;
		return chunk;
	}

	// A branch on a lane, y in screen pairs (16.6 units) above the chunk's first branch.
	static PlatformChunk Lane(int lane, float y)
	{
		return new PlatformChunk { isOnLane = true, lane = lane, normalizedStart = new Vector2(lane / 3f, y) };
	}
}
