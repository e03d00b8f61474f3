// George's run, played through the player's commands: aiming, the jump, landing with the tower generated ahead,
// and a fall that kills him.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public abstract class RunTest : GameTest
{
	protected static PlayerData George { get { return GameManager.Instance._playerState.GetComponent<PlayerData>(); } }
	protected static TerrainGeneration Tower { get { return TerrainGeneration.Instance; } }

	// Play from the menu card, then the pre-game Play and the intro, on a tower of a fixed seed. With a chunk name:
	// past the tutorial, and the tower is that chunk over and over (the generator's chunk test mode).
	protected void StartRun(string chunk = null)
	{
		Play("wait 3.5", "tap PlayButton", "wait 1");
		Tower.isRandom = false;
		Tower.seed = 7;
		if (chunk != null)
		{
			GameManager.saveData.FirstPlayDay[0] = false;
			GameManager.saveData.LevelData[0].dHeight = 10;
			Tower.gameType = TerrainGeneration.GameType.ChunkTest;
			Tower.chunkToTest = ChunkContainer.Instance.levelChunks.FindIndex(c => c.chunkName == chunk);
		}
		Tower.Reset();
		Play("tap PlayButton", "wait 6");
	}

	// The first branch from George's on that passes the test.
	protected static int Branch(System.Func<GameObject, bool> test)
	{
		for (int i = Tower.GeorgePlatform + 1; i < Tower.instantiatedPlatforms.Count; i++)
			if (test(Tower.instantiatedPlatforms[i]))
				return i;
		return -1;
	}

	protected static T Modifier<T>(int branch) where T : Component
	{
		return Tower.instantiatedPlatforms[branch].transform.GetChild(0).GetComponent<T>();
	}

	// The pull that throws George onto a point: an arc peaking a unit above it (pull down and away from the target).
	protected static string Aim(Vector3 to, float rise = 1f)
	{
		Vector3 from = George.transform.position;
		float dy = to.y - from.y, g = 29.43f, h = Mathf.Max(dy, 0f) + rise;
		float vy = Mathf.Sqrt(2f * g * h), vx = (to.x - from.x) / (vy / g + Mathf.Sqrt(2f * (h - dy) / g));
		Vector2 v = new Vector2(vx, vy);
		Vector2 pull = -v.normalized * (v.magnitude * George.totalMass - George.flickForceThreshold - 10f) / George.jumpSpeedMultiplier;
		return string.Format(CultureInfo.InvariantCulture, "drag 360 900 {0:0} {1:0}", 360 + pull.x, 900 + pull.y);
	}

	protected static string Aim(int branch)
	{
		return Aim(Tower.instantiatedPlatforms[branch].GetComponent<Platform>().latchPoint.transform.position);
	}

	protected string Jump(int branch, float flight = 1.5f)
	{
		return Play(Aim(branch), "wait " + flight.ToString(CultureInfo.InvariantCulture), "show");
	}
}

public class RunTests : RunTest
{
	[Fact]
	public void DragAimsWithDotsAndArrowAndTheJumpLandsOnABranchWithTheTowerGeneratedAhead()
	{
		StartRun();
		Assert.Contains("george: Grounded at (0.00, 0.00), height 0'", Play("show"));
		Engine.SetMouse(true, new Vector2(360, 900));
		Engine.Run(0.1f);
		Engine.SetMouse(true, new Vector2(380, 690));
		Engine.Run(0.3f);
		SpriteRenderer[] dots = George.transform.GetComponentsInChildren<SpriteRenderer>().Where(r => r.sprite != null && (r.sprite.name == "Dot" || r.sprite.name == "Arrow")).ToArray();
		Assert.Equal(10, dots.Count(d => d.enabled));
		Assert.True(dots.Last().transform.position.y > 2f && dots.Last().transform.position.x < 0f);
		Assert.Contains("stretch", Play("show"));

		Engine.SetMouse(false, new Vector2(380, 690));
		string landed = Play("wait 1.5", "show");
		Assert.Contains("jump2", landed);
		Assert.Contains("george: Grounded at (-1.21, ", landed);
		Assert.Equal(1, Tower.GeorgePlatform);
		Assert.Equal(Tower.platformsAhead + 1, Tower.instantiatedPlatforms.Count);
		Assert.Contains("branches above: (1.21, ", landed);

		Assert.Contains("george: Grounded at (1.21, ", Jump(2));
	}

	[Fact]
	public void GeorgeGrabsALedgeFromBelowAndClimbsOntoTheBranch()
	{
		StartRun();
		Vector3 latch = Tower.instantiatedPlatforms[1].GetComponent<Platform>().latchPoint.transform.position;
		string climbed = Play(Aim(latch + new Vector3(1.1f, -1f), 0.5f), "wait 1.5", "show");
		Assert.Contains("grab_platform", climbed);
		Assert.DoesNotContain("land_platform", climbed);
		Assert.Contains("george: Grounded at (-1.21, ", climbed);
		Assert.True(George.animator.GetBool("climbed"));
	}

	[Fact]
	public void AHardFallKillsGeorgeAndTheFallingScreenFollows()
	{
		StartRun();
		string fall = Play(Aim(new Vector3(4.7f, 0f), 5f), "wait 2", "show");
		Assert.Contains("crash_platform", fall);
		Assert.Contains("george: Dead at (4.", fall);
		Assert.Contains("FallHeight:", fall);
		Assert.Contains("RestartButton", fall);
		Assert.True(GameManager.Instance._playerState.RIPD);
	}
}
