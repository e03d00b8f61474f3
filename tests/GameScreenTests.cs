// The Game scene's screens, each played through the player's commands: the pre-game loadout, the intro, the run's
// HUD, pause, the falling screen, the level select between runs and the house ads taking turns with the interstitial.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Each Play call runs its command lines in order and returns the text printed by its show lines;
/// the tests match against that text.
/// </summary>
public abstract class GameScreenTest : RunTest
{
	// From the menu card to the pre-game screen.
	protected string PreGame(params string[] lines)
	{
		// The 3.5-second wait comes before the menu's PlayButton is tapped, and one more second
		// lets the pre-game screen come up; PreGame() with no lines only gets there.
		Play("wait 3.5", "tap PlayButton", "wait 1");
		return Play(lines);
	}

	// The screen once it shows the text (a second at a time, at most a minute).
	protected string WaitFor(string text)
	{
		// Up to 60 one-second steps; on timeout the empty string makes the caller's Contains or
		// Matches fail.
		for (int i = 0; i < 60; i++)
		{
			string screen = Play("wait 1", "show");
			if (screen.Contains(text))
				return screen;
		}
		return "";
	}

	// A hard landing beside the tower, then the body comes to rest.
	protected string Fall()
	{
		// The landing stays below five feet, which the slow-motion rule in GameScreenRulesTests
		// relies on.
		return Play(Aim(new Vector3(4.7f, 0f), 5f), "wait 4", "show");
	}
}

public class GameScreenTests : GameScreenTest
{
	[Fact]
	public void PowersACostumeAndAFriendAreChosenBeforeARunWithinTheCap()
	{
		// 3000 bugs cover both powers and the hat; the friend at index 0 is saved with two held
		// runs, which the ApeButton tap then uses.
		GameManager.Instance.EarnBugs(3000);
		GameManager.saveData.FriendSaves[0] = true;
		PowerUpManager.Instance.TempPowerCounts[0] = 2;
		// BugBonus is already on (it heads the list asserted below), so JungleLottery and Ointment
		// reach the cap of three; SuperBounce is refused and its button stays Locked.
		string toast = PreGame("tap PowerShopButton", "tap JungleLottery", "tap BuyButton", "tap Ointment", "tap BuyButton", "tap SuperBounce", "wait 0.1", "show");
		Assert.Contains("NoticeTitle: OOps!", toast);
		Assert.Contains("NoticeMessage: Only 3 powers can be toggled on at a time.", toast);
		Assert.Equal(new[] { "BugBonus", "JungleLottery", "Ointment" }, PowerUpManager.Instance.PermPowerUps);
		Assert.Equal(PreGamePowerButton.ButtonState.Locked, PreGameShopHandler.Instance.ShopPowerButtons[3].GetState());

		// Tapping BugBonus turns it off, so the run starts with only the two bought powers.
		Play("tap BugBonus", "tap PowerShopClose", "tap CostumeShopButton", "tap TopHat", "tap BuyButton", "wait 0.1");
		Assert.True(GameObject.Find("Hats").transform.Find("TopHat").gameObject.activeSelf);
		// The Ape tap plays the activation sound, keeps the status bar on PreGame and makes Ape
		// the only active friend.
		Assert.Contains("powerup_activate", Play("tap CostumeShopClose", "tap ApeButton", "show"));
		Assert.Equal(StatusBarManager.BarState.PreGame, StatusBarManager.Instance.GetCurState());
		Assert.Equal(new[] { Friend_Platform_Property.Buddy.Ape }, PowerUpManager.Instance.ActiveTemps);
		Play("tap PlayButton", "wait 6");
		Assert.Equal(new[] { "JungleLottery", "Ointment" }, TerrainGeneration.Instance.permPowerUps);
		Assert.True(George.GetComponent<ApeSave>().active);

		// A restart reloads the scene, so these checks read what was saved.
		Restart();
		Assert.Equal(new[] { "JungleLottery", "Ointment" }, PowerUpManager.Instance.PermPowerUps);
		Assert.Equal("TopHat", PowerUpManager.Instance.Skin.Head);
		Assert.Equal(300, GameManager.Instance.TotalBugs);   // 3000 - 500 - 750 - 1500 + the trophy's 50
	}

	[Fact]
	public void PlayRunsTheIntroAndHandsControlOver()
	{
		PreGame("tap PlayButton", "wait 1");
		Assert.Equal(HUDManager.HUDState.Intro, HUDManager.Instance.GetState());
		// The intro starts the camera left of -7; five seconds later it has reached x = 0 in Track
		// mode.
		Assert.True(CameraSystem.Instance.transform.position.x < -7f);

		string playing = Play("wait 5", "show");
		Assert.Contains("buttons: TutorialButton, PauseButton", playing);
		Assert.Contains("Height: 0'", playing);
		Assert.Equal(HUDManager.HUDState.Playing, HUDManager.Instance.GetState());
		Assert.Equal(CameraSystem.CameraMode.Track, CameraSystem.Instance.GetState());
		Assert.Equal(0f, CameraSystem.Instance.transform.position.x);
		Assert.True(George.hip.activeSelf);
		Assert.True(George.GetComponent<PullAndRelease>().enabled && George.GetComponent<PullAndRelease>().unlock);
	}

	[Fact]
	public void TheHudCountsHeightAndBugsAndTimesThePowersAndTheSwarm()
	{
		StartRun("BugBonus");
		// A day record of 0.5 lets a one-foot climb beat it, which raises the personal-best
		// notice.
		GameManager.saveData.LevelData[0].dHeight = 0.5f;
		string climbed = Jump(1);
		Assert.Contains("Height: 1'", climbed);
		Assert.Contains("NoticeTitle: Beat your pesonal Best!", climbed);
		Assert.Contains("RunBugs: " + GameManager.Instance.bugsCollected, climbed);
		// BugBonus shows a x2 multiplier whose countdown reads 8 or 9 just after the jump, and it
		// is gone ten seconds later.
		Assert.Contains("TimerMultiplier: x2", climbed);
		Assert.Matches("TimerCount: [89]", climbed);
		Assert.DoesNotContain("TimerMultiplier", Play("wait 10", "show"));

		// The swarm placed two units below George starts its own countdown at 8 or 9; five seconds
		// later it reads 3 or 4.
		InfectedZone.Instance.transform.position = new Vector3(0f, George.transform.position.y - 2f);
		Assert.Matches("TimerCount: [89]", WaitFor("TimerCount: "));
		Assert.Matches("TimerCount: [34]", Play("wait 5", "show"));
	}

	[Fact]
	public void PauseFreezesTheRunThenResumesOrLeavesForTheMenuScreens()
	{
		StartRun();
		string paused = Play("tap PauseButton", "show");
		Assert.Contains("PausedTitle", paused);
		Assert.Contains("buttons: ResumeButton, RestartButton, MenuButton, ShopButton, TrophyButton, BugShopButton", paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(George.GetComponent<PullAndRelease>().unlock);

		Play("tap ResumeButton");
		Assert.Equal(HUDManager.HUDState.Playing, HUDManager.Instance.GetState());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(George.GetComponent<PullAndRelease>().unlock);

		// Leaving for the trophies from the pause screen opens the Menu screen in its Achievement
		// state, with time running again.
		Assert.Contains("== Menu ==", Play("tap PauseButton", "tap TrophyButton", "wait 0.5", "show"));
		Assert.Equal(MenuManager.MenuState.Achievement, MenuManager.Instance.GetState());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheFallingScreenShowsTheRunSlowsTimeSavesTheRecordSharesAndRestarts()
	{
		StartRun("Zigzag");
		// A day record of 0 means the height this run reaches becomes the saved record.
		GameManager.saveData.LevelData[0].dHeight = 0;
		for (int branch = 1; branch <= 4; branch++)
			Jump(branch);
		InfectedZone.Instance.transform.position = new Vector3(0f, George.transform.position.y - 2f);
		string fell = WaitFor("FallHeight");   // the swarm catches him above five feet
		Assert.Contains("FallHeight: " + GameManager.Instance.BestHieghtAttained + "'", fell);
		Assert.Contains("FallBugs: " + GameManager.Instance.bugsCollected, fell);
		Assert.Contains("FallPowers: 0", fell);
		Assert.Matches("FallTime: 0:[23]", fell);
		// After this single run, the minutes played equal the run's time in seconds divided by 60.
		Assert.Equal(HUDManager.Instance.TimeOfRun() / 60f, AchievementMonitor.Instance.AParams.totalMinutesPlayed, 4);
		float best = GameManager.Instance.BestHieghtAttained, bugs = GameManager.Instance.TotalBugs;
		// The record and the bug total are already written to the save on the fall, before any
		// restart.
		Assert.Equal(best, GameManager.saveData.LevelData[0].dHeight);
		Assert.Equal(bugs, GameManager.saveData.Currency);

		Play("tap SloMoButton");
		Assert.Equal(0.2f, Time.timeScale);
		// Slow motion gives a time scale of 0.2, a fixed step of 0.02 × 0.2 = 0.004 and a sound
		// pitch of 0.5; restarting brings the step back to 0.02.
		Assert.Equal(0.004f, Time.fixedDeltaTime, 5);
		Assert.Equal(0.5f, SoundManager.Instance.SFX_Source.pitch);

		Play("wait 1", "tap ShareButton");
		// Sharing stores one replay, listed under the Sideways level in Day mode.
		Assert.Single(ReplayServer.List("Sideways", "Day"));
		string again = Play("tap RestartButton", "wait 2", "show");
		// Restart finishes the replay coroutine and shows the GoButton; going on from there puts
		// George back, grounded at the origin.
		Assert.True(GameManager.Instance.replayCoroutineDone);
		Assert.Contains("GoButton", again);
		Assert.Contains("george: Grounded at (0.00, 0.00)", Play("tap GoButton", "tap PlayButton", "wait 0.5", "show"));
		Assert.Equal(HUDManager.HUDState.Playing, HUDManager.Instance.GetState());
		Assert.Equal(0.02f, Time.fixedDeltaTime);

		Restart();
		Assert.Equal(best, GameManager.saveData.LevelData[0].dHeight);
		Assert.Equal(bugs, GameManager.Instance.TotalBugs);
	}

	[Fact]
	public void ALevelIsUnlockedAndSwitchedBetweenRuns()
	{
		StartRun();
		Fall();
		GameManager.Instance.EarnBugs(1000);
		// With 1000 bugs, the first Thicket tap shows its locked overlay; BuyButton then buys it
		// and raises the saved unlocked count to 2.
		string locked = Play("tap RestartButton", "wait 2", "tap ThicketLevel", "show");
		Assert.Contains("OverlayMessage: Help George conquer the Thicket", locked);
		Play("tap BuyButton", "tap ThicketLevel");
		Assert.Equal(2, GameManager.saveData.LevelsUnlocked);

		// GoButton switches the level: the Thicket title, walls and day music replace those of
		// Sideways.
		string switched = Play("tap GoButton", "wait 0.1", "show");
		Assert.Contains("LevelTitle: Thicket", switched);
		Assert.DoesNotContain("GoButton", switched);
		Assert.Equal(LevelManager.LevelArt.Thicket, LevelManager.Instance.currentArt);
		Assert.Contains(Object.FindObjectsOfType<SpriteRenderer>(), r => r.sprite != null && r.sprite.name == "Thicket wall");
		Assert.DoesNotContain(Object.FindObjectsOfType<SpriteRenderer>(), r => r.sprite != null && r.sprite.name == "Sideways wall");
		Assert.Contains("Thicket_music_day", switched);
	}

	[Fact]
	public void EveryFifthOpeningOfTheLevelSelectShowsAnAdTakingTurnsWithTheInterstitialBehindTheCurtain()
	{
		PreGame();
		// The first four openings show no ad; each one opens the level select and closes it again.
		for (int i = 0; i < 4; i++)
			Assert.DoesNotContain("AdTitle", Play("tap LevelsButton", "show", "tap LevelsButton"));
		string ad = Play("tap LevelsButton", "show");
		Assert.Contains("AdTitle", ad);
		Assert.Contains("AdCloseButton", ad);
		Assert.DoesNotContain("AdTitle", Play("tap AdCloseButton", "show"));
		// After the ad NoAdPlays is 1; the later opening below sets it back to 0 and shows the
		// curtain.
		Assert.Equal(1, GameManager.saveData.NoAdPlays);

		Play("tap LevelsButton");
		// Four open-and-close pairs follow, then the click below opens the level select again.
		for (int i = 0; i < 4; i++)
			Play("tap LevelsButton", "tap LevelsButton");
		GameObject curtain = LevelSelectHandler.Instance.transform.Find("Curtain").gameObject;
		// Clicking through Engine directly lets the curtain be checked before Engine.Frame runs
		// one frame, after which it is gone.
		Engine.Click(GameObject.Find("LevelsButton").GetComponent<UnityEngine.UI.Button>());
		Assert.True(curtain.activeSelf);
		Assert.Equal(0, GameManager.saveData.NoAdPlays);
		Engine.Frame();
		Assert.False(curtain.activeSelf);
	}
}
