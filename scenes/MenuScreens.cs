// The Menu scene's screens behind the status-bar tabs (shop, trophies, bug shop, replays, options) and its
// notifications, with the row, toast and overlay prefabs their handlers instantiate.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class MenuScene
{
	// The shop: power-ups and friends on one tab, costumes on the other; one ShopItem row per listing.
	static GameObject ShopScreen(Transform canvas, out GameObject toggles)
	{
		GameObject shop = Panel("ShopCanvas", canvas, false);
		Transform t = shop.transform;
		ShopMenuHandler handler = shop.AddComponent<ShopMenuHandler>();
		// The toggles panel is a child of the canvas rather than of the shop, and is handed back
		// through out so MenuManager receives it as its own object.
		toggles = Panel("ShopTogglesArea", canvas, false);
		// Both tabs call ChangeListing, passing "Perma" from the powers tab and "Vanity" from the
		// costumes tab, at x -150 and 150 on y 450.
		Button powers = Tap("PowersTab", toggles.transform, handler, "ChangeListing", "Perma", -150, 450);
		Button costumes = Tap("CostumesTab", toggles.transform, handler, "ChangeListing", "Vanity", 150, 450);
		// The powers tab starts non-interactable, matching the "Power Ups!" title and flavour text
		// the screen is built with.
		powers.interactable = false;

		// The row prefab is 600 by 150. Its cost area starts shown, while the toggle area, counter
		// area and lock label start hidden.
		GameObject row = Prefab("ShopItem", 600, 150);
		Transform r = row.transform;
		ShopItemObject item = row.AddComponent<ShopItemObject>();
		item.Title = Parts.Label("ItemTitle", r);
		GameObject cost = Panel("CostArea", r), toggle = Panel("ToggleArea", r, false), counter = Panel("CounterArea", r, false);
		GameObject locked = Parts.Label("Lock", r, "Locked").gameObject;
		locked.SetActive(false);
		// The toggle's off text is gray and the overlay glyph is white, turning green when in use.
		// The row's own button calls ObjectClick on the row's ShopItemObject.
		item.Set("m_CostArea", cost).Set("m_Cost", Parts.Label("Cost", cost.transform))
			.Set("m_ToggleArea", toggle).Set("m_ToggleText", Parts.Label("Toggle", toggle.transform)).Set("m_ToggleOffColor", Color.gray)
			.Set("m_Lock", locked).Set("m_CounterArea", counter).Set("m_CounterText", Parts.Label("Uses", counter.transform))
			.Set("m_Overlay", Ui<TextUnicode>("Overlay", r)).Set("m_OverlayColor", Color.white).Set("m_OverlayInUseColor", Color.green)
			.Set("m_Description", Parts.Label("Description", r)).Set("m_Art", Parts.Picture("Art", r))
			.Set("m_Button", Tap("ItemButton", r, item, "ObjectClick"));

		// The item scroll is 700 by 900, and the row built above becomes the prefab the handler
		// instantiates into it.
		handler.Set("m_PermaButton", powers.gameObject).Set("m_VanityButton", costumes.gameObject)
			.Set("m_TitleText", Parts.Label("ShopTitle", t, "Power Ups!")).Set("m_FlavourText", Parts.Label("ShopFlavour", t, "These help George along the way!"))
			.Set("m_ItemScrollObject", Scroll("ShopScroll", t, 700, 900)).Set("m_ItemPrefab", row).Set("m_ScrollTab", Parts.Ui("ShopScrollTab", t));
		return shop;
	}

	// The trophies: a grid of AchievementDisplay cells for the current time mode.
	static GameObject AchievementScreen(Transform canvas)
	{
		GameObject screen = Panel("AchievementCanvas", canvas, false);
		Transform t = screen.transform;
		// Each trophy cell is 200 by 160. Tapping its trophy calls SelectAchievement on the cell's
		// own display, and the achieved colour is yellow.
		GameObject cell = Prefab("AchievementDisplay", 200, 160);
		AchievementDisplayObject display = cell.AddComponent<AchievementDisplayObject>();
		display.Set("m_Achievement", Tap("Trophy", cell.transform, display, "SelectAchievement")).Set("m_AchievedColor", Color.yellow);
		display.Mini_Desc = Parts.Label("MiniDesc", cell.transform);
		// The icon area, with its "Achieved" label, starts hidden.
		display.Icon_Area = Panel("IconArea", cell.transform, false);
		Parts.Label("Achieved", display.Icon_Area.transform, "Achieved");
		// The trophy scroll is 700 by 1000, taller than the shop's.
		screen.AddComponent<AchievementMenuHandler>().Set("m_ScrollObject", Scroll("AchievementScroll", t, 700, 1000))
			.Set("m_SelectionPrefab", cell).Set("m_ScrollTab", Parts.Ui("AchievementScrollTab", t));
		return screen;
	}

	// The bug shop: BugShopHandler makes one BugShopItem row per listing; the curtain covers them during a purchase.
	static GameObject BugShopScreen(Transform canvas)
	{
		GameObject screen = Panel("BugShopCanvas", canvas, false);
		Transform t = screen.transform;
		GameObject row = Prefab("BugShopItem", 600, 150);
		Transform r = row.transform;
		BugShopItemObject item = row.AddComponent<BugShopItemObject>();
		item.Title = Parts.Label("BugTitle", r);
		// The price label starts out reading "Restore". The BuyBugs button calls BuyItem on the
		// row's own item object.
		item.Set("m_Cost", Parts.Label("Price", r, "Restore")).Set("m_Description", Parts.Label("BugDescription", r)).Set("m_Art", Parts.Picture("BugArt", r));
		Tap("BuyBugs", r, item, "BuyItem");
		RectTransform rows = Scroll("BugShopScroll", t, 700, 1000);
		// The curtain starts hidden, and its cover is sized to the full 720 by 1280 so it spans
		// the whole screen.
		GameObject curtain = Panel("Curtain", t, false);
		Size(Parts.Picture("CurtainCover", curtain.transform).gameObject, 720, 1280);
		Parts.Label("CurtainText", curtain.transform, "Waiting for the store...");
		// FillArt runs on BugShopListings once the handler exists, giving each listing's null art
		// fields sprites named after its first text.
		FillArt(screen.AddComponent<BugShopHandler>().Set("m_Curtain", curtain).Set("m_ItemPrefab", row).Set("m_ItemContainer", rows).BugShopListings);
		return screen;
	}

	// The shared replays of the level picked on a card, sorted by date or height.
	static GameObject OwieScreen(Transform canvas, out GameObject toggles)
	{
		GameObject screen = Panel("OwieCanvas", canvas, false);
		Transform t = screen.transform;
		OwieMenuHandler handler = screen.AddComponent<OwieMenuHandler>();
		// Owies starts as an empty list on the handler.
		handler.Owies = new System.Collections.Generic.List<GameObject>();
		// Like the shop tabs, these sort toggles sit under the canvas and are handed back through
		// out.
		toggles = Panel("OwieToggleArea", canvas, false);
		GameObject row = Prefab("OwieItem", 600, 120);
		OwieListObject owie = row.AddComponent<OwieListObject>();
		owie.Set("m_Title", Parts.Label("ReplayTitle", row.transform)).Set("m_DateTime", Parts.Label("ReplayDate", row.transform)).Set("m_Likes", Parts.Label("Likes", row.transform));
		Tap("WatchReplay", row.transform, owie, "SelectReplay");
		RectTransform rows = Scroll("OwieScroll", t, 700, 900);
		// y -450 is half the content's 900-unit height.
		RectTransform end = Parts.Ui("OwieScrollTab", rows, 0, -450).GetComponent<RectTransform>();   // the end of the list: on its bottom edge
		// Both anchors are pinned to the bottom centre of the content, so the tab stays with the
		// content's bottom when its height changes.
		end.anchorMin = end.anchorMax = new Vector2(0.5f, 0f);
		// Both sort buttons call SetSorting, passing "DateTime" or "Height". The bottom marker is
		// a child of the screen rather than of the scrolled content.
		handler.Set("m_DateTimeButton", Tap("DateSort", toggles.transform, handler, "SetSorting", "DateTime", -150, 450).gameObject)
			.Set("m_HeightButton", Tap("HeightSort", toggles.transform, handler, "SetSorting", "Height", 150, 450).gameObject)
			.Set("m_TitleText", Parts.Label("OwieTitle", t)).Set("m_FlavourText", Parts.Label("OwieFlavour", t, "See how far the others fell."))
			.Set("m_OwieScrollObject", rows).Set("m_OwiePrefab", row)
			.Set("m_ScrollTab", end.gameObject).Set("m_BottomMarker", Parts.Ui("OwieBottomMarker", t, 0, -450));   // the view's bottom edge
		return screen;
	}

	// Options: volumes, mute switch, credits and share; the bug reporter and the bug giver for testing.
	static GameObject OptionsScreen(Transform canvas)
	{
		GameObject screen = Panel("OptionsCanvas", canvas, false);
		Transform t = screen.transform;
		OptionsManager options = screen.AddComponent<OptionsManager>();
		// The controls form one column: music slider at y 300, SFX at 200, mute at 100, credits at
		// 0, share at -100, reporter at -200 and bug giver at -300.
		Button mute = Tap("MuteButton", t, options, "MuteSound", null, 0, 100);
		Tap("CreditsButton", t, options, "ToggleCredits", null, 0, 0);
		// The credits panel starts hidden. Both the credits button and its close button call
		// ToggleCredits, so one method opens and closes it.
		GameObject credits = Panel("Credits", t, false);
		Parts.Label("CreditsText", credits.transform, "Design, art, code and sound: the jungle crew. Thanks for playing!");
		Tap("CloseCredits", credits.transform, options, "ToggleCredits");
		// m_MuteButton receives the knob picture, offset 65 to the right inside the mute button,
		// rather than the button itself.
		options.Set("m_Music_Slider", Slide("MusicSlider", t, options, "MusicVolume", 300)).Set("m_SFX_Slider", Slide("SFXSlider", t, options, "SFXVolume", 200))
			.Set("m_MuteButton", Parts.Picture("MuteKnob", mute.transform, null, 65).gameObject).Set("m_CreditsScreen", credits)
			.Set("m_ShareButton", Tap("ShareButton", t, options, "ShareButton", null, 0, -100).gameObject)
			.Set("m_ShareMessage", "George is climbing the jungle. Come and climb with him!").Set("m_ShareURL", "https://example.com/");

		// The report overlay holding the input field starts hidden. Both ReportBugButton and
		// CloseReport call ToggleReportArea.
		BugReporter reporter = Ui<BugReporter>("BugReporter", t, 0, -200);
		Tap("ReportBugButton", reporter.transform, reporter, "ToggleReportArea");
		GameObject report = Panel("BugReportOverlay", reporter.transform, false);
		Parts.Label("BugReportTitle", report.transform, "Tell us what went wrong");
		reporter.Set("m_BugReportOverlay", report).Set("m_Input", Ui<InputField>("BugReportInput", report.transform));
		Parts.MailServer(reporter);
		Tap("SendReport", report.transform, reporter, "SendReport");
		Tap("CloseReport", report.transform, reporter, "ToggleReportArea");
		// The GiveBugs button calls GiveBugs on a GiveMoolah component that sits on its own
		// BugGiver object.
		Tap("GiveBugs", t, Ui<GiveMoolah>("BugGiver", t), "GiveBugs", null, 0, -300);
		return screen;
	}

	static Slider Slide(string name, Transform parent, Object target, string method, float y)
	{
		Slider slider = Ui<Slider>(name, parent, 0, y);
		// A persistent listener makes each change of the slider's value call the named method on
		// the target.
		slider.onValueChanged.AddPersistentListener(target, method);
		return slider;
	}

	// The toasts and the modal overlays, drawn over every screen, and the loading text of the lists.
	public static void Notifications(Transform canvas)
	{
		GameObject root = Parts.Ui("Notifications", canvas);
		NotificationManager manager = root.AddComponent<NotificationManager>();
		// The lists' loading text starts hidden under the notifications root.
		GameObject loading = Parts.Label("LoadingText", root.transform, "Loading...").gameObject;
		loading.SetActive(false);
		manager.Set("m_NoticicationPrefab", Notice()).Set("m_OverlayPrefab", Overlay()).Set("m_LoadingText", loading);
		manager.DefaultImage = Placeholder.Sprite("DefaultImage");
	}

	// A toast: title, message, glyph or sprite, reward and a button (the "Shop!" push); saved inactive, the queue shows it.
	static GameObject Notice()
	{
		// A toast is 600 by 150, and its art area holds both a glyph label and a sprite picture.
		GameObject notice = Prefab("Notification", 600, 150);
		Transform t = notice.transform;
		NotificationObject n = notice.AddComponent<NotificationObject>();
		n.Title = Parts.Label("NoticeTitle", t);
		n.Message = Parts.Label("NoticeMessage", t);
		GameObject art = Panel("ArtArea", t);
		n.Art = Ui<TextUnicode>("NoticeArt", art.transform);
		n.ArtSprite = Parts.Picture("NoticeImage", art.transform);
		n.RewardArea = Panel("RewardArea", t);
		n.Reward = Parts.Label("NoticeReward", n.RewardArea.transform);
		Button confirm = Tap("NoticeButton", t, n, "ConfirmButton");
		n.Button = confirm.gameObject;
		// The toast button's label defaults to "OK", and the button calls ConfirmButton on the
		// toast.
		n.ButtonText = Parts.Label("NoticeButtonText", confirm.transform, "OK");
		notice.SetActive(false);
		return notice;
	}

	// The overlay card: the normal layout (item, level, achievement, general) and the friend-pack layout, whose mask
	// covers the free-use button while the freebie waits. Its backing takes the taps meant for the screen under it.
	static GameObject Overlay()
	{
		// The overlay root spans the full 720 by 1280, and its Image backing covers the screen
		// beneath.
		GameObject overlay = Prefab("Overlay", 720, 1280);
		overlay.AddComponent<Image>().sprite = Placeholder.Sprite("OverlayBacking");
		Transform t = overlay.transform;
		OverlayObject o = overlay.AddComponent<OverlayObject>();
		// The normal layout starts shown and the friend-pack layout hidden.
		GameObject normal = Panel("NormalOverlay", t), friend = Panel("FriendOverlay", t, false);
		Transform n = normal.transform, f = friend.transform;
		o.Title = Parts.Label("OverlayTitle", n);
		o.Message = Parts.Label("OverlayMessage", n);
		o.RewardArea = Panel("RewardArea", n);
		o.RewardCost = Parts.Label("OverlayCost", o.RewardArea.transform);
		GameObject shopInfo = Panel("ShopInfo", n, false), miniArt = Panel("MiniArtArea", n), promo = Panel("PromoLogos", n, false);
		o.UpperDesriptionArea = Parts.Label("OverlayDescription", shopInfo.transform);
		o.ItemIcon = Parts.Picture("ItemIcon", shopInfo.transform);
		o.MiniArt = Parts.Picture("MiniArt", miniArt.transform);
		Parts.Picture("StoreLogos", promo.transform);
		o.ProgressMeter = Panel("ProgressMeter", n, false);
		o.CompletionImage = Parts.Picture("CompletionImage", o.ProgressMeter.transform);
		o.CompletionPercent = Parts.Label("CompletionPercent", o.ProgressMeter.transform);
		// The normal layout's buy button passes 1 to BuyButton and sits at y -400.
		o.Button = Tap("BuyButton", n, o, "BuyButton", 1, 0, -400).gameObject;

		// Each tuple holds the object name, the field prefix, the quantity and the row's y. For
		// example, ("Pack15", "Buy3", 15, -50) makes a button at y -50 that calls BuyButton(15).
		foreach ((string name, string field, int quantity, float y) in new[] { ("Free", "Free", 1, 200f), ("Pack5", "Buy1", 5, 50f), ("Pack15", "Buy3", 15, -50f), ("Pack30", "Buy9", 30, -150f) })
		{
			// A quantity of 1 names the button "BuyFree"; the others become "Buy5", "Buy15" and
			// "Buy30".
			Tap("Buy" + (quantity == 1 ? "Free" : quantity.ToString()), f, o, "BuyButton", quantity, 0, y);
			foreach (string part in new[] { "Title", "Message", "Cost" })
				o.Set(field + part, Parts.Label(name + part, f, "", 0, y));
		}
		// The mask starts hidden at y 200, the same height as the Free row, and is sized 400 by
		// 100.
		GameObject mask = Panel("Mask", f, false, 0, 200);
		Size(mask, 400, 100).gameObject.AddComponent<Image>().sprite = Placeholder.Sprite("Mask");
		// The resume area starts hidden at y -400, level with the normal layout's buy button, and
		// its button calls ExitmButton.
		GameObject resume = Panel("ResumeArea", f, false, 0, -400);
		Tap("ResumeButton", resume.transform, o, "ExitmButton");
		// The close button sits on the overlay root, so it shows in both layouts at (300, 550).
		// Being made with Parts.Press, it gets UndoButtonSound instead of ButtonSound.
		Parts.Press("CloseButton", t, o, "ExitmButton", null, 300, 550).gameObject.AddComponent<UndoButtonSound>();
		o.Set("m_PromoLogos", promo).Set("m_ShopInfo", shopInfo).Set("m_MiniArtArea", miniArt).Set("m_NormalOverlay", normal).Set("m_FriendOverlay", friend)
			.Set("m_Mask", mask).Set("m_MaskText", Parts.Label("MaskText", mask.transform)).Set("m_ResumeArea", resume);
		return overlay;
	}
}
