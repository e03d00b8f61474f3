/*
 * Drives the menu as a state machine; each state shows its own canvases and sets the music,
 * status-bar leaves and analytics screen name. SetState always runs the old state's exit, stores
 * the new state and then runs its entry, so every change passes through both switches. Every
 * frame, Update runs the per-state behaviour: the splash counts down and then moves to Main, and
 * the shop, achievement, bug shop and replay screens refresh the points counter from TotalBugs. It
 * is a scene singleton. OnTimeChange swaps the backdrop and refreshes the affected views when the
 * day/night mode changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour 
{
	//State Of the Menu system
	public enum MenuState
	{
		Splash = 0,			// Splash Screen Non Interactible
		Main,				// Standard Main Menu Interactible
		Shop,				// Select the Game and Power ups
		Achievement,		// View Achievements
        BugShop,            // Buy Stuff with Bugs   
        Owie,               // Download and View Replays
	}

	// The current state
	private MenuState m_CurState;


	// GameObject canvases
	[SerializeField]
	private GameObject m_SplashCanvas;

    [SerializeField]
    private GameObject m_LoadingCanvas;

	[SerializeField]
	private GameObject m_MainCanvas;

	[SerializeField]
	private GameObject m_ShopCanvas;

	[SerializeField]
	private GameObject m_ShopTogglesArea;

	[SerializeField]
	private GameObject m_AchievementCanvas;

    [SerializeField]
    private GameObject m_BugShopCanvas;

    [SerializeField]
    private GameObject m_StatusCanvas;

    [SerializeField]
    private GameObject m_OptionsCanvas;

    [SerializeField]
    private GameObject m_OwieCanvas;

    [SerializeField]
    private GameObject m_OwieToggleArea;

    /// <summary>
    /// Shows the total bug count on the screens that refresh it in HandleState.
    /// </summary>
    [SerializeField]
    private Text m_PointsCounter;

    [SerializeField]
    private Image m_BackDrop;

    [SerializeField]
    private Sprite m_DayBackDrop;

    [SerializeField]
    private Sprite m_NightBackDrop;




    /// <summary>
    /// Seconds of game time the splash stays up; it is only counted down, never reset, so a later
    /// return to Splash moves on to Main on the next frame.
    /// </summary>
    [SerializeField]
	private float m_SplashTimer = 3;

	//this is the singleton
	private static MenuManager instance = null;
	public static MenuManager Instance
	{
		get
		{
			return instance;
		}
	}

	//Sets the instance of the manager to be this object
	void Awake ()
	{
		// A later copy destroys its GameObject and stops, leaving the first manager in place.
		if(instance != null && instance !=this)
		{
			// Destroy this object if the instance of this manager doesnt correlate to this script
			Destroy(this.gameObject);
			return;
		}
		else
		{
			// Set the instance of this script to be this object
			instance = this;
		}
	}

	// Use this for initialization
	void Start () 
	{
        // Set the state to what the game manager has selected as the start menu
        SetState(GameManager.Instance._MenuStateFallBack);
	}
	
	// Update is called once per frame
	void Update () 
	{
		HandleState();
	}


	// Handle the behaviour of the state
	private void HandleState()
	{
		switch(m_CurState)
		{
		case MenuState.Splash:
			// Display a little set of screens
			m_SplashTimer -= Time.deltaTime;
			// The countdown uses Time.deltaTime, so a timeScale of 0 holds the splash on screen.
			if(m_SplashTimer < 0)
			{
				SetState(MenuState.Main);
			}
			break;

		case MenuState.Main:

			break;

		case MenuState.Shop:
            m_PointsCounter.text = GameManager.Instance.TotalBugs.ToString();
			break;

		case MenuState.Achievement:
            m_PointsCounter.text = GameManager.Instance.TotalBugs.ToString();
			break;

        case MenuState.BugShop:
            m_PointsCounter.text = GameManager.Instance.TotalBugs.ToString();
            break;

        case MenuState.Owie:
            m_PointsCounter.text = GameManager.Instance.TotalBugs.ToString();
            break;
		}
	}

	// When we enter a new state
	private void OnStateEnter()
	{
		switch(m_CurState)
		{
		case MenuState.Splash:
            // Entering Splash only restores normal time scale; it neither clears canvases nor
            // restarts the timer.
            Time.timeScale = 1;
			break;

		case MenuState.Main:

			// Each visible screen clears all canvases first, so only the canvases it turns on are
			// shown.
			ClearCanvases();

			m_MainCanvas.SetActive(true);
            m_StatusCanvas.SetActive(true);

            StatusBarHandler.Instance.leavesOn();

            SoundManager.Instance.SetMusicState(SoundManager.MusicState.Menu);

            GameManager.Instance.googleAnalytics.LogScreen("Main Screen");
			break;

		case MenuState.Shop:
            // Notifications are cleared when entering each of these screens, and again when
            // leaving Shop and BugShop.
            NotificationManager.Instance.ClearNotifications();
			ClearCanvases();

			m_ShopCanvas.SetActive(true);
			m_ShopTogglesArea.SetActive(true);
            m_StatusCanvas.SetActive(true);

            StatusBarHandler.Instance.leavesOff();

            SoundManager.Instance.SetMusicState(SoundManager.MusicState.Shop);
			break;

		case MenuState.Achievement:
            NotificationManager.Instance.ClearNotifications();
			ClearCanvases();

            m_AchievementCanvas.SetActive(true);
            m_StatusCanvas.SetActive(true);

            // ResetFirstLoad is called every time this screen is entered.
            AchievementMenuHandler.Instance.ResetFirstLoad();

            StatusBarHandler.Instance.leavesOff();
            SoundManager.Instance.SetMusicState(SoundManager.MusicState.Shop);
            GameManager.Instance.googleAnalytics.LogScreen("Achievement Screen");
            break;

        case MenuState.BugShop:
            NotificationManager.Instance.ClearNotifications();
            ClearCanvases();

            m_BugShopCanvas.SetActive(true);
            m_StatusCanvas.SetActive(true);

            StatusBarHandler.Instance.leavesOff();

            SoundManager.Instance.SetMusicState(SoundManager.MusicState.Shop);

            GameManager.Instance.googleAnalytics.LogScreen("Bug Shop Screen");
            break;

        case MenuState.Owie:
            NotificationManager.Instance.ClearNotifications();
            ClearCanvases();

            m_OwieCanvas.SetActive(true);
            m_OwieToggleArea.SetActive(true);
            m_StatusCanvas.SetActive(true);

            StatusBarHandler.Instance.leavesOff();

            SoundManager.Instance.SetMusicState(SoundManager.MusicState.Shop);

            OwieMenuHandler.Instance.ResetFirstLoad();

            GameManager.Instance.googleAnalytics.LogScreen("Replay Selection Screen");
            break;
		}

	}

	// When we exit a state
	private void OnStateExit()
	{
		switch(m_CurState)
		{
		// m_CurState starts at Splash (0), so the first SetState from Start runs this exit
		// whatever the fallback state is. It loads a web replay only when ReplayTest is off and
		// HashFromWeb still equals "NoHash"; in every other case it loads the test replay.
		case MenuState.Splash:
            //  Load up the replay
            if (!GameManager.Instance.ReplayTest && ReplayManager.Instance.HashFromWeb == "NoHash")
            {
                ReplayManager.Instance.LoadWebReplay();
            }
            else
            {
                ReplayManager.Instance.LoadTestReplay();
            }

            break;

		case MenuState.Main:
            
            		break;

		case MenuState.Shop:
			// Clear all the objects
            NotificationManager.Instance.ClearNotifications();
            break;

		case MenuState.Achievement:

                break;

            case MenuState.BugShop:
                    NotificationManager.Instance.ClearNotifications();


                    break;

            case MenuState.Owie:
                // LoadToggle is called only while LoadingOn reports true.
                if (NotificationManager.Instance.LoadingOn())
                {
                    NotificationManager.Instance.LoadToggle();
                }
                
            break;



		}
	}




	// When we leave this menu to any of the games, just turn off all resources
	public void LeavingMenu()
	{
		// Clear the Replay Manager

		ReplayManager.Instance.Reset();

		// Canvases are cleared after the replay reset, and then only the loading canvas is shown.
		ClearCanvases();

        m_LoadingCanvas.SetActive(true);
	}



	// Helper function to clear out all the canvas areas
	private void ClearCanvases()
	{
        // Turns off every canvas this manager holds, including splash, loading, options and
        // status; a new canvas field must be added here too, or it stays visible across screens.
        m_SplashCanvas.SetActive(false);
        m_LoadingCanvas.SetActive(false);

		m_MainCanvas.SetActive(false);
        m_ShopTogglesArea.SetActive(false);
		m_ShopCanvas.SetActive(false);
		m_AchievementCanvas.SetActive(false);
        m_BugShopCanvas.SetActive(false);
        m_OptionsCanvas.SetActive(false);

        m_StatusCanvas.SetActive(false);

        m_OwieCanvas.SetActive(false);
        m_OwieToggleArea.SetActive(false);

	}
           
	#region Main Functions
	// Sets the state
	public void SetState(MenuState newState)
	{
		// The exit switch always runs on the old state before m_CurState changes; passing the
		// current state runs its exit and entry again.
		OnStateExit();
		m_CurState = newState;
		OnStateEnter();
	}

	// Returns the current state of this manager
	public MenuState GetState()
	{
		return m_CurState;
	}
	#endregion


    public void OptionsButton()
    {
        // Sound options are saved on every press, whether the screen opens or closes; the screen
        // is logged only when opening.
        SoundManager.Instance.SaveSoundOptions();
        if(!m_OptionsCanvas.activeSelf)
        {
            GameManager.Instance.googleAnalytics.LogScreen("Options Screen");

        }
        m_OptionsCanvas.SetActive(!m_OptionsCanvas.activeSelf);
    }

    public void OnTimeChange()
    {
        // The Day and Night branches differ only in the sprite. Outside the splash, level
        // selectors are refreshed; on the replay screen, the full replay list is emptied and the
        // handler's first-load flag is reset.
        switch (GameManager.Instance.timeMode)
        {
            case GameManager.TimeMode.Day:
                m_BackDrop.sprite = m_DayBackDrop;

                if(m_CurState != MenuState.Splash)
                {
                    MainMenuHandler.Instance.ChangeLevelSelectors();
                }

                if (m_CurState == MenuState.Owie)
                {
                    ReplayManager.Instance.ReplaysFull.Clear();
                    OwieMenuHandler.Instance.ResetFirstLoad();
                }
                break;

            case GameManager.TimeMode.Night:
                m_BackDrop.sprite = m_NightBackDrop;

                if (m_CurState != MenuState.Splash)
                {
                    MainMenuHandler.Instance.ChangeLevelSelectors();

                }

                if (m_CurState == MenuState.Owie)
                {
                    ReplayManager.Instance.ReplaysFull.Clear();
                    OwieMenuHandler.Instance.ResetFirstLoad();
                }
                break;
        }
    }
}
