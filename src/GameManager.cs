/*
 * Runs the flow of the game as a state machine and is kept across scene loads. SetState runs the
 * old state's exit, stores the new state and runs its entry: Menu loads the Menu scene, PreGame
 * loads the Game scene (inside it, it only starts a fresh run), Playing is only recorded and Replay
 * loads the ReplayGame scene. Awake loads the save into the static saveData and the bug balance
 * from it; EarnBugs and SpendBugs change the balance and its saved copy. Every frame it works out
 * George's height in feet. It also restarts a run (ResetGame), places George for a replay, swaps
 * the views on a day/night change, copies the saved shop state into the shop and records friends
 * saved. The scene objects that register themselves here (George, the ground latch, the bug line)
 * do so in their Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		Menu,				// The Menu scene is up
		PreGame,			// Game scene, before Start is pressed
		Playing,			// Game scene, a run is on
		Replay				// ReplayGame scene
	}

	public enum TimeMode
	{
		Day,
		Night
	}

	// The save, loaded in Awake and written by GameSaveSystem.SaveGame
	public static UserData saveData;

	// The current state
	private GameState m_CurState = GameState.Menu;

	// Set by the scene objects in their Awake
	public PlayerStateData _playerState;
	public Transform bugLineIndicator;
	public Landable_Trigger groundTrigger;
	public Platform ground;
	public Transform groundLatch;

	public GoogleAnalyticsV4 googleAnalytics;

	// Spendable bugs (saved as saveData.Currency) and the bugs of this run
	public float TotalBugs;
	public float bugsCollected;

	// Current height and best height of this run, in feet
	public float heightAttained;
	public float BestHieghtAttained;
	// Feet = world y * heightPerWorldUnit / 30
	public float heightPerWorldUnit = 10;

	public TimeMode timeMode;
	// Time scale kept while paused
	public float TimeScale = 1;
	// Must be a HUDManager.HUDState name
	public string HudstateToBe = "PreGame";
	// The menu screen MenuManager opens when the Menu scene loads
	public MenuManager.MenuState _MenuStateFallBack;
	// False after a restart, so the intro takes its short way
	public bool StartAnimPlay = true;
	// True once George stands ready on the ground
	public bool replayCoroutineDone = true;

	// Build flags; a replay is a web (sham) replay in the web build
	public bool WebVersion;
	public bool ReplayTest;
	public bool ShamReplay;

	// Colours of the level texts by day and by night
	[SerializeField]
	private Color m_DayColor = Color.black;
	[SerializeField]
	private Color m_NightColor = Color.white;

	//this is the singleton
	private static GameManager instance = null;
	public static GameManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake ()
	{
		// A later copy destroys its GameObject and stops, leaving the first manager in place.
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		saveData = GameSaveSystem.LoadGame();
		TotalBugs = saveData.Currency;
		ShamReplay = WebVersion;

		if(googleAnalytics == null)
		{
			googleAnalytics = gameObject.AddComponent<GoogleAnalyticsV4>();
		}
	}

	void Update ()
	{
		HandleState();
	}

	// Handle the behaviour of the state
	private void HandleState()
	{
		// George's height in feet, wherever he is in the scene
		if(_playerState != null)
		{
			heightAttained = _playerState.transform.position.y * heightPerWorldUnit / 30f;
		}
	}

	// When we enter a new state
	private void OnStateEnter()
	{
		switch(m_CurState)
		{
		case GameState.Menu:
			NormalTime();
			Application.LoadLevel("Menu");
			break;

		case GameState.PreGame:
			bugsCollected = 0;
			BestHieghtAttained = 0;

			// From the menu (or a replay) the Game scene is loaded with George ready on the ground
			if(Application.loadedLevelName != "Game")
			{
				NormalTime();
				StartAnimPlay = true;
				replayCoroutineDone = true;
				Application.LoadLevel("Game");
			}
			break;

		case GameState.Playing:
			break;

		case GameState.Replay:
			bugsCollected = 0;
			BestHieghtAttained = 0;
			NormalTime();
			Application.LoadLevel("ReplayGame");
			break;
		}
	}

	// When we exit a state
	private void OnStateExit()
	{
		switch(m_CurState)
		{
		case GameState.Menu:
			// Leaving the menu for one of the games turns its screens off
			if(MenuManager.Instance != null)
			{
				MenuManager.Instance.LeavingMenu();
			}
			break;

		case GameState.Replay:
			// Bugs caught in a replay are not kept
			TotalBugs = saveData.Currency;
			break;
		}
	}

	#region Main Functions
	public void SetState(GameState newState)
	{
		OnStateExit();
		m_CurState = newState;
		OnStateEnter();
	}

	public GameState GetState()
	{
		return m_CurState;
	}

	public bool isReplay()
	{
		return m_CurState == GameState.Replay;
	}
	#endregion

	public void EarnBugs(int amount)
	{
		TotalBugs += amount;
		saveData.Currency = TotalBugs;
	}

	public void SpendBugs(int amount)
	{
		TotalBugs -= amount;
		saveData.Currency = TotalBugs;
	}

	public bool GetShouldPlayAds()
	{
		return saveData.ShowAds;
	}

	// Whether the game's server answers; showMessage tells the player when it does not
	public bool TestConnection(bool showMessage)
	{
		bool online = ReplayServer.Reachable();
		if(!online && showMessage)
		{
			NotificationManager.Instance.AddNotification(false, false, true, false, NotificationManager.Instance.LockedImage, false, "OOps!", "Offline!\nCheck your connection settings.", "0");
		}
		return online;
	}

	// Called right after timeMode changes: the menu refreshes its views, the game its backdrop and music
	public void TimeModeChange()
	{
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.OnTimeChange();
		}
		else
		{
			if(BackDropSwap.Instance != null)
			{
				BackDropSwap.Instance.Swap(timeMode);
			}
			SoundManager.Instance.ChangeTheme();
		}
	}

	public Color GetCurrentColor()
	{
		return timeMode == TimeMode.Day ? m_DayColor : m_NightColor;
	}

	// Restart from the pause, falling and RIP screens
	public void ResetGame()
	{
		NormalTime();

		// A replay starts again from its beginning
		if(m_CurState == GameState.Replay)
		{
			Application.LoadLevel("ReplayGame");
			return;
		}

		PreGameScreenHandler.Instance.SetLoading(true);
		SetState(GameState.PreGame);
		TerrainGeneration.Instance.Reset();
		HUDManager.Instance.SetState(HUDManager.HUDState.PreGame);

		// George goes back to the ground latch; the coroutine sets replayCoroutineDone when done
		replayCoroutineDone = false;
		_playerState.GetComponent<PlayerData>().ResetGeorge();
		StartAnimPlay = false;
	}

	// A full replay: George in the air where the replay starts, with its velocity and power-ups
	public void InitGeorgeReplay()
	{
		GeorgeReplayData replay = ReplayManager.Instance.CurrentReplay._georgeReplayData;
		PlayerData data = _playerState.GetComponent<PlayerData>();

		PlaceGeorge(new Vector2(replay.posx, replay.posy));
		// Entering the air hands George this force as his launch
		data.flickForce = new Vector2(replay.velx, replay.vely) * data.totalMass;
		data.animator.SetBool("jump", true);

		data.GetComponent<Ointment>().timer = replay.ointTimer;
		data.GetComponent<Ointment>().isExecuting = replay.ointBool;
		data.GetComponent<SteelBoots>().count = replay.steelCount;
		data.GetComponent<SteelBoots>().isExecuting = replay.steelBool;
		data.GetComponent<StickyBoots>().count = replay.stickyCount;
		data.GetComponent<StickyBoots>().isExecuting = replay.stickyBool;
		data.GetComponent<TreeHugger>().count = replay.treeCount;
		data.GetComponent<TreeHugger>().isExecuting = replay.treeBool;
		data.GetComponent<ThicketShield>().count = replay.thicketCount;
		data.GetComponent<ThicketShield>().isExecuting = replay.thicketBool;
		data.GetComponent<SuperBounce>().isExecuting = replay.isSuperBounce;
	}

	// A web replay only holds the death: George dead where he died; PlayerData adds the velocity
	public void InitWebGeorgeReplay()
	{
		PlaceGeorge(ReplayManager.Instance.WebReplay.Position);
		_playerState.GetComponent<PlayerData>().animator.SetBool("dead", true);
	}

	private void PlaceGeorge(Vector2 position)
	{
		Transform george = _playerState.transform;
		george.position = new Vector3(position.x, position.y, george.position.z);
	}

	// The saved owned/on state goes back into the shop listings and the loadouts follow it
	public void InitShopItems()
	{
		PowerUpManager powerUps = PowerUpManager.Instance;
		for(int i = 0; i < powerUps.ShopListings.Count && i < saveData.ItemsOwned.Length; i++)
		{
			ShopItem item = powerUps.ShopListings[i];
			item.Owned = saveData.ItemsOwned[i];
			item.On = saveData.ItemsOn[i];

			if(item.PowerUpType == ShopItem.PowerType.Perma)
			{
				if(item.On && !powerUps.PermPowerUps.Contains(item.Literal))
				{
					powerUps.AddPermPower(item.Literal);
				}
				else if(!item.On && powerUps.PermPowerUps.Contains(item.Literal))
				{
					powerUps.RemovePermaPower(item.Literal);
				}
			}
			else if(item.PowerUpType == ShopItem.PowerType.Vanity)
			{
				if(item.On)
				{
					powerUps.AddVanity(item.Literal);
				}
				else
				{
					powerUps.RemoveVanity(item.Literal);
				}
			}
		}
	}

	// A trapped friend reached: unlocked for good
	public void FriendSaved(Friend_Platform_Property.Buddy buddy)
	{
		saveData.FriendSaves[(int)buddy] = true;
		GameSaveSystem.Instance.SaveGame();
	}

	// Normal speed of time and sound (after slow motion or a pause)
	private void NormalTime()
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		if(SoundManager.Instance != null)
		{
			SoundManager.Instance.SlowMoOn(1f);
		}
	}
}
