// The menu jobs, each played through the player's commands: splash and tabs, level cards, day/night, the shop,
// the bug shop, trophies, options, notifications and overlays, the bug report and Play.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// MenuTest is the base for tests that begin on the main menu rather than on the splash.
/// </summary>
public abstract class MenuTest : GameTest
{
	// Past the splash, on the main menu.
	protected string Menu(params string[] lines)
	{
		// 3.5 seconds of game time covers the splash. SplashThenMainMenuAndStatusBarTabs shows the
		// splash before this wait and the main menu after it.
		Play("wait 3.5");
		return Play(lines);
	}
}

public class MenuTests : MenuTest
{
	// A fall shared on the replay server in the day.
	static void Shared(string id, string level, float height, System.DateTime at)
	{
		// IncludeFields is set so that Replay's public fields, not only its properties, are
		// written into the JSON that is uploaded.
		ReplayServer.Upload(id, level, "Day", System.Text.Json.JsonSerializer.Serialize(new Replay { Replay_ID = id, Height = height,
			Level = level, TimeOfDay = "Day", CreationDateTime = at }, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
	}

	[Fact]
	public void SplashThenMainMenuAndStatusBarTabs()
	{
		// The first show, before any wait, must find the splash. After 3.5 seconds the main menu
		// lists the first card and a locked one.
		Assert.Contains("  Splash:", Play("show"));
		string main = Play("wait 3.5", "show");
		Assert.Contains("Title: Sideways", main);
		Assert.Contains("  Locked:", main);
		// Each tab is given 0.1 seconds to open before show. HomeButton must bring the menu back
		// to the Main state.
		Assert.Contains("ShopTitle: Power Ups!", Play("tap ShopButton", "wait 0.1", "show"));
		Assert.Contains("MiniDesc: 100 ft", Play("tap AchievementButton", "wait 0.1", "show"));
		Assert.Contains("BugTitle: Jar of Bugs", Play("tap BugsButton", "wait 0.1", "show"));
		Assert.Contains("OwieTitle: Sideways Day Owie Owies", Play("tap HomeButton", "tap OwieButton", "wait 0.1", "show"));
		Assert.Contains("MuteButton", Play("tap OptionsButton", "show"));
		Assert.Contains("Title: Thicket", Play("tap HomeButton", "show"));
		Assert.Equal(MenuManager.MenuState.Main, MenuManager.Instance.GetState());
	}

	[Fact]
	public void LevelCardsShowBestHeightsAndTheNextLevelIsBoughtWithBugs()
	{
		// dHeight is the best day height shown on the card. A completion value of 250 is shown as
		// 25%.
		GameManager.saveData.LevelData[0].dHeight = 123;
		AchievementMonitor.Instance.AParams.LevelCompletions[0] = 250;
		GameManager.Instance.EarnBugs(1200);
		string main = Menu("show");
		Assert.Contains("BestHeight: 123'", main);
		Assert.Contains("Completion: 25%", main);

		// The second card's overlay sells Thicket for 1000. Buying it leaves 1200 - 1000 = 200,
		// and the Explorer trophy adds 25, giving the 225 asserted below.
		string overlay = Play("tap PlayButton 2", "show");
		Assert.Contains("OverlayTitle: Thicket", overlay);
		Assert.Contains("OverlayCost: 1000", overlay);
		string after = Play("tap BuyButton", "wait 0.1", "show");
		Assert.Contains("OwieButtonText: Thicket Owie Owies", after);
		Assert.Contains("NoticeTitle: Explorer", after);
		Assert.Equal(225, GameManager.Instance.TotalBugs);   // 1200 - 1000 + the achievement's 25

		// Restart relaunches on the same save folder, so the unlock must have been saved to pass.
		Restart();
		Assert.Equal(2, LevelManager.Instance.LevelsUnlocked);
		Assert.Contains("OwieButtonText: Thicket Owie Owies", Menu("show"));
	}

	[Fact]
	public void DayNightToggleSwapsRecordsBackdropAndTrophies()
	{
		// nHeight is the best night height. One toggle switches timeMode to Night and swaps the
		// icon, the backdrop sprite and the record shown. Toggling back removes the night trophy
		// from the list.
		GameManager.saveData.LevelData[0].nHeight = 77;
		string night = Menu("tap TimeToggle", "show");
		Assert.Equal(GameManager.TimeMode.Night, GameManager.Instance.timeMode);
		Assert.Contains("TimeIcon: L", night);
		Assert.Contains("BestHeight: 77'", night);
		Assert.Equal("NightBackDrop", GameObject.Find("BackDrop").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Contains("MiniDesc: 500 ft night", Play("tap AchievementButton", "wait 0.1", "show"));
		Assert.DoesNotContain("500 ft night", Play("tap TimeToggle", "tap HomeButton", "tap AchievementButton", "wait 0.1", "show"));
	}

	[Fact]
	public void ShopSellsPowersThatToggleOnAndOff()
	{
		// 600 - 500 leaves 100, and the bought power starts switched on. Tapping its button again
		// switches it off but keeps it owned. Button 2 maps to save index 1.
		GameManager.Instance.EarnBugs(600);
		string bought = Menu("tap ShopButton", "tap ItemButton 2", "tap BuyButton", "wait 0.1", "show");
		Assert.Contains("buy", bought);
		Assert.Equal(100, GameManager.Instance.TotalBugs);
		Assert.Contains("JungleLottery", PowerUpManager.Instance.PermPowerUps);
		Play("tap ItemButton 2");
		Assert.DoesNotContain("JungleLottery", PowerUpManager.Instance.PermPowerUps);
		Assert.False(GameManager.saveData.ItemsOn[1]);
		Assert.True(GameManager.saveData.ItemsOwned[1]);
	}

	[Fact]
	public void ShopSellsFriendPacksAndOneFreeUse()
	{
		// The five-pack costs 500, exactly the bugs given, so Buy5 leaves 0 and adds 5 uses at
		// index 0.
		GameManager.Instance.FriendSaved(Friend_Platform_Property.Buddy.Ape);
		GameManager.Instance.EarnBugs(500);
		string overlay = Menu("tap ShopButton", "tap ItemButton 8", "show");
		Assert.Contains("Pack5Cost: 500", overlay);
		Assert.Contains("Pack30Message: Buy 30 runs worth of Ape and save 33%!", overlay);
		Play("tap Buy5", "wait 0.1");
		Assert.Equal(5, PowerUpManager.Instance.TempPowerCounts[0]);
		Assert.Equal(0, GameManager.Instance.TotalBugs);

		// The free use adds a sixth use and pauses the game (timeScale 0) until Resume sets it
		// back to 1.
		Play("tap ItemButton 8", "tap BuyFree", "wait 0.1");
		Assert.Equal(6, PowerUpManager.Instance.TempPowerCounts[0]);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Uses: 6", Play("tap ResumeButton", "show"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShopSellsCostumesAndOneIsWornPerSlot()
	{
		// The two costumes together cost all 2000 bugs. The head slot ends on ChefHat, and listing
		// 11 is owned yet off.
		GameManager.Instance.EarnBugs(2000);
		Menu("tap CostumeButton", "tap ItemButton 1", "tap BuyButton", "tap ItemButton 2", "tap BuyButton", "wait 0.1");
		Assert.Equal("ChefHat", PowerUpManager.Instance.Skin.Head);
		Assert.Equal(0, GameManager.Instance.TotalBugs);
		Assert.True(PowerUpManager.Instance.ShopListings[11].Owned);
		Assert.False(PowerUpManager.Instance.ShopListings[11].On);
		Assert.Contains("ShopTitle: Costumes!", Play("show"));
	}

	[Fact]
	public void BugShopPurchaseEndsUnpaidAndTheCurtainComesDown()
	{
		// AnswerPaid is false here, so the store answers unpaid. Buying pack 1 grants nothing and
		// the curtain is removed afterwards.
		string shop = Menu("tap BugsButton", "wait 0.1", "show");
		Assert.Contains("Price: $0.99", shop);
		Assert.Contains("BugTitle: Restore Purchases", shop);
		Play("tap BuyBugs 1", "wait 0.1");
		Assert.Equal(0, GameManager.Instance.TotalBugs);
		Assert.Null(GameObject.Find("Curtain"));
	}

	[Fact]
	public void TrophiesListAndDetailWithProgress()
	{
		// A completion value of 50 for the second level must show as 50% in the Climber trophy's
		// detail.
		AchievementMonitor.Instance.AParams.LevelCompletions[1] = 50;
		string detail = Menu("tap AchievementButton", "wait 0.1", "tap Trophy 7", "show");
		Assert.Contains("OverlayTitle: Climber", detail);
		Assert.Contains("OverlayMessage: Reach 100 ft in one run.", detail);
		Assert.Contains("CompletionPercent: 50%", detail);
		Assert.DoesNotContain("OverlayTitle", Play("tap CloseButton", "show"));
	}

	[Fact]
	public void ReplayBrowserListsTheLevelsSharedFallsByDateOrHeight()
	{
		// The falls are an older 120 ft one and a newer 80 ft one. By date the 80' lists first, by
		// height the 120'. LevelsUnlocked is raised to 2 so the second card's replay button can be
		// used.
		foreach ((string id, float height, int daysAgo) in new[] { ("a", 120f, 2), ("b", 80f, 1) })
			Shared(id, "Thicket", height, System.DateTime.UtcNow.AddDays(-daysAgo));
		LevelManager.Instance.LevelsUnlocked = 2;
		string byDate = Menu("tap OwieButton 2", "wait 0.1", "show");
		Assert.Contains("OwieTitle: Thicket Day Owie Owies", byDate);
		Assert.Matches("(?s)ReplayTitle: 80' Thicket.*ReplayTitle: 120' Thicket", byDate);
		string byHeight = Play("tap HeightSort", "wait 0.1", "show");
		Assert.Matches("(?s)ReplayTitle: 120' Thicket.*ReplayTitle: 80' Thicket", byHeight);
		Assert.Contains("(HeightSort)", byHeight);
	}

	[Fact]
	public void DraggingTheReplayListToItsEndListsTheNextPage()
	{
		// Eleven falls, one minute apart: the first page lists 10, and dragging to the end of the
		// list loads the 11th.
		for (int i = 0; i < 11; i++)
			Shared("r" + i, "Sideways", i, System.DateTime.UtcNow.AddMinutes(-i));
		Assert.Equal(10, Menu("tap OwieButton", "wait 0.1", "show").Split("ReplayTitle:").Length - 1);
		Assert.Equal(11, Play("drag 360 300 360 1100", "wait 0.5", "show").Split("ReplayTitle:").Length - 1);
	}

	[Fact]
	public void OptionsSetVolumesMuteCreditsAndShare()
	{
		// The SFX slider sets System_Source at once, and the mute moves the knob to x = -65. After
		// a relaunch, mute and the SFX volume come back from the save, on SFX_Source.
		Menu("tap OptionsButton", "slide MusicSlider 0.5", "slide SFXSlider 0.25", "tap MuteButton", "tap ShareButton");
		Assert.Equal(0.5f, SoundManager.Instance.Music_Source.volume);
		Assert.Equal(0.25f, SoundManager.Instance.System_Source.volume);
		Assert.True(SoundManager.Instance.Mute);
		Assert.Equal(-65f, GameObject.Find("MuteKnob").GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Contains("CreditsText", Play("tap CreditsButton", "show"));
		Assert.DoesNotContain("CreditsText", Play("tap CloseCredits", "show"));

		Restart();
		Assert.True(SoundManager.Instance.Mute);
		Assert.Equal(0.25f, SoundManager.Instance.SFX_Source.volume);
	}

	[Fact]
	public void ToastsQueueAndTimeOutAndTheShopPushOpensTheBugShop()
	{
		// Tapping a friend not yet saved twice leaves one notice in Que. Its toast is gone after 2
		// seconds.
		string toast = Menu("tap ShopButton", "tap ItemButton 8", "tap ItemButton 8", "wait 0.1", "show");
		Assert.Single(NotificationManager.Instance.Que);
		Assert.Contains("NoticeMessage: You need to save Ape in the Sideways first.", toast);
		Assert.Contains("oops", toast);
		Assert.DoesNotContain("NoticeMessage", Play("wait 2", "show"));

		// With no bugs, Buy offers the bug shop. Tapping the notice opens BugShop and empties the
		// queue.
		Assert.Contains("NoticeButtonText: Shop!", Play("tap ItemButton 2", "tap BuyButton", "wait 0.1", "show"));
		Play("tap NoticeButton");
		Assert.Equal(MenuManager.MenuState.BugShop, MenuManager.Instance.GetState());
		Assert.Empty(NotificationManager.Instance.Que);
	}

	[Fact]
	public void BugReportOverlayOpensWithItsInputAndCloses()
	{
		// Text typed into the report input must stay in the field. CloseReport removes the
		// overlay, and its send button with it.
		string open = Menu("tap OptionsButton", "tap ReportBugButton", "type BugReportInput the vine froze", "show");
		Assert.Contains("SendReport", open);
		Assert.Equal("the vine froze", GameObject.Find("BugReportInput").GetComponent<UnityEngine.UI.InputField>().text);
		Assert.DoesNotContain("SendReport", Play("tap CloseReport", "show"));
	}

	[Fact]
	public void PlayOnAnUnlockedCardLoadsTheGameScene()
	{
		// The first card is unlocked on a fresh save, so Play loads the Game scene with the
		// Sideways art in the PreGame state.
		Menu("tap PlayButton 1");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(LevelManager.LevelArt.Sideways, LevelManager.Instance.currentArt);
		Assert.Equal(GameManager.GameState.PreGame, GameManager.Instance.GetState());
	}
}
