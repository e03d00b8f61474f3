// Stands in for the Menu scene (build index 0): the managers kept across scenes (GameManager first), then one
// canvas holding, in drawing order, the backdrop, splash, loading, main menu, shop, trophies, bug shop, replays,
// status bar, options and the notifications on top. Only the splash is on at the start; MenuManager does the rest.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class MenuScene
{
	public static void Build()
	{
		GameObject managers = Parts.Node("GameManager");
		managers.AddComponent<GameManager>();
		managers.AddComponent<GameSaveSystem>();
		FillArt(Parts.Node("PowerUpManager").AddComponent<PowerUpManager>().ShopListings);
		LevelManager levels = Parts.Node("LevelManager").AddComponent<LevelManager>();
		foreach (SpriteContainer art in levels.sprites)   // the tower's walls and backgrounds are a screen tall
		{
			art.wall = Placeholder.Sprite(art.name + " wall", 1.5f, 16.6f);
			art.backgroundBottom = art.backgroundTop = Placeholder.Sprite(art.name + " background", 11f, 16.6f);
		}
		FillArt(levels.sprites);
		Sounds(Parts.Node("SoundManager").AddComponent<SoundManager>());
		FillArt(Parts.Node("AchievementMonitor").AddComponent<AchievementMonitor>().Achievements);
		Parts.Node("ReplayManager").AddComponent<ReplayManager>();

		Transform canvas = Parts.Ui("MenuCanvas").transform;
		MenuManager menu = canvas.gameObject.AddComponent<MenuManager>();
		Image backDrop = Parts.Picture("BackDrop", canvas, Placeholder.Sprite("DayBackDrop"));
		Sprite day = backDrop.sprite, night = Placeholder.Sprite("NightBackDrop");
		backDrop.gameObject.AddComponent<BackDropSwap>().Set("m_BackDrop", backDrop).Set("m_DayBack", day).Set("m_NightBack", night);
		GameObject splash = Panel("SplashCanvas", canvas);
		Parts.Label("Splash", splash.transform, "George climbs the jungle");
		GameObject loading = Panel("LoadingCanvas", canvas, false);
		Parts.Label("LoadingScreen", loading.transform, "Loading...");

		menu.Set("m_SplashCanvas", splash).Set("m_LoadingCanvas", loading).Set("m_MainCanvas", MainScreen(canvas))
			.Set("m_ShopCanvas", ShopScreen(canvas, out GameObject shopToggles)).Set("m_ShopTogglesArea", shopToggles)
			.Set("m_AchievementCanvas", AchievementScreen(canvas)).Set("m_BugShopCanvas", BugShopScreen(canvas))
			.Set("m_OwieCanvas", OwieScreen(canvas, out GameObject owieToggles)).Set("m_OwieToggleArea", owieToggles)
			.Set("m_StatusCanvas", StatusBar(canvas, out Text bugCount)).Set("m_PointsCounter", bugCount)
			.Set("m_OptionsCanvas", OptionsScreen(canvas))
			.Set("m_BackDrop", backDrop).Set("m_DayBackDrop", day).Set("m_NightBackDrop", night);
		Notifications(canvas);
	}

	// The level cards: one LevelSelector prefab instance per level, laid out by MainMenuHandler.
	static GameObject MainScreen(Transform canvas)
	{
		GameObject main = Panel("MainCanvas", canvas, false);
		Size(main, 720, 1280);
		RectTransform cards = Scroll("LevelScroll", main.transform, 720, 900);
		string[] levels = System.Enum.GetNames(typeof(LevelManager.LevelArt));
		main.AddComponent<MainMenuHandler>().Set("m_LevelScrollObject", cards).Set("m_LevelChoicePrefab", LevelCard())
			.Set("m_DLevelImages", levels.Select(l => Placeholder.Sprite(l + "Day"))).Set("m_NLevelImages", levels.Select(l => Placeholder.Sprite(l + "Night")));
		return main;
	}

	static GameObject LevelCard()
	{
		GameObject card = Prefab("LevelSelector", 600, 900);
		Transform t = card.transform;
		LevelSelectorObject selector = card.AddComponent<LevelSelectorObject>();
		Image art = Parts.Picture("LevelArt", t);
		Tap("PlayButton", t, selector, "PlayButton");
		GameObject regTop = Panel("RegTop", t), regCenter = Panel("RegCenter", t), regBottom = Panel("RegBottom", t);
		GameObject promoTop = Panel("PromoTop", t, false), promoBottom = Panel("PromoBottom", t, false);
		Parts.Label("Locked", promoTop.transform, "Locked");
		Tap("CostumeButton", regCenter.transform, selector, "CostumeShopButton");
		Tap("OwieButton", regBottom.transform, selector, "OwieButton");
		Tap("IOSButton", promoBottom.transform, selector, "IOSPromoButton");
		Tap("AndroidButton", promoBottom.transform, selector, "AndroidPromoButton");
		selector.Set("m_The", Parts.Label("The", t)).Set("m_Title", Parts.Label("Title", t)).Set("m_LevelArt", art)
			.Set("m_BestHeight", Parts.Label("BestHeight", regTop.transform)).Set("m_Completion", Parts.Label("Completion", regTop.transform))
			.Set("m_OwieButtonText", Parts.Label("OwieButtonText", regBottom.transform)).Set("m_TargetHeight", 1000)
			.Set("m_PlayIcon", Parts.Picture("PlayIcon", t).gameObject).Set("m_LockIcon", Parts.Picture("LockIcon", t).gameObject)
			.Set("m_RegTop", regTop).Set("m_RegCenter", regCenter).Set("m_RegBottom", regBottom)
			.Set("m_PromoTop", promoTop).Set("m_PromoCenter", Parts.Picture("PromoCenter", promoTop.transform)).Set("m_PromoBottom", promoBottom);
		return card;
	}

	// The status bar: the tabs, the day/night toggle and the badges (trophies, affordable items, bugs).
	static GameObject StatusBar(Transform canvas, out Text bugCount)
	{
		GameObject status = Panel("StatusCanvas", canvas, false);
		Transform t = status.transform;
		StatusBarHandler bar = status.AddComponent<StatusBarHandler>();
		GameObject top = Panel("TopOverhang", t, true, 0, 500), bottom = Panel("BotOverhang", t, true, 0, -600);
		bottom.AddComponent<CanvasGroup>();
		Parts.Picture("Leaves", bottom.transform);
		GameObject shopBadge = Panel("ShopBadge", top.transform);
		bugCount = Parts.Label("BugCount", top.transform);
		string[] tabs = { "HomeButton", "ShopButton", "AchievementButton", "BugsButton", "OptionsButton" };
		Button[] buttons = tabs.Select((name, i) => Tap(name, t, bar, name, null, -300 + 120 * i, 600)).ToArray();
		Button time = Tap("TimeToggle", t, bar, "ToggleTimeMode", null, 300, 600);
		bar.Set("m_HomeButton", buttons[0]).Set("m_ShopButton", buttons[1]).Set("m_TrophyButton", buttons[2])
			.Set("m_BugShopButton", buttons[3]).Set("m_OptionsButton", buttons[4])
			.Set("m_TrophyIndicator", Parts.Label("TrophyCount", top.transform)).Set("m_ShopIndicator", Parts.Label("ShopCount", shopBadge.transform))
			.Set("m_TotalBugCount", bugCount).Set("m_TimeToggleIcon", Ui<TextUnicode>("TimeIcon", time.transform))
			.Set("m_TopOverhang", top).Set("m_BotOverhang", bottom);
		bar.DayIcon = "Sun";
		bar.NightIcon = "Moon";
		bar.ScrollIndicator = Parts.Picture("ScrollIndicator", t, null, 0, -560).gameObject;
		return status;
	}

	// ---- helpers ----

	static GameObject Panel(string name, Transform parent, bool active = true, float x = 0f, float y = 0f)
	{
		GameObject go = Parts.Ui(name, parent, x, y);
		go.SetActive(active);
		return go;
	}

	// A button wired as in the inspector, with the click sound the menu's buttons carry.
	static Button Tap(string name, Transform parent, Object target, string method, object argument = null, float x = 0f, float y = 0f)
	{
		Button button = Parts.Press(name, parent, target, method, argument, x, y);
		button.gameObject.AddComponent<ButtonSound>();
		return button;
	}

	static T Ui<T>(string name, Transform parent, float x = 0f, float y = 0f) where T : Component
	{
		return Parts.Ui(name, parent, x, y).AddComponent<T>();
	}

	static RectTransform Size(GameObject go, float width, float height)
	{
		RectTransform rect = go.GetComponent<RectTransform>();
		if (rect == null)
			rect = go.AddComponent<RectTransform>();
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}

	// A prefab asset root of the given size, as the handlers lay their rows out by it.
	static GameObject Prefab(string name, float width, float height)
	{
		GameObject root = Engine.Prefab(name);
		Size(root, width, height);
		return root;
	}

	// A scroll view and its content (the object the handlers fill); returns the content.
	static RectTransform Scroll(string name, Transform parent, float width, float height)
	{
		GameObject view = Parts.Ui(name + "View", parent);
		Size(view, width, height);
		RectTransform content = Size(Parts.Ui(name, view.transform), width, height);
		view.AddComponent<ScrollRect>().content = content;
		return content;
	}

	// Blank art for every empty Sprite, Material and sprite-list field of each catalogue entry, named after the
	// entry's first text and the field.
	static void FillArt(IEnumerable entries)
	{
		foreach (object entry in entries)
		{
			FieldInfo[] fields = entry.GetType().GetFields();
			string name = fields.Select(f => f.GetValue(entry)).OfType<string>().FirstOrDefault();
			foreach (FieldInfo f in fields.Where(f => f.GetValue(entry) == null))
			{
				string art = name + " " + f.Name;
				if (f.FieldType == typeof(Sprite))
					f.SetValue(entry, Placeholder.Sprite(art));
				else if (f.FieldType == typeof(Material))
					f.SetValue(entry, Placeholder.Material(art));
				else if (f.FieldType == typeof(List<Sprite>))
					f.SetValue(entry, new List<Sprite> { Placeholder.Sprite(art) });
			}
		}
	}

	// One clip per sound name, the menu and shop music, and each level theme's music and ambience.
	static void Sounds(SoundManager sound)
	{
		sound.Set("m_Sounds", Field<List<string>>(sound, "m_SoundNames").Select(n => Placeholder.Clip(n)))
			.Set("m_MenuMusic", Placeholder.Clip("menu_music")).Set("m_ShopMusic", Placeholder.Clip("shop_music"));
		foreach (Theme theme in Field<List<Theme>>(sound, "m_Themes"))
		{
			theme.MusicDay = Placeholder.Clip(theme.Level + "_music_day");
			theme.MusicNight = Placeholder.Clip(theme.Level + "_music_night");
			theme.AmbientDay = Placeholder.Clip(theme.Level + "_ambient_day");
			theme.AmbientNight = Placeholder.Clip(theme.Level + "_ambient_night");
		}
	}

	static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}
}
