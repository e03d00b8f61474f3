// The Game and ReplayGame scenes' screens: pre-game loadout, intro, HUD, pause, falling screen, level select and ads.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class GameHud
{

	/// <summary>
	/// A friend's index in this array is the friend number passed to Friend (Ape 0 … Magnolia 3).
	/// Playing relies on the same order for the quick buttons and for the m_FriendImages face
	/// sprites.
	/// </summary>
	static readonly string[] Friends = { "Ape", "Shep", "Tookie", "Magnolia" };
	/// <summary>
	/// Previews builds one hidden object per name in this order, so an item's index here is its
	/// index in the Hats array handed to the pre-game screen.
	/// </summary>
	static readonly string[] HatNames = { "NoHat", "Dundee", "ChefHat", "ClownHair", "ConstructionHat", "GrandmaHair", "TopHat", "Beak", "Pith", "Fool", "PlantHat" };
	static readonly string[] CostumeNames = { "NoCostume", "ChefJacket", "ClownCostume", "ConstructionClothes", "GrandmaClothes", "Tuxedo" };
	/// <summary>
	/// Shared tints: Active marks chosen items, Locked greys out locked ones, Dark feeds the shop
	/// darkener, and Glow is both the glow target and the status bar's flash outline colour.
	/// </summary>
	static readonly Color Active = new Color(0.4f, 1f, 0.4f), Normal = Color.white, Locked = Color.gray, Dark = new Color(0.3f, 0.3f, 0.3f), Glow = new Color(1f, 0.9f, 0.3f);

	/// <summary>
	/// Set at the start of Build. LevelSelect, Falling, Replay and StatusBar all wire buttons to
	/// it, so it must be assigned before any of them run.
	/// </summary>
	static HUDManager s_Hud;

	public static void Build(bool replay)
	{
		HUDManager hud = s_Hud = new GameObject("HUDManager").AddComponent<HUDManager>();
		new GameObject("InputManager").AddComponent<InputManager>();
		// Every Canvas call parents to s_Screen, so this assignment has to come before the first
		// canvas is made.
		s_Screen = Parts.Ui("GameUI").transform;

		// Built first, so the loading canvas lies under every later canvas.
		GameObject loading = Canvas("LoadingCanvas");
		BackDropSwap backDrop = loading.AddComponent<BackDropSwap>();
		backDrop.Set("m_BackDrop", Parts.Picture("BackDrop", loading.transform))
			.Set("m_DayBack", Placeholder.Sprite("BackDropDay")).Set("m_NightBack", Placeholder.Sprite("BackDropNight"));
		Parts.Label("LoadingText", loading.transform, "Loading...");

		// Order matters beyond drawing. StatusBar wires its pause and tutorial buttons to
		// s_Handler, set in Playing, and its share button to s_Falling, set in Falling. Moving
		// StatusBar earlier would leave those targets unset.
		GameObject preGame = PreGame();
		GameObject playing = Playing();
		GameObject falling = Falling();
		GameObject paused = Paused(replay);
		GameObject replayCanvas = Replay();
		GameObject statusBar = StatusBar();
		// Made last, so notifications draw over every other screen.
		MenuScene.Notifications(Canvas("NotificationCanvas").transform);

		hud.Set("m_LoadingCanvas", loading).Set("m_PreGameCanvas", preGame).Set("m_PlayingCanvas", playing).Set("m_Falling", falling)
			.Set("m_PausedCanvas", paused).Set("m_ReplayCanvas", replayCanvas).Set("m_StatusBarCanvas", statusBar);
		// ReplayGame builds no intro; only the plain Game scene gets the swing-in sequence.
		if (!replay)
			Intro();
	}

	// The pre-game screen: level, bests, friends, loadout, costumes, level select, ads and Play.
	static GameObject PreGame()
	{
		GameObject canvas = Canvas("PreGameCanvas");
		Transform c = canvas.transform;
		PreGameScreenHandler screen = canvas.AddComponent<PreGameScreenHandler>();
		// Screen and shop handlers sit on the same canvas object; the shop gets the shared Active,
		// Normal and Dark tints.
		PreGameShopHandler shop = canvas.AddComponent<PreGameShopHandler>();
		shop.ActiveColor = Active;
		shop.NonActiveColor = Normal;
		shop.Darkener = Dark;
		// The shop starts with an empty ShopItem selected rather than none.
		shop.SelectedItem = new ShopItem();
		// Four height goals, each 1000.
		screen.LevelHeightGoals = new List<int> { 1000, 1000, 1000, 1000 };

		GameObject friends = Parts.Ui("FriendButtons", c);
		FriendButton[] buttons = new FriendButton[4];
		for (int i = 0; i < 4; i++)
			buttons[i] = Friend(Friends[i] + "Button", friends.transform, i);
		screen.ApeButton = buttons[0];
		screen.ShepButton = buttons[1];
		screen.TookieButton = buttons[2];
		screen.MagnoliaButton = buttons[3];

		// The loadout at a glance: three power slots, hat and body slots, the seven powers along the bottom
		Image[] powerImages = new Image[3];
		GameObject[] powerButtons = new GameObject[3];
		TextUnicode[] powerOverlays = new TextUnicode[3];
		for (int i = 0; i < 3; i++)
		{
			powerButtons[i] = Press("PowerSlot" + (i + 1), c, screen, "PowerShop").gameObject;
			powerOverlays[i] = Glyph("PowerSlotGlow" + (i + 1), powerButtons[i].transform, "");
			powerImages[i] = Parts.Picture("PowerImage" + (i + 1), c);
			// The power images start hidden, while their slot buttons stay visible.
			powerImages[i].gameObject.SetActive(false);
		}
		Image[] bottomPowers = new Image[7];
		GameObject bottom = Parts.Ui("BottomPowers", c);
		for (int i = 0; i < 7; i++)
			bottomPowers[i] = Parts.Picture("BottomPower" + (i + 1), bottom.transform);

		// The head slot, body slot and costume store button all call the screen's CostumeShop, as
		// the two close buttons do.
		GameObject headButton = Press("HeadSlot", c, screen, "CostumeShop").gameObject;
		GameObject bodyButton = Press("BodySlot", c, screen, "CostumeShop").gameObject;
		Button costumeStore = Press("CostumeShopButton", c, screen, "CostumeShop");
		// The store button glows, but this GlowThis is not added to glows, so it is left out of
		// ShopButtonsToGlow.
		Shine(costumeStore);
		Press("PowerShopButton", c, screen, "PowerShop");
		Press("LevelsButton", c, screen, "LevelSelectScreenToggle");
		Button timeToggle = Press("TimeToggle", c, screen, "ToggleDayNight");
		Press("ComicPowerUpButton", c, screen, "ComicPowerUpPopUp");
		Press("ComicCostumeButton", c, screen, "ComicCostumePopUp");
		Press("ComicAchievementButton", c, screen, "ComicAchievementPopUp");

		GameObject playBacking = Parts.Ui("PlayBacking", c);
		Button play = Press("PlayButton", c, screen, "StartButton");
		// PowerShop and CostumeShop, called inside the chain below, add one GlowThis per loadout
		// button to this list. The finished list is then passed as ShopButtonsToGlow at the end of
		// the same chain.
		List<GlowThis> glows = new List<GlowThis>();
		// Arguments in this chain are evaluated left to right. The CostumeShop(...) argument
		// therefore builds CostumeOverlay before the c.Find("CostumeOverlay/...") lookups that
		// follow it; reordering these Set calls would make those lookups fail.
		screen.Set("m_Title", Parts.Label("LevelTitle", c)).Set("m_HeightText", Parts.Label("BestHeight", c)).Set("m_CompletionText", Parts.Label("Completion", c))
			.Set("m_FriendButtons", friends).Set("m_PowerShopOverlay", PowerShop(c, screen, shop, glows)).Set("m_CostumeOverlay", CostumeShop(c, screen, shop, glows))
			.Set("m_HatButtonContainer", c.Find("CostumeOverlay/HatButtons").gameObject).Set("m_ClothesButtonContainer", c.Find("CostumeOverlay/ClothesButtons").gameObject)
			.Set("m_HeadImage", Hidden(Parts.Picture("HeadImage", c))).Set("m_HeadButton", headButton).Set("m_HeadOverlay", Glyph("HeadGlow", headButton.transform, ""))
			.Set("m_BodyImage", Hidden(Parts.Picture("BodyImage", c))).Set("m_BodyButton", bodyButton).Set("m_BodyOverlay", Glyph("BodyGlow", bodyButton.transform, ""))
			.Set("m_CostumeStoreButton", costumeStore).Set("m_PowerImages", powerImages).Set("m_PowerButtons", powerButtons).Set("m_PowerOverlays", powerOverlays)
			.Set("m_GlowFrom", Normal).Set("m_GlowTo", Glow).Set("m_DestinationColor", Glow)
			.Set("m_PlayBacking", playBacking).Set("m_PlayButton", play).Set("m_ButtonIcon", Glyph("PlayIcon", play.transform, ""))
			.Set("m_LevelSelectScreen", LevelSelect(c, screen))
			.Set("m_ComicPowerUpPopupObject", Comic("ComicPowerUp", c, screen, "ComicPowerUpPopUp"))
			.Set("m_ComicCostumePopupObject", Comic("ComicCostume", c, screen, "ComicCostumePopUp"))
			.Set("m_ComicAchievementPopupObject", Comic("ComicAchievement", c, screen, "ComicAchievementPopUp"))
			.Set("m_TimeToggleIcon", Glyph("TimeIcon", timeToggle.transform, "M"))
			.Set("Hats", Previews("Hats", c, HatNames)).Set("Costumes", Previews("Costumes", c, CostumeNames))
			.Set("m_BottomGlowFrom", Normal).Set("m_BottomGlowTo", Glow).Set("m_BottomDestinationColor", Glow)
			.Set("m_BottomBacking", Parts.Picture("BottomBacking", bottom.transform)).Set("m_BottomBackingArrow", Parts.Picture("BottomArrow", bottom.transform))
			.Set("m_BottomPowerImages", bottomPowers).Set("ShopButtonsToGlow", glows);
		// The tab buttons are found by path under the canvas; this works only because CostumeShop
		// has already created them.
		shop.Set("m_HatButton", c.Find("CostumeOverlay/HatTab").GetComponent<Button>()).Set("m_ClothingButton", c.Find("CostumeOverlay/ClothingTab").GetComponent<Button>());
		return canvas;
	}

	// A friend button: locked until the friend is saved, shows the uses left, picks the friend for the run.
	static FriendButton Friend(string name, Transform parent, int friend)
	{
		// Uses Parts.Press directly rather than the local Press, so friend buttons get
		// FriendButtonSound instead of ButtonSound.
		Button button = Parts.Press(name, parent);
		FriendButton friendButton = button.gameObject.AddComponent<FriendButton>();
		button.onClick.AddPersistentListener(friendButton, "Activate");
		button.gameObject.AddComponent<FriendButtonSound>();
		// The counter label replaces "Button" with "Count" in the name: "ApeButton" becomes
		// "ApeCount", and "ShepQuickButton" becomes "ShepQuickCount".
		friendButton.Set("m_Friend", friend).Set("m_Button", button).Set("m_CounterBackingOverlay", Glyph(name + "Backing", button.transform, ""))
			.Set("m_LockedColor", Locked).Set("m_NormalColor", Normal).Set("m_ActiveColor", Active)
			.Set("m_LockImage", Parts.Picture(name + "Lock", button.transform).gameObject).Set("m_Counter", Parts.Label(name.Replace("Button", "Count"), button.transform, "0"));
		return friendButton;
	}

	// The power shop overlay: one button per permanent power, locked, off or on.
	static GameObject PowerShop(Transform parent, PreGameScreenHandler screen, PreGameShopHandler shop, List<GlowThis> glows)
	{
		GameObject overlay = Panel("PowerShopOverlay", parent, false);
		// One button per Perma listing in the Power slot, in listing order. This needs
		// PowerUpManager.Instance to exist before Build runs.
		foreach (ShopItem item in Listings(ShopItem.ItemSlot.Power, ShopItem.PowerType.Perma))
			shop.ShopPowerButtons.Add(Loadout(item.Literal, overlay.transform, glows));
		// The close button calls the same PowerShop method as the buttons that open the overlay.
		Press("PowerShopClose", overlay.transform, screen, "PowerShop");
		return overlay;
	}

	// The costume overlay: hat and clothing tabs, their buttons and the live preview.
	static GameObject CostumeShop(Transform parent, PreGameScreenHandler screen, PreGameShopHandler shop, List<GlowThis> glows)
	{
		GameObject overlay = Panel("CostumeOverlay", parent, false);
		// The hats page starts shown (HatButtons active, ClothesButtons hidden), so its own tab
		// starts non-interactable. Both tabs call ToggleCostumeShop.
		Press("HatTab", overlay.transform, shop, "ToggleCostumeShop").interactable = false;
		Press("ClothingTab", overlay.transform, shop, "ToggleCostumeShop");
		GameObject hats = Parts.Ui("HatButtons", overlay.transform);
		GameObject clothes = Panel("ClothesButtons", overlay.transform, false);
		foreach (ShopItem item in Listings(ShopItem.ItemSlot.Head, ShopItem.PowerType.Vanity))
			shop.ShopHatButtons.Add(Loadout(item.Literal, hats.transform, glows));
		foreach (ShopItem item in Listings(ShopItem.ItemSlot.Body, ShopItem.PowerType.Vanity))
			shop.ShopClothingButtons.Add(Loadout(item.Literal, clothes.transform, glows));
		Press("CostumeShopClose", overlay.transform, screen, "CostumeShop");
		return overlay;
	}

	static List<ShopItem> Listings(ShopItem.ItemSlot slot, ShopItem.PowerType type)
	{
		// FindAll returns a new list; with no matching listings the overlay gets only its close
		// button.
		return PowerUpManager.Instance.ShopListings.FindAll(item => item.Slot == slot && item.PowerUpType == type);
	}

	// One loadout button (power, hat or clothes): icon, backing, lock and glow.
	static PreGamePowerButton Loadout(string name, Transform parent, List<GlowThis> glows)
	{
		// The local Press adds ButtonSound, and clicking calls Buy on the new PreGamePowerButton.
		Button button = Press(name, parent);
		PreGamePowerButton loadout = button.gameObject.AddComponent<PreGamePowerButton>();
		button.onClick.AddPersistentListener(loadout, "Buy");
		loadout.Icon = Parts.Picture(name + "Icon", button.transform);
		loadout.Set("m_Overlay", button).Set("m_Backing", Glyph(name + "Backing", button.transform, "")).Set("m_Lock", Glyph(name + "Lock", button.transform, "").gameObject);
		// Each loadout glow goes into the shared list that ends up in ShopButtonsToGlow.
		glows.Add(Shine(button));
		return loadout;
	}

	static GlowThis Shine(Button button)
	{
		// Returns the GlowThis so Loadout can collect it; Shine on the costume store discards it.
		return button.gameObject.AddComponent<GlowThis>().Set("m_Button", button).Set("m_GlowColor", Glow);
	}

	// The worn hat or costume as shown on the pre-game George: one object per item, the first for none.
	static GameObject[] Previews(string name, Transform parent, string[] names)
	{
		GameObject holder = Parts.Ui(name, parent);
		GameObject[] previews = new GameObject[names.Length];
		// Every preview starts inactive. With HatNames this gives 11 objects, index 0 being NoHat.
		for (int i = 0; i < names.Length; i++)
		{
			previews[i] = Parts.Picture(names[i], holder.transform).gameObject;
			previews[i].SetActive(false);
		}
		return previews;
	}

	/// <summary>
	/// A hidden comic page whose close button calls the same screen method as its opening button on
	/// the pre-game screen (for example "ComicPowerUpPopUp").
	/// </summary>
	static GameObject Comic(string name, Transform parent, Object target, string method)
	{
		GameObject comic = Panel(name, parent, false);
		Parts.Picture(name + "Page", comic.transform);
		Press(name + "Close", comic.transform, target, method);
		return comic;
	}

	// The level select overlay shown between runs, with its house ads.
	static GameObject LevelSelect(Transform parent, PreGameScreenHandler screen)
	{
		GameObject screenObject = Panel("LevelSelectScreen", parent, false);
		Transform s = screenObject.transform;
		LevelSelectHandler handler = screenObject.AddComponent<LevelSelectHandler>();
		handler.ActiveColor = Active;
		handler.LockedColor = Locked;
		handler.NormalColor = Normal;
		// One button per LevelArt value in enum order. Each price is LevelCosts[(int)art], so
		// LevelManager.Instance must exist and hold a cost for every value.
		foreach (LevelManager.LevelArt art in System.Enum.GetValues(typeof(LevelManager.LevelArt)))
		{
			Button button = Press(art + "Level", s);
			LevelSelectButton level = button.gameObject.AddComponent<LevelSelectButton>();
			button.onClick.AddPersistentListener(level, "Select");
			level.Level = art;
			// The lock and price share one container, so the price label shows and hides with it.
			GameObject lockAndPrice = Parts.Ui(art + "Locked", button.transform);
			level.Set("m_Button", button).Set("m_FillerImage", Parts.Picture(art + "Fill", button.transform)).Set("m_PercentText", Parts.Label(art + "Percent", button.transform))
				.Set("m_LockNPrice", lockAndPrice).Set("m_PriceText", Parts.Label(art + "Price", lockAndPrice.transform, LevelManager.Instance.LevelCosts[(int)art].ToString()));
			handler.LevelButtons.Add(level);
		}
		// The curtain starts hidden and carries the "Ad playing..." label.
		GameObject curtain = Panel("Curtain", s, false);
		Parts.Label("CurtainText", curtain.transform, "Ad playing...");
		// The no-ads button calls the HUD's NavBugShopButton, the same method as the status bar's
		// BugShopButton.
		handler.Set("m_Curtain", curtain).Set("m_NoAdsButton", Press("NoAdsButton", s, s_Hud, "NavBugShopButton").gameObject).Set("m_ConfirmButton", Press("GoButton", s, handler, "GoButton").gameObject);

		GameObject ad = Panel("ShopAd", s, false);
		// The ad overlay starts hidden. Its buy and close buttons call Buy and CloseAd on the
		// ShopAdObject, and the buy button's label is the ad's confirm text.
		ShopAdObject adObject = ad.AddComponent<ShopAdObject>();
		adObject.Set("m_Title", Parts.Label("AdTitle", ad.transform)).Set("m_HeadLine", Parts.Label("AdHeadline", ad.transform)).Set("m_Description", Parts.Label("AdDescription", ad.transform))
			.Set("m_Image", Parts.Picture("AdImage", ad.transform)).Set("m_ConfirmButtonText", Parts.Label("AdConfirmText", Press("AdBuyButton", ad.transform, adObject, "Buy").transform));
		Press("AdCloseButton", ad.transform, adObject, "CloseAd");
		// The ad manager is added to the pre-game canvas itself, with 4 plays between ads and five
		// ads, two of them MobileOnly IAP entries.
		parent.gameObject.AddComponent<ShopAdManager>().Set("m_ShopAdOverlay", adObject).Set("m_OverlayGameObject", ad).Set("m_PlaysBetweenAds", 4).Set("m_ShopAds", new List<ShopAdManager.ShopAd>
		{
			Ad("Jungle Lottery", ShopAdManager.Platform.WebAndMobile, ShopAdManager.AdType.Power, "Power up!", "Jungle Lottery", "Bugs rain down around George.", "To the shop"),
			Ad("Super Bounce", ShopAdManager.Platform.WebAndMobile, ShopAdManager.AdType.Power, "Power up!", "Super Bounce", "Launch George far up the tower.", "To the shop"),
			Ad("Costumes", ShopAdManager.Platform.WebAndMobile, ShopAdManager.AdType.Costumes, "Dress up!", "Hats and costumes", "Climb in style.", "See costumes"),
			Ad("Bug Packs", ShopAdManager.Platform.MobileOnly, ShopAdManager.AdType.IAP, "Need bugs?", "Jars of bugs", "Fill up on light bugs.", "Bug shop"),
			Ad("Fast Mode", ShopAdManager.Platform.MobileOnly, ShopAdManager.AdType.IAP, "Fast Mode", "No more ads", "Every bug is worth one more.", "Bug shop"),
		});
		return screenObject;
	}

	static ShopAdManager.ShopAd Ad(string name, ShopAdManager.Platform platform, ShopAdManager.AdType type, string title, string headline, string description, string confirm)
	{
		// The image sprite is named after the ad, so "Costumes" uses "CostumesAd".
		return new ShopAdManager.ShopAd { Name = name, Plat = platform, Type = type, Title = title, Headline = headline, Description = description, AdImage = Placeholder.Sprite(name + "Ad"), ConfirmButtonText = confirm };
	}
}
