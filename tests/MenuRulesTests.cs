// The rules the menu jobs rest on: levels are bought in order and with enough bugs, at most three powers are on,
// the free friend use waits for its cool-down, short funds push to the bug shop, a paid bug pack grants, and the badges count.
using Xunit;

public class MenuRulesTests : MenuTest
{
	[Fact]
	public void LevelsAreBoughtOnlyInOrderAndWithEnoughBugs()
	{
		// Even with 2000 bugs, buying the third card while only the first level is unlocked is
		// refused with a notice. Nothing unlocks and the scene stays on Menu.
		GameManager.Instance.EarnBugs(2000);
		Assert.Contains("NoticeMessage: Unlock Thicket First.", Menu("tap PlayButton 3", "tap BuyButton", "wait 0.1", "show"));
		Assert.Equal(1, LevelManager.Instance.LevelsUnlocked);
		Assert.Equal("Menu", UnityEngine.Application.loadedLevelName);

		// 2000 - 1500 leaves 500, below the 1000 the second card costs, so Buy offers the bug
		// shop. The saved unlock count and the bug total are left as they were.
		GameManager.Instance.SpendBugs(1500);
		Assert.Contains("NoticeButtonText: Shop!", Play("tap CloseButton", "tap PlayButton 2", "tap BuyButton", "wait 2", "show"));
		Assert.Equal(1, GameManager.saveData.LevelsUnlocked);
		Assert.Equal(500, GameManager.Instance.TotalBugs);
	}

	[Fact]
	public void APaidBugPackGrantsItsBugsAndFastModeTurnsAdsOffAndIsRestored()
	{
		// With AnswerPaid set, store purchases come back paid. It is reset in finally because
		// other tests expect unpaid answers.
		Billing.Store.AnswerPaid = true;
		try
		{
			// The two packs must add up to 6000 bugs. The test also expects ads to be off and the
			// first-purchase flag to be set.
			Menu("tap BugsButton", "wait 0.1", "tap BuyBugs 2", "wait 0.1", "tap BuyBugs 4", "wait 0.1");
			Assert.Equal(6000, GameManager.Instance.TotalBugs);
			Assert.False(GameManager.Instance.GetShouldPlayAds());
			Assert.True(AchievementMonitor.Instance.AParams.firstPurchase);

			// ShowAds is turned back on here, so the purchase of pack 5 is shown to switch ads off
			// on its own.
			GameManager.saveData.ShowAds = true;
			Play("tap BuyBugs 5", "wait 0.1");
			Assert.False(GameManager.saveData.ShowAds);
		}
		finally
		{
			Billing.Store.AnswerPaid = false;
		}
	}

	[Fact]
	public void AtMostThreePowersAreOn()
	{
		GameManager.Instance.EarnBugs(5000);
		// After these two purchases the count of powers in use must already be 3. Turning on item
		// 4 is then refused with a notice, and no overlay stays open.
		Menu("tap ShopButton", "tap ItemButton 2", "tap BuyButton", "tap ItemButton 3", "tap BuyButton", "wait 0.1");
		Assert.Equal(3, PowerUpManager.Instance.CurrentUsedPowers);
		Assert.Contains("NoticeMessage: 3 powers can be toggled on at a time.", Play("tap ItemButton 4", "wait 0.1", "show"));
		Assert.True(NotificationManager.Instance.CurrentOverlay == null);

		// Turning item 2 off frees a slot, so item 4 (SuperBounce) can be bought and goes on.
		// Turning item 2 back on is refused again, and the saved PowersOn stays at 3.
		Play("tap ItemButton 2", "tap ItemButton 4", "tap BuyButton", "wait 0.1");
		Assert.Contains("SuperBounce", PowerUpManager.Instance.PermPowerUps);
		Assert.Contains("NoticeMessage: Only 3 powers can be toggled on at a time.", Play("tap ItemButton 2", "wait 0.1", "show"));
		Assert.DoesNotContain("JungleLottery", PowerUpManager.Instance.PermPowerUps);
		Assert.Equal(3, GameManager.saveData.PowersOn);
	}

	[Fact]
	public void TheFreeFriendUseWaitsForItsCoolDown()
	{
		// Saving Shep makes his free use available. That use adds one to TempPowerCounts[1], the
		// same index Shep's buddy value gives in RunTests.
		GameManager.Instance.FriendSaved(Friend_Platform_Property.Buddy.Shep);
		Menu("tap ShopButton", "tap ItemButton 9", "tap BuyFree", "wait 0.1", "tap ResumeButton");
		Assert.Equal(1, PowerUpManager.Instance.TempPowerCounts[1]);
		// A second try inside the cool-down shows a countdown that starts at 23:59 and leaves
		// BuyFree disabled, so the count stays at 1.
		string again = Play("tap ItemButton 9", "show", "tap BuyFree", "wait 0.1");
		Assert.Contains("MaskText: Time until next freebie:  / 23:59:", again);
		Assert.Contains("BuyFree is not interactable", again);
		Assert.Equal(1, PowerUpManager.Instance.TempPowerCounts[1]);
	}

	[Fact]
	public void FriendPackWithoutEnoughBugsPushesTheBugShop()
	{
		// 1000 bugs are not enough for the fifteen-pack. The notice offers the bug shop, no use is
		// added, the bugs are untouched and no overlay is left open.
		GameManager.Instance.FriendSaved(Friend_Platform_Property.Buddy.Ape);
		GameManager.Instance.EarnBugs(1000);
		Assert.Contains("NoticeButtonText: Shop!", Menu("tap ShopButton", "tap ItemButton 8", "tap Buy15", "wait 0.1", "show"));
		Assert.Equal(0, PowerUpManager.Instance.TempPowerCounts[0]);
		Assert.Equal(1000, GameManager.Instance.TotalBugs);
		Assert.True(NotificationManager.Instance.CurrentOverlay == null);
	}

	[Fact]
	public void BadgesCountAffordableItemsTrophiesAndBugs()
	{
		// With 600 bugs, five shop items are affordable. Buying item 2 for 500 leaves 100, and the
		// shop badge is then not shown at all.
		GameManager.Instance.EarnBugs(600);
		string main = Menu("show");
		Assert.Contains("ShopCount: 5", main);   // Jungle Lottery and a five-pack of each friend
		Assert.Contains("BugCount: 600", main);
		Assert.Contains("TrophyCount: 0", main);
		string after = Play("tap ShopButton", "tap ItemButton 2", "tap BuyButton", "wait 0.1", "show");
		Assert.DoesNotContain("ShopCount", after);
		Assert.Contains("BugCount: 100", after);
	}

	[Fact]
	public void TakingOffTheWornCostumeEmptiesItsSlot()
	{
		// Buying costume button 15 puts the Tuxedo on the body. Tapping it again takes it off,
		// which leaves Body as an empty string and clears ItemsOn[25], so the save index differs
		// from the button number.
		GameManager.Instance.EarnBugs(2500);
		Menu("tap ShopButton", "tap CostumesTab", "tap ItemButton 15", "tap BuyButton", "wait 0.1");
		Assert.Equal("Tuxedo", PowerUpManager.Instance.Skin.Body);
		Assert.Contains("Toggle: Off", Play("tap ItemButton 15", "show"));
		Assert.Equal("", PowerUpManager.Instance.Skin.Body);
		Assert.False(GameManager.saveData.ItemsOn[25]);
	}
}
