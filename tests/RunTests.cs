// George's run, played through the player's commands: aiming, the jump, landing with the tower generated ahead,
// and a fall that kills him.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public abstract class RunTest : GameTest
{
	/// <summary>
	/// George and Tower look up the current instances on every access, so they follow whatever
	/// objects the loaded scene holds.
	/// </summary>
	protected static PlayerData George { get { return GameManager.Instance._playerState.GetComponent<PlayerData>(); } }
	protected static TerrainGeneration Tower { get { return TerrainGeneration.Instance; } }
	/// <summary>
	/// StartRun applies Art after the menu's Play, so a test sets it before calling StartRun to
	/// choose the level.
	/// </summary>
	protected LevelManager.LevelArt Art = LevelManager.LevelArt.Sideways;

	// Play from the menu card, then the pre-game Play and the intro, on a tower of a fixed seed. With a chunk: past the
	// tutorial, and with a chunk name the tower is that chunk over and over (the generator's chunk test mode).
	protected void StartRun(string chunk = null, params string[] preGame)
	{
		// The order matters here. Art, seed and chunk are all set before Tower.Reset so the
		// rebuilt tower uses them, and seed 1 with isRandom off places the same branches in every
		// run.
		Play("wait 3.5", "tap PlayButton", "wait 1");
		LevelManager.Instance.currentArt = Art;
		Tower.isRandom = false;
		Tower.seed = 1;
		if (chunk != null)
		{
			// Clearing the first-play flag and setting a day best of 10 skip the tutorial. An
			// empty name keeps the normal Game mode. FindIndex gives -1 for a name no chunk
			// carries.
			GameManager.saveData.FirstPlayDay[0] = false;
			GameManager.saveData.LevelData[0].dHeight = 10;
			Tower.gameType = chunk == "" ? TerrainGeneration.GameType.Game : TerrainGeneration.GameType.ChunkTest;
			Tower.chunkToTest = ChunkContainer.Instance.levelChunks.FindIndex(c => c.chunkName == chunk);
		}
		Tower.Reset();
		// The preGame lines, such as a friend's button, run before the pre-game Play. The 6
		// seconds that follow cover the intro.
		Play(preGame);
		Play("tap PlayButton", "wait 6");
	}

	// The friend rescued once, with one use to spend.
	protected static void Befriend(Friend_Platform_Property.Buddy friend)
	{
		// FriendSaves is indexed by the buddy's enum value, the same index Uses reads from
		// TempPowerCounts.
		GameManager.saveData.FriendSaves[(int)friend] = true;
		PowerUpManager.Instance.AddTempPower(friend.ToString());
	}

	protected static int Uses(Friend_Platform_Property.Buddy friend)
	{
		return PowerUpManager.Instance.TempPowerCounts[(int)friend];
	}

	protected static void WaitForRedSpikes(int branch)
	{
		// The first loop waits out a red phase that is already under way, and the second stops on
		// the frame red begins. The jump therefore starts at the beginning of a red phase. Neither
		// loop has a frame limit.
		Flip_Platform_Property spikes = Modifier<Flip_Platform_Property>(branch);
		while (spikes.turnRed)
			Engine.Frame();
		while (!spikes.turnRed)
			Engine.Frame();
	}

	// The first branch from George's on that passes the test.
	protected static int Branch(System.Func<GameObject, bool> test)
	{
		// The search starts one past George's branch, so only branches above him are tested. It
		// returns -1 when none matches.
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
		// The arc is planned with g = 29.43. Its apex lies rise above the higher of start and
		// target, h = max(dy, 0) + rise, and vy = sqrt(2gh) reaches it. Flight time is vy/g going
		// up plus sqrt(2(h - dy)/g) coming down, and vx covers dx in that time. For a target 2
		// right and 3 up with rise 1: h = 4, vy ≈ 15.34, time ≈ 0.521 + 0.261 = 0.782, vx ≈ 2.56.
		float dy = to.y - from.y, g = 29.43f, h = Mathf.Max(dy, 0f) + rise;
		float vy = Mathf.Sqrt(2f * g * h), vx = (to.x - from.x) / (vy / g + Mathf.Sqrt(2f * (h - dy) / g));
		Vector2 v = new Vector2(vx, vy);
		// The pull points against the velocity. Its length is speed times totalMass, less
		// flickForceThreshold and a further 10, divided by jumpSpeedMultiplier. The drag starts at
		// screen point (360, 900) and ends at that point plus the pull, rounded to whole pixels
		// and written in invariant culture.
		Vector2 pull = -v.normalized * (v.magnitude * George.totalMass - George.flickForceThreshold - 10f) / George.jumpSpeedMultiplier;
		return string.Format(CultureInfo.InvariantCulture, "drag 360 900 {0:0} {1:0}", 360 + pull.x, 900 + pull.y);
	}

	protected static string Aim(int branch)
	{
		return Aim(Tower.instantiatedPlatforms[branch].GetComponent<Platform>().latchPoint.transform.position);
	}

	protected string Jump(int branch, float flight = 1.5f)
	{
		// The flight time is formatted in invariant culture so the wait command parses it. The
		// trailing show makes the returned text describe George after the landing.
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
		// The press at (360, 900) is dragged to 20 right and 210 down. The aim therefore points up
		// and to the left, which the last dot's position (y above 2, x below 0) confirms, and 10
		// dots or arrows are drawn.
		Engine.SetMouse(true, new Vector2(360, 900));
		Engine.Run(0.1f);
		Engine.SetMouse(true, new Vector2(380, 690));
		Engine.Run(0.3f);
		SpriteRenderer[] dots = George.transform.GetComponentsInChildren<SpriteRenderer>().Where(r => r.sprite != null && (r.sprite.name == "Dot" || r.sprite.name == "Arrow")).ToArray();
		Assert.Equal(10, dots.Count(d => d.enabled));
		Assert.True(dots.Last().transform.position.y > 2f && dots.Last().transform.position.x < 0f);
		Assert.Contains("stretch", Play("show"));

		// After release George lands on branch 1 at x = -1.21. The generator then holds
		// platformsAhead + 1 branches, and the next one lies to the right at 1.21.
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
		// The target is 1.1 right of and 1 below the latch, with a low 0.5 rise. George reaches
		// the ledge from underneath, so the test expects a grab rather than a landing, followed by
		// a climb onto the branch.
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
		// The high arc (rise 5) comes down at ground level far to the right. The crash kills
		// George, and the falling screen shows his height and a restart button.
		string fall = Play(Aim(new Vector3(4.7f, 0f), 5f), "wait 2", "show");
		Assert.Contains("crash_platform", fall);
		Assert.Contains("george: Dead at (4.", fall);
		Assert.Contains("FallHeight:", fall);
		Assert.Contains("RestartButton", fall);
		Assert.True(GameManager.Instance._playerState.RIPD);
	}
}

public class RunHazardTests : RunTest
{
	[Fact]
	public void GeorgeCatchesAVineSlidesToItsLatchSwingsAndJumpsOff()
	{
		// In the Vines chunk, Jump(1) catches the vine and leaves George swinging near x = -1. A
		// jump from the swing must land at 3.63, and vine 1 then stops swinging.
		StartRun("Vines");
		string caught = Jump(1);
		Assert.Contains("land_vine", caught);
		Assert.Contains("george: Swinging at (-1.", caught);
		Assert.True(George.animator.GetBool("reached") || George.animHandler.snapToLatch);
		Assert.Contains("george: Grounded at (3.63, ", Jump(2));
		Assert.False(Modifier<Vine_Swing_Property>(1).swing);
	}

	[Fact]
	public void TheSnakeAtAVinesTopBitesGeorgeToDeath()
	{
		StartRun("Vines");
		// The aim is 0.7 right of and 0.25 above the vine object's own position, where the test
		// expects the snake to bite.
		Vector3 top = Tower.instantiatedPlatforms[1].transform.position;
		string bitten = Play(Aim(top + new Vector3(0.7f, 0.25f)), "wait 1.5", "show");
		Assert.Contains("snake_bite", bitten);
		Assert.Contains("george: Dead", bitten);
		Assert.Contains("FallHeight:", bitten);
	}
}

public class RunPlatformTests : RunTest
{
	[Fact]
	public void BouncePlatformsLaunchGeorgeAndTwoInARowMakeHimDizzy()
	{
		// Jump(1) lands on a bouncer that launches George again, so he is still in the air. Within
		// 5 seconds two bouncer landings in a row leave him grounded with the Dizzy controller.
		StartRun("Bouncers");
		Assert.Contains(" at (-1.", Jump(1));
		Assert.Equal(PlayerStateData.PlayerState.InAir, GameManager.Instance._playerState.currentState);
		string bounced = Play("wait 5", "show");
		Assert.Equal(2, bounced.Split("land_bouncer").Length - 1);
		Assert.Contains("ragdoll_walla17", bounced);
		Assert.Contains("george: Grounded at (-1.21, ", bounced);
		Assert.Same(GeorgeRig.Override("Dizzy"), George.animator.runtimeAnimatorController);
		Assert.True(George.animator.GetBool("landIdle"));
	}

	[Fact]
	public void AMovingBranchCarriesGeorgeAlong()
	{
		StartRun("Mover");
		Jump(1);
		// x is taken after the landing. Two seconds later it must differ at one decimal place,
		// while George's position equals the moving latch point exactly.
		float x = George.transform.position.x;
		Play("wait 2");
		Assert.NotEqual(x, George.transform.position.x, 1);
		Assert.Equal(Tower.instantiatedPlatforms[1].GetComponent<Platform>().latchPoint.transform.position, George.transform.position);
	}

	[Fact]
	public void ASlidingBranchSlidesGeorgeOffItsEdge()
	{
		// On the Slider chunk, George's height must fall by more than 0.5 within 2.5 seconds. Two
		// seconds later he stands on the ground at the origin.
		StartRun("Slider");
		string landed = Jump(1);
		Assert.Contains("platform_slide", landed);
		float y = George.transform.position.y;
		Play("wait 2.5");
		Assert.True(George.transform.position.y < y - 0.5f);
		Assert.Contains("george: Grounded at (0.00, 0.00)", Play("wait 2", "show"));
	}

	// Every Waterfall branch slides: George jumps off each onto the next, over the obstacles, up to Tookie's branch.
	[Fact]
	public void JumpsOffTheWaterfallsSlidingBranchesClimbToTookie()
	{
		Art = LevelManager.LevelArt.Waterfall;
		StartRun("");
		// The loop makes at most 45 jumps and stops once Tookie is saved. The next target is one
		// branch further on, but never at or below George's own branch, since he may have slid
		// back or been carried ahead.
		for (int branch = 1, i = 0; i < 45 && !GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Tookie]; i++, branch = Mathf.Max(branch + 1, Tower.GeorgePlatform + 1))
		{
			// This waits up to 600 frames for George to stop flying, so Aim measures from where he
			// has come to rest.
			for (int frame = 0; frame < 600 && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir; frame++)
				Engine.Frame();
			Vector3 latch = Tower.instantiatedPlatforms[branch].GetComponent<Platform>().latchPoint.transform.position;
			// When an obstacle lies between George's height and the target latch, the arc is
			// raised to 3 to pass over it.
			bool blocked = Object.FindObjectsOfType<ObstacleProperty>().Any(o => o.transform.position.y > George.transform.position.y && o.transform.position.y < latch.y);
			Play(Aim(latch, blocked ? 3f : 1f), "wait 1.2");
		}
		Assert.True(GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Tookie]);
	}

	[Fact]
	public void RedSpikesKillGeorgeLandingOnThem()
	{
		StartRun("Spikes");
		// The jump starts as the spikes turn red. It aims 0.5 left of the latch with a rise of 2
		// so that George lands on the spikes during the red phase.
		WaitForRedSpikes(1);
		Vector3 latch = Tower.instantiatedPlatforms[1].GetComponent<Platform>().latchPoint.transform.position;
		string killed = Play(Aim(latch + new Vector3(-0.5f, 0f), 2f), "wait 1.4", "show");
		Assert.Contains("spike_death", killed);
		Assert.Contains("george: Dead", killed);
	}
}

public class RunBugTests : RunTest
{
	[Fact]
	public void BugsOnTheWayAreCollectedIntoTheCounters()
	{
		// On a fresh save TotalBugs starts at 0, so after the second jump through the bugs it must
		// equal bugsCollected. The HUD's run count and the trophy total must agree with it.
		StartRun("Zigzag");
		Jump(1);
		string flown = Jump(2);
		Assert.Contains("collect", flown);
		Assert.True(GameManager.Instance.bugsCollected > 0);
		Assert.Equal(GameManager.Instance.bugsCollected, GameManager.Instance.TotalBugs);
		Assert.Contains("RunBugs: " + GameManager.Instance.bugsCollected, Play("show"));
		Assert.Equal(GameManager.Instance.bugsCollected, AchievementMonitor.Instance.AParams.TotalBugs);
	}

	[Fact]
	public void ASpikedObstacleKillsGeorge()
	{
		StartRun("Obstacles");
		Jump(1);
		// The lowest obstacle is taken. The aim is 0.5 above it with a low rise of 0.3, so George
		// flies into it.
		Transform obstacle = GameObject.FindObjectsOfType<ObstacleProperty>().OrderBy(o => o.transform.position.y).First().transform;
		string hit = Play(Aim(obstacle.position + Vector3.up * 0.5f, 0.3f), "wait 1.5", "show");
		Assert.Contains("spike_death", hit);
		Assert.Contains("george: Dead", hit);
	}

	// Killed hanging from a ledge, George starts the next run standing on the ground, and his jumps work again.
	[Fact]
	public void AfterDyingOnALedgeTheRestartStandsGeorgeOnTheGround()
	{
		StartRun("Obstacles");
		Jump(1);
		// The second jump in this chunk kills George while he is climbing, so "climb" is still
		// set. The restart sequence must still put him on the ground at the origin, and his first
		// jump must land again at -1.21.
		Assert.Contains("spike_death", Jump(2));
		Assert.True(George.animator.GetBool("climb"));
		Assert.Contains("george: Grounded at (0.00, 0.00)", Play("wait 2", "tap RestartButton", "wait 2", "tap GoButton", "tap PlayButton", "wait 0.5", "show"));
		Assert.Contains("george: Grounded at (-1.21, ", Jump(1));
	}
}

public class RunPowerUpTests : RunTest
{
	[Theory]
	[InlineData("BugBonus")]
	[InlineData("Ointment")]
	[InlineData("SuperBounce")]
	public void EachLevelPowerUpIsTakenFromItsPickup(string power)
	{
		// The chunk, George's component and the PowerUps enum member all share the power's name.
		// GetComponent(string) finds the behaviour, and Enum.Parse gives the PowerUpChunks index.
		StartRun(power);
		string taken = Jump(1);
		Assert.Contains("powerup_collect", taken);
		Assert.True(((LevelPowerUpBehavior)George.GetComponent(power)).isExecuting);
		Assert.Equal(1, AchievementMonitor.Instance.AParams.PowersThisRun);
		Assert.True(GameManager.saveData.PowerUpChunks[(int)System.Enum.Parse<LevelPowerUpTrigger.PowerUps>(power)]);
		// Each power is checked by its own effect: BugBonus sets the bug multiplier to 2, Ointment
		// disables infection, and SuperBounce fires a jetpack that lifts George above y = 30
		// within 4 more seconds.
		switch (power)
		{
			case "BugBonus":
				Assert.Equal(2f, George.GetComponent<CanCollectBugs>().multiPlier);
				break;
			case "Ointment":
				Assert.False(George.GetComponent<CanBeInfected>().enabled);
				break;
			case "SuperBounce":
				Assert.Contains("jetpack", taken + Play("wait 4"));
				Assert.True(George.transform.position.y > 30f);
				break;
		}
	}

	[Fact]
	public void TreeHuggerClingsToAWallAboveTheFirstScreen()
	{
		StartRun("TreeHugger");
		Jump(1);
		Jump(2);
		// After two jumps, the aim at (4.8, 12) must end in a hug. The tree flag is set and George
		// is held above y = 11.
		Assert.Contains("hug", Play(Aim(new Vector3(4.8f, 12f)), "wait 1.5", "show"));
		Assert.True(George.animator.GetBool("tree"));
		Assert.True(George.transform.position.y > 11f);
	}
}

public class RunFriendTests : RunTest
{
	[Fact]
	public void LandingOnATrappedFriendsBranchRescuesHimForGood()
	{
		StartRun("ShepRescue");
		Jump(1);
		// Landing on the second branch of ShepRescue saves Shep for good and grants exactly one
		// use of him.
		string saved = Jump(2);
		Assert.Contains("shep_save", saved);
		Assert.True(GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Shep]);
		Assert.Equal(1, Uses(Friend_Platform_Property.Buddy.Shep));
	}

	[Fact]
	public void ApeCarriesTheDeadGeorgeToABranchAboveTheSwarm()
	{
		Befriend(Friend_Platform_Property.Buddy.Ape);
		StartRun(null, "tap ApeButton");
		// Ape's one use is spent on the first infection death. After 34 seconds George stands on a
		// branch, the HUD is Playing and no uses remain, so the next infection kills him.
		string saved = Play("wait 34", "show");
		Assert.Contains("infect_death", saved);
		Assert.Contains("ape_save", saved);
		Assert.Contains("george: Grounded at (", saved);
		Assert.Equal(0, Uses(Friend_Platform_Property.Buddy.Ape));
		Assert.Equal(HUDManager.HUDState.Playing, HUDManager.Instance.GetState());
		string killed = Play("wait 20", "show");
		Assert.Contains("infect_death", killed);
		Assert.Contains("george: Dead", killed);
	}

	[Fact]
	public void ShepThrowsGeorgeFarUpTheTower()
	{
		Befriend(Friend_Platform_Property.Buddy.Shep);
		StartRun(null, "tap ShepButton");
		// Shep's throw must carry George above y = 150 within 3 seconds.
		string thrown = Play("wait 3", "show");
		Assert.Contains("shep_powerup", thrown);
		Assert.True(George.transform.position.y > 150f);
	}

	[Fact]
	public void TookieEatsTheBugsAroundGeorge()
	{
		Befriend(Friend_Platform_Property.Buddy.Tookie);
		StartRun(null, "tap TookieButton");
		Tookie tookie = George.GetComponent<Tookie>();
		Assert.True(tookie.active);
		// A bug is spawned right at Tookie's position, so within 0.2 seconds Tookie must eat it
		// and the run count must rise.
		Object.Instantiate(Tower.bug, tookie.tookie.transform.position, Quaternion.identity);
		Assert.Contains("tookie_powerup", Play("wait 0.2", "show"));
		Assert.True(GameManager.Instance.bugsCollected > 0);
	}

	[Fact]
	public void MagnoliaSpraysTheSwarmBackWhenItsCountdownEnds()
	{
		Befriend(Friend_Platform_Property.Buddy.Magnolia);
		StartRun(null, "tap MagnoliaButton");
		// Over 35 seconds, longer than RunSwarmTests needs for an infection death, Magnolia's
		// spray must keep George alive and standing.
		string sprayed = Play("wait 35", "show");
		Assert.Contains("magnolia_powerup", sprayed);
		Assert.DoesNotContain("infect_death", sprayed);
		Assert.Contains("george: Grounded", sprayed);
	}
}

public class RunSwarmTests : RunTest
{
	[Fact]
	public void TheRisingSwarmInfectsGeorgeAndItsCountdownKillsHim()
	{
		StartRun();
		// A George who stands still is infected after 22 seconds and shows a countdown. Twelve
		// seconds later he is dead.
		Play("wait 22");
		Assert.True(InfectedZone.Instance.isGeorgeInfected);
		Assert.Contains("TimerCount:", Play("show"));
		string killed = Play("wait 12", "show");
		Assert.Contains("infect_death", killed);
		Assert.Contains("george: Dead", killed);
	}
}

public class RunCameraTests : RunTest
{
	[Fact]
	public void TheCameraPansInThenTracksGeorgeUpAndStaysOnHimWhenHeDies()
	{
		// Before the pre-game Play the camera is Cinematic at x = -10. Seed 3 is used instead of
		// StartRun's seed 1, and after the intro the camera tracks at x = 0.
		Play("wait 3.5", "tap PlayButton", "wait 1");
		Assert.Equal(CameraSystem.CameraMode.Cinematic, CameraSystem.Instance.GetState());
		Assert.Equal(-10f, CameraSystem.Instance.transform.position.x);
		Tower.isRandom = false;
		Tower.seed = 3;
		Tower.Reset();
		Play("tap PlayButton", "wait 6");
		Assert.Equal(CameraSystem.CameraMode.Track, CameraSystem.Instance.GetState());
		Assert.Equal(0f, CameraSystem.Instance.transform.position.x);
		Jump(1);
		Jump(2);
		float y = CameraSystem.Instance.transform.position.y;
		Assert.True(y > 3f);
		// After two jumps the camera has risen above y = 3. The jump to (4.5, 0) ends in a fatal
		// fall, during which the camera is Attached and moves down below that height.
		// blockAbovePos must be above 16.
		Play(Aim(new Vector3(4.5f, 0f), 1f), "wait 3");
		Assert.Equal(CameraSystem.CameraMode.Attached, CameraSystem.Instance.GetState());
		Assert.True(CameraSystem.Instance.transform.position.y < y);
		Assert.True(Camera.main.transform.FindChild("CameraUp").GetComponent<CameraUpCheck>().blockAbovePos > 16f);
	}
}

public class RunTowerTests : RunTest
{
	static string Branches()
	{
		// The fingerprint joins each branch's tag, its position and the names of the enabled
		// Trigger_Properties on its first child, so two towers compare as equal strings.
		return string.Join(" ", Tower.instantiatedPlatforms.Select(p => p.tag + p.transform.position
			+ string.Concat(p.transform.GetChild(0).GetComponents<Trigger_Properties>().Where(m => m.enabled).Select(m => m.GetType().Name))));
	}

	[Fact]
	public void TheSameSeedGeneratesTheSameTower()
	{
		// Resetting with seed 1 must rebuild the same fingerprint, and seed 2 a different one.
		StartRun("");
		string first = Branches();
		Tower.Reset();
		Assert.Equal(first, Branches());
		Tower.seed = 2;
		Tower.Reset();
		Assert.NotEqual(first, Branches());
	}

	// Each restart sets the Waterfall's bubbles and streaks out afresh, each in a place of its own, so the falls look
	// the same two seconds into every run.
	[Fact]
	public void EachRestartOfAWaterfallRunSetsOutTheFallsAfresh()
	{
		Art = LevelManager.LevelArt.Waterfall;
		StartRun("");
		string[] falls = new string[2];
		for (int i = 0; i < 2; i++)
		{
			Play("wait 3");
			Tower.Reset();
			Play("wait 2");
			// Enabled falls are written as name plus height to one decimal and then sorted, so the
			// order FindObjectsOfType returns does not matter. Both rounds run 2 seconds after a
			// reset, so equal strings show that each reset sets the falls out the same way.
			falls[i] = string.Join(" ", Object.FindObjectsOfType<BackgroundScroll>().Where(s => s.GetComponent<SpriteRenderer>().enabled)
				.Select(s => s.name + s.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture)).OrderBy(s => s));
		}
		Assert.Equal(falls[0], falls[1]);
	}

	[Fact]
	public void ASharedReplayPlaysBackInReplayGameToTheSameDeath()
	{
		StartRun("");
		Jump(1);
		// After the first branch, the aim at (1, 0) with rise 1.5 ends in a fatal crash, and the
		// death spot is kept for comparison.
		string died = Play(Aim(new Vector3(1f, 0f), 1.5f), "wait 2", "show");
		Assert.Contains("george: Dead", died);
		Vector3 death = George.transform.position;
		// Sharing the run, going back to the menu and watching the replay must load the ReplayGame
		// scene with the Replay HUD, George in the air, and a pause that Resume clears.
		Play("tap ShareButton", "wait 0.5", "tap MenuButton", "wait 3", "tap OwieButton", "wait 1", "tap WatchReplay", "wait 0.1");
		Assert.Equal("ReplayGame", Application.loadedLevelName);
		Assert.Equal(HUDManager.HUDState.Replay, HUDManager.Instance.GetState());
		Assert.Equal(PlayerStateData.PlayerState.InAir, GameManager.Instance._playerState.currentState);
		Assert.Contains("PausedTitle", Play("tap ReplayPauseButton", "show"));
		Play("tap ResumeButton");
		Assert.NotEqual(HUDManager.HUDState.Paused, HUDManager.Instance.GetState());
		string replayed = Play("wait 6", "show");
		Assert.Contains("crash_platform", replayed);
		Assert.Contains("george: Dead", replayed);
		// Six seconds of replay must reach the same crash, within one decimal place of the
		// recorded death spot.
		Assert.Equal(death.x, George.transform.position.x, 1);
		Assert.Equal(death.y, George.transform.position.y, 1);
		Assert.Contains("== Menu ==", Play("tap MenuButton", "wait 1", "show"));
	}
}
