// The rules the Game scene's screens rest on: purchases need the bugs, one hat and one costume at a time, friends are
// locked until saved, levels are bought in order, day and night keep their own records, Magnolia's offer holds the
// swarm, and the tutorial and slow motion hold time.
using UnityEngine;
using Xunit;

public class GameScreenRulesTests : GameScreenTest
{
	[Fact]
	public void APowerNeedsTheBugsAndOneHatIsWornAtATime()
	{
		// Without earned bugs the JungleLottery purchase is refused with a notice, and its button
		// stays Locked.
		string toast = PreGame("tap PowerShopButton", "tap JungleLottery", "tap BuyButton", "wait 0.1", "show");
		Assert.Contains("NoticeMessage: Earn more bugs to purchase this item", toast);
		Assert.Equal(PreGamePowerButton.ButtonState.Locked, PreGameShopHandler.Instance.ShopPowerButtons[1].GetState());

		GameManager.Instance.EarnBugs(2500);
		// With 2500 bugs both head items are bought; buying Dundee after TopHat leaves Dundee as
		// the worn head, one head item at a time.
		Play("tap CloseButton", "tap PowerShopClose", "tap CostumeShopButton", "tap TopHat", "tap BuyButton", "tap Dundee", "tap BuyButton", "wait 0.1");
		Assert.Equal("Dundee", PowerUpManager.Instance.Skin.Head);
		Assert.Equal(PreGamePowerButton.ButtonState.Off, PreGameShopHandler.Instance.ShopHatButtons[5].GetState());
		Play("tap TopHat");
		Assert.True(GameObject.Find("Hats").transform.Find("TopHat").gameObject.activeSelf);
		Assert.Equal(PreGamePowerButton.ButtonState.Off, PreGameShopHandler.Instance.ShopHatButtons[0].GetState());
		// Tapping the worn TopHat again takes it off and leaves the head empty.
		Play("tap TopHat");
		Assert.Equal("", PowerUpManager.Instance.Skin.Head);
	}

	[Fact]
	public void FriendsAreLockedUntilSavedAndAnEmptyFriendOffersPacksWithTimeHeld()
	{
		// Only the friend save at index 1 is set: Magnolia stays locked with her unlock hint,
		// while Shep, holding no runs, opens his pack offer.
		GameManager.saveData.FriendSaves[1] = true;
		Assert.Contains("OverlayMessage: Find Magnolia in the Mystery to unlock.", PreGame("tap MagnoliaButton", "show"));
		string offer = Play("tap CloseButton", "tap ShepButton", "show");
		Assert.Contains("Pack5Cost: 500", offer);
		Assert.Contains("Pack30Message: Buy 30 runs worth of Shep and save 33%!", offer);
		// The offer stops time while it is open; closing it brings the time scale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Play("tap CloseButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("ShepQuickButton", Play("tap PlayButton", "wait 6", "show"));
	}

	[Fact]
	public void LevelsAreBoughtInOrderAndDayAndNightKeepTheirOwnRecords()
	{
		// The night record of 42 shows once the toggle switches to night, together with the night
		// music.
		GameManager.saveData.LevelData[0].nHeight = 42;
		string night = PreGame("tap TimeToggle", "show");
		Assert.Contains("TimeIcon: L", night);
		Assert.Contains("BestHeight: 42'", night);
		Assert.Contains("Sideways_music_night", night);
		Assert.Equal(GameManager.TimeMode.Night, GameManager.Instance.timeMode);

		GameManager.Instance.EarnBugs(3000);
		// 3000 bugs would pay, yet Waterfall is refused because Thicket must come first, and the
		// unlocked count stays at 1.
		string waterfall = Play("tap LevelsButton", "tap WaterfallLevel", "tap BuyButton", "wait 0.1", "show");
		Assert.Contains("NoticeMessage: Unlock Thicket First.", waterfall);
		Assert.Equal(1, LevelManager.Instance.LevelsUnlocked);
	}

	[Fact]
	public void MagnoliaOffersHerHelpWhileTheSwarmWaitsThenItKills()
	{
		GameManager.saveData.FriendSaves[3] = true;
		StartRun();
		// With the swarm placed at height -2, Magnolia's popup appears; time stops and the swarm's
		// timer holds at 0.5 through the popup and her offer.
		InfectedZone.Instance.transform.position = new Vector3(0f, -2f);
		Assert.Contains("PopupTimer: 2", WaitFor("MagnoliaPopupButton"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.5f, InfectedZone.Instance.infectedTimer, 2);
		Assert.Contains("Pack5Title: Magnolia", Play("tap MagnoliaPopupButton", "show"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.5f, InfectedZone.Instance.infectedTimer, 2);
		// Closing the offer lets time run again, and within four seconds the swarm ends the run on
		// the falling screen.
		Assert.Contains("FallHeight", Play("tap CloseButton", "wait 4", "show"));
	}

	[Fact]
	public void TheTutorialPagesHoldTheRun()
	{
		StartRun();
		// The tutorial keeps time at 0 while any of its pages is open; closing it restores 1.
		string jump = Play("tap TutorialButton", "show");
		Assert.Contains("JumpPageText", jump);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("SidewaysObstaclesText", Play("tap ObstaclesButton", "show"));
		Assert.Contains("JumpPageText", Play("tap TutorialBack", "show"));
		Assert.DoesNotContain("JumpPageText", Play("tap TutorialClose", "show"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BelowFiveFeetSlowMotionIsOffAndDimmed()
	{
		StartRun();
		// Fall lands below five feet, so the falling screen's slow-motion button refuses the tap
		// and time stays at 0 in the RIPD state.
		Fall();
		Assert.Contains("SloMoButton is not interactable", Play("tap SloMoButton"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(HUDManager.HUDState.RIPD, HUDManager.Instance.GetState());
	}
}
