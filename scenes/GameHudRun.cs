// The Game and ReplayGame scenes' run screens: the in-run HUD and its power timers, the falling, pause and replay
// screens and the status bar; and the small builders the screens share.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class GameHud
{
	/// <summary>
	/// Root transform for every canvas, assigned at the start of GameHud.Build.
	/// </summary>
	static Transform s_Screen;
	/// <summary>
	/// Set by Playing and read by StatusBar for the pause and tutorial buttons.
	/// </summary>
	static HUDHandler s_Handler;
	/// <summary>
	/// Set by Falling and read by StatusBar for the share button.
	/// </summary>
	static FallingScreenHandler s_Falling;

	// The in-run HUD: swarm countdown, tutorial pages, "Save X!" hint, friend buttons and pop-ups, power timers.
	static GameObject Playing()
	{
		GameObject canvas = Canvas("PlayingCanvas");
		Transform c = canvas.transform;
		HUDHandler hud = s_Handler = canvas.AddComponent<HUDHandler>();
		// The swarm countdown panel starts hidden; its label becomes m_SwarmDeathtimer.
		GameObject deathTimer = Panel("SwarmDeathTimer", c, false);

		GameObject tutorial = Panel("TutorialOverlay", c, false);
		// The jump page is active inside the hidden tutorial, so opening the tutorial shows it
		// first. The obstacle page stays hidden until ObstaclePanel is called.
		GameObject jumpPage = Parts.Ui("JumpPage", tutorial.transform);
		Parts.Label("JumpPageText", jumpPage.transform, "Pull and release to jump.");
		Press("ObstaclesButton", jumpPage.transform, hud, "ObstaclePanel");
		GameObject obstaclePage = Panel("ObstaclePage", tutorial.transform, false);
		Press("TutorialBack", obstaclePage.transform, hud, "Back");
		GameObject[] panels = new GameObject[3];
		// Three obstacle panels named after the first three LevelArt values, for example a value's
		// name followed by "Obstacles", each hidden.
		for (int i = 0; i < 3; i++)
		{
			panels[i] = Panel((LevelManager.LevelArt)i + "Obstacles", obstaclePage.transform, false);
			Parts.Label((LevelManager.LevelArt)i + "ObstaclesText", panels[i].transform, "Watch out for the " + (LevelManager.LevelArt)i + " obstacles.");
		}
		// Calls ToggleTut, the same handler method the status bar's TutorialButton uses.
		Press("TutorialClose", tutorial.transform, hud, "ToggleTut");

		GameObject instruction = Panel("Instruction", c, false);
		GameObject shepTookie = Panel("ShepTookieButtons", c, false);
		GameObject shepArea = Parts.Ui("ShepArea", shepTookie.transform), tookieArea = Parts.Ui("TookieArea", shepTookie.transform);
		// The popup starts at y = -800, matching m_PopupOffY; 0 and -150 are the on positions set
		// below.
		GameObject popup = Panel("FriendPopup", c, false, 0f, -800f);
		GameObject apePopup = Panel("ApePopup", popup.transform, false), magPopup = Panel("MagnoliaPopup", popup.transform, false);
		hud.Set("m_SwarmDeathtimer", Parts.Label("SwarmTimer", deathTimer.transform)).Set("m_Deathtimer", deathTimer)
			.Set("m_TutOverlay", tutorial).Set("m_JumpPage", jumpPage).Set("m_ObstaclePage", obstaclePage).Set("m_ObstaclePanels", panels)
			.Set("m_InstructionArea", instruction).Set("m_InstructionText", Parts.Label("InstructionText", instruction.transform)).Set("m_FriendImage", Parts.Picture("FriendImage", instruction.transform))
			.Set("m_FriendImages", System.Array.ConvertAll(Friends, f => Placeholder.Sprite(f + "Face")))
			.Set("m_ShepTookieButs", shepTookie).Set("m_ShepArea", shepArea).Set("m_ShepButton", Friend("ShepQuickButton", shepArea.transform, 1))
			.Set("m_TookieArea", tookieArea).Set("m_TookieButton", Friend("TookieQuickButton", tookieArea.transform, 2))
			.Set("m_ApeButton", Friend("ApePopupButton", apePopup.transform, 0)).Set("m_MagButton", Friend("MagnoliaPopupButton", magPopup.transform, 3))
			.Set("m_FriendPopupArea", popup).Set("m_ApePopupArea", apePopup).Set("m_MagPopupArea", magPopup)
			.Set("m_PopupOnY", 0f).Set("m_PopupOnPopupY", -150f).Set("m_PopupOffY", -800f)
			.Set("m_TimerText", Parts.Label("PopupTimer", popup.transform)).Set("m_FillArea", Parts.Picture("PopupFill", popup.transform));
		PowerTimers(c);
		return canvas;
	}

	// The power timers slide in from the left (the swarm's from the right) along the spawn line.
	static void PowerTimers(Transform parent)
	{
		// A single PowerTimer prefab is built here and handed to the manager as m_Prefab; its
		// multiplier and shield areas are children of it.
		GameObject prefab = Engine.Prefab("PowerTimer");
		prefab.AddComponent<RectTransform>();
		Transform p = prefab.transform;
		GameObject multiplier = Parts.Ui("Multiplier", p), shield = Parts.Ui("Shield", p);
		prefab.AddComponent<PowerTimer>().Set("m_Backing", Glyph("TimerBacking", p, "")).Set("m_FillImage", Parts.Picture("TimerFill", p)).Set("m_Art", Parts.Picture("TimerArt", p))
			.Set("m_CounterText", Parts.Label("TimerCount", p)).Set("m_FillArea", Parts.Picture("TimerFillArea", p))
			.Set("m_MultiplierArea", multiplier).Set("m_MultiplierCounter", Parts.Label("TimerMultiplier", multiplier.transform))
			.Set("m_ShieldComponent", shield).Set("m_ShieldCounter", Parts.Label("ShieldCount", shield.transform)).Set("m_ShieldFillArea", Parts.Picture("ShieldFill", shield.transform));

		PowerTimerManager timers = Parts.Ui("PowerTimers", parent).AddComponent<PowerTimerManager>();
		timers.Set("m_Prefab", prefab);
		timers.NormMat = Placeholder.Material("TimerNorm");
		timers.FillMat = Placeholder.Material("TimerFill");
		timers.RedMat = Placeholder.Material("TimerRed");
		timers.RedFillMat = Placeholder.Material("TimerRedFill");
		// One sprite per PowerUps value below COUNT, in enum order, named by the value plus
		// "Timer".
		for (int i = 0; i < (int)PowerTimerManager.PowerUps.COUNT; i++)
			timers.PowerupTimerSprites.Add(Placeholder.Sprite((PowerTimerManager.PowerUps)i + "Timer"));
		// Ten slot positions; the first four step by 120 from -365 to -5.
		timers.TimerSlots.AddRange(new[] { -365f, -245f, -125f, -5f, 365f, 115f, 235f, 355f, 475f, 595f });
	}

	// After a fall: height, bugs, powers and time of the run, slow motion, restart and menu.
	static GameObject Falling()
	{
		GameObject canvas = Canvas("FallingCanvas");
		Transform c = canvas.transform;
		FallingScreenHandler falling = s_Falling = canvas.AddComponent<FallingScreenHandler>();
		// SlowButton is a plain field, set before the Set chain.
		falling.SlowButton = SloMo("SloMoButton", c);
		falling.Set("m_Height", Parts.Label("FallHeight", c)).Set("m_Bugs", Parts.Label("FallBugs", c)).Set("m_Powers", Parts.Label("FallPowers", c)).Set("m_Time", Parts.Label("FallTime", c))
			.Set("m_SlowDarkener", Darkener("SlowDarkener", c));
		// Restart passes "Restart" to the HUD's ReplayButton, while the replay canvas passes
		// "Replay". Both menu buttons pass null to ToMenuButton.
		Press("RestartButton", c, s_Hud, "ReplayButton", "Restart", 0f, -400f);
		Press("MenuButton", c, s_Hud, "ToMenuButton", null, 0f, -500f);
		return canvas;
	}

	// The slow-motion button, dimmed by a darkener drawn over it once the body lies still.
	static GameObject SloMo(string name, Transform parent)
	{
		// Press gets no target here; the click goes to Slo_Mo_Button.SloMo, added to the button's
		// own object.
		Button button = Press(name, parent, null, null, null, 0f, -250f);
		button.onClick.AddPersistentListener(button.gameObject.AddComponent<Slo_Mo_Button>(), "SloMo");
		return button.gameObject;
	}

	static GameObject Darkener(string name, Transform parent)
	{
		// Placed at the slow-motion button's position (0, -250) and sized 200 by 200, so it covers
		// that button once shown; it starts hidden.
		Image darkener = Parts.Picture(name, parent, null, 0f, -250f);
		((RectTransform)darkener.transform).sizeDelta = new Vector2(200f, 200f);
		darkener.gameObject.SetActive(false);
		return darkener.gameObject;
	}

	static GameObject Paused(bool replay)
	{
		GameObject canvas = Canvas("PausedCanvas");
		PauseScreenHandler pause = canvas.AddComponent<PauseScreenHandler>();
		Parts.Label("PausedTitle", canvas.transform, "Paused");
		// The replay flag picks which resume method the pause handler gets.
		Press("ResumeButton", canvas.transform, pause, replay ? "ReplayResumeButton" : "ResumeButton");
		// Restart from pause passes "Restart" to the HUD even in the ReplayGame scene.
		Press("RestartButton", canvas.transform, s_Hud, "ReplayButton", "Restart");
		return canvas;
	}

	static GameObject Replay()
	{
		GameObject canvas = Canvas("ReplayCanvas");
		Transform c = canvas.transform;
		ReplayScreenHandler replay = canvas.AddComponent<ReplayScreenHandler>();
		replay.SlowButton = SloMo("SloMoButton", c);
		replay.Set("m_SlowDarkener", Darkener("ReplayDarkener", c));
		// In a replay, pausing goes to the HUD's PauseButton, while the status bar's pause button
		// goes to the run HUD handler.
		Press("ReplayPauseButton", c, s_Hud, "PauseButton");
		Press("RestartButton", c, s_Hud, "ReplayButton", "Replay", 0f, -400f);
		Press("MenuButton", c, s_Hud, "ToMenuButton", null, 0f, -500f);
		return canvas;
	}

	// The bars along the top: in-run counters, the navigation bar (pre-game and pause) and the falling bar.
	static GameObject StatusBar()
	{
		GameObject canvas = Canvas("StatusBarCanvas");
		Transform c = canvas.transform;
		StatusBarManager bar = canvas.AddComponent<StatusBarManager>();
		// Three bars share the canvas: in-run counters, navigation (menu, shop, trophies, bugs,
		// options) and the pause bar.
		GameObject status = Parts.Ui("StatusBar", c), nav = Parts.Ui("NavBar", c), pauseBar = Parts.Ui("PauseBar", c);
		GameObject shopBadge = Parts.Ui("ShopBadge", nav.transform);
		Press("MenuButton", nav.transform, s_Hud, "ToMenuButton");
		Press("ShopButton", nav.transform, s_Hud, "NavShopButton");
		Press("TrophyButton", nav.transform, s_Hud, "NavAchievementButton");
		Press("BugShopButton", nav.transform, s_Hud, "NavBugShopButton");
		Press("OptionsButton", nav.transform, bar, "OptionsButton");
		GameObject options = Panel("OptionsOverlay", c, false);
		Press("OptionsClose", options.transform, bar, "OptionsButton");
		// The tutorial button sits on the canvas itself at y = -700, which matches
		// m_TutorialOffPos and the starting m_TutDestinationPos, so it begins in its off position;
		// -550 is on.
		GameObject tutorial = Press("TutorialButton", c, s_Handler, "ToggleTut", null, 300f, -700f).gameObject;
		bar.Set("m_HeightCounter", Parts.Label("Height", status.transform)).Set("m_PauseHeightCounter", Parts.Label("PauseHeight", pauseBar.transform))
			.Set("m_LightBugCounter", Parts.Label("RunBugs", status.transform)).Set("m_TotalBugCounter", Parts.Label("TotalBugs", status.transform))
			.Set("m_ShareButton", Press("ShareButton", pauseBar.transform, s_Falling, "ShareButton").gameObject)
			.Set("m_PauseButton", Press("PauseButton", status.transform, s_Handler, "PauseButton").gameObject).Set("m_HomeButton", Press("HomeButton", status.transform, s_Hud, "ToMenuButton").gameObject)
			.Set("m_TopOverhang", Parts.Picture("TopLeaves", c).gameObject).Set("m_BotOverhang", Parts.Picture("BottomLeaves", c).gameObject)
			.Set("m_StatusBar", status).Set("m_NavBar", nav).Set("m_PauseBar", pauseBar).Set("m_NavBugCounter", Parts.Label("NavBugs", nav.transform))
			.Set("m_OptionsOverlay", options).Set("m_TrophyCount", Parts.Label("TrophyCount", nav.transform)).Set("m_ShopCount", Parts.Label("ShopCount", shopBadge.transform))
			.Set("m_OrigOutlineColor", Color.white).Set("m_FlashOutLineColor", Glow).Set("m_BugIndicatorOutline", Glyph("BugOutline", status.transform, ""))
			.Set("m_TutorialButton", tutorial).Set("m_TutorialOnPos", -550f).Set("m_TutorialOffPos", -700f).Set("m_TutDestinationPos", -700f).Set("m_TutButMoveSpeed", 5f);
		return canvas;
	}

	// ---- small builders ----

	// The canvases share one root, so those made later (the notifications last) are drawn over the others.
	static GameObject Canvas(string name)
	{
		// Each canvas is a child of s_Screen, so it needs Build to have set s_Screen first.
		return Parts.Ui(name, s_Screen);
	}

	static GameObject Panel(string name, Transform parent, bool active, float x = 0f, float y = 0f)
	{
		GameObject panel = Parts.Ui(name, parent, x, y);
		// The active flag decides whether the panel starts shown; most callers pass false.
		panel.SetActive(active);
		return panel;
	}

	// A button wired as in the inspector, with its click sound.
	static Button Press(string name, Transform parent, Object target = null, string method = null, object argument = null, float x = 0f, float y = 0f)
	{
		Button button = Parts.Press(name, parent, target, method, argument, x, y);
		// Every button made through here gets ButtonSound; friend buttons skip it because they use
		// Parts.Press directly.
		button.gameObject.AddComponent<ButtonSound>();
		return button;
	}

	static TextUnicode Glyph(string name, Transform parent, string glyph)
	{
		TextUnicode text = Parts.Ui(name, parent).AddComponent<TextUnicode>();
		// The glyph is stored as given; most callers pass "" and only the time toggle passes "M".
		text.text = glyph;
		return text;
	}

	static Image Hidden(Image image)
	{
		// Returns the same image, so it can wrap an argument inline in a Set chain.
		image.gameObject.SetActive(false);
		return image;
	}
}
