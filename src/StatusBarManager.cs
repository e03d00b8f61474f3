/*
 * Runs the status, navigation and pause bars as a small state machine. SetState calls OnStateExit,
 * stores the new state and then calls OnStateEnter, which hides all three bars and shows only the
 * ones the new state uses. Each frame, Update refreshes the height text, friend popups and bug
 * flash for the current state. The class also counts affordable shop items for a badge and slides
 * a tutorial button between two heights.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusBarManager : MonoBehaviour 
{
    #region Singleton Reference/Initialization
    private static StatusBarManager instance = null;

    public static StatusBarManager Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }
    #endregion

    public enum BarState
    {
        Intro, PreGame, Playing, 
        Paused, Falling, Buddy,
        Replay
    }
    /// <summary>
    /// Starts at Intro, the enum's first value, but OnStateEnter does not run until the first
    /// SetState call.
    /// </summary>
    private BarState m_CurrentState;

	[SerializeField] private Text m_HeightCounter;
	[SerializeField] private Text m_PauseHeightCounter;
	
	[SerializeField] private Text m_LightBugCounter;
	[SerializeField] private Text m_TotalBugCounter;

	[SerializeField] private GameObject m_ShareButton;
	[SerializeField] private GameObject m_PauseButton;
	[SerializeField] private GameObject m_HomeButton;

	[SerializeField] private GameObject m_TopOverhang;
	[SerializeField] private GameObject m_BotOverhang;


	[SerializeField] private GameObject m_StatusBar;
	[SerializeField] private GameObject m_NavBar;
	[SerializeField] private GameObject m_PauseBar;

	[SerializeField] private Text m_NavBugCounter;

	[SerializeField] private GameObject m_OptionsOverlay;
	[SerializeField] private Text m_TrophyCount;
	[SerializeField] private Text m_ShopCount;

	[SerializeField] private Color m_OrigOutlineColor;
	[SerializeField] private Color m_FlashOutLineColor;
	[SerializeField] private TextUnicode m_BugIndicatorOutline;

	/// <summary>
	/// Seconds the collection outline keeps its flash colour before FlashBugs restores the original
	/// colour.
	/// </summary>
	[SerializeField] private float m_FlashSpeed = 0.2f;
	private bool m_BugFlash;
	private float m_FlashTimer;

	#region Tutorial Button stuff
	[SerializeField] private GameObject m_TutorialButton;
	/// <summary>
	/// The y positions the tutorial button slides between. m_TutDestinationPos holds whichever one
	/// is the current target.
	/// </summary>
	[SerializeField] private float m_TutorialOnPos;
	[SerializeField] private float m_TutorialOffPos;
	[SerializeField] private float m_TutDestinationPos;
	[SerializeField] private float m_TutButMoveSpeed = 1f;
	#endregion

    void Update()
    {
        HandleState();
		MoveTutBut(); 
    }

    #region State machine for the bar
    public void SetState(BarState newState)
	{
		// Exit runs against the old state before it is replaced, and every exit case is empty.
		OnStateExit();
		m_CurrentState = newState;
		OnStateEnter();
	}

	private void HandleState()
	{
		// Playing, PreGame and Buddy write the in-game height counter, while Falling and Replay
		// write the pause-bar counter.
		switch(m_CurrentState)
		{
		case BarState.Intro:
			break;
		case BarState.PreGame:
            m_HeightCounter.text = Mathf.RoundToInt(GameManager.Instance.heightAttained) + "'";
			break;
		case BarState.Playing:
			m_HeightCounter.text = Mathf.RoundToInt(GameManager.Instance.heightAttained) + "'";
			// FlashBugs runs only from this case, so outside Playing the flash colour stays until
			// play resumes.
			FlashBugs();
            HUDHandler.Instance.HandleFriendPopup();
			break;
		case BarState.Paused:
			break;
		case BarState.Falling:
			m_PauseHeightCounter.text = Mathf.RoundToInt(GameManager.Instance.heightAttained) + "'";
            HUDHandler.Instance.HandleFriendPopup();  
			break;
		case BarState.Buddy:
			m_HeightCounter.text = Mathf.RoundToInt(GameManager.Instance.heightAttained) + "'";
            HUDHandler.Instance.HandleFriendPopup();          
			break;
		case BarState.Replay:
			m_PauseHeightCounter.text = Mathf.RoundToInt(GameManager.Instance.heightAttained) + "'";
			break;

		}
	}
	
	private void OnStateEnter()
	{
		switch(m_CurrentState)
		{
		case BarState.Intro:
			// Each entry starts with all three bars hidden, so no bar from the previous state
			// stays visible.
			SanitizeBars();

			// Navigation Items
			m_PauseButton.SetActive(true);
			m_HomeButton.SetActive(false);

			// Bars activated
			m_StatusBar.SetActive(true);
			leavesOn();
			break;
		case BarState.PreGame:
			SanitizeBars();
			
			// Bars activated
			m_NavBar.SetActive(true);
			UpdateCounters();
			leavesOn();
			break;
		case BarState.Playing:
			SanitizeBars();

			// Navigation Items
			m_PauseButton.SetActive(true);
			m_HomeButton.SetActive(false);
			
			// Bars activated
			m_StatusBar.SetActive(true);
			UpdateCounters();
			leavesOff();
			break;
		case BarState.Paused:
			SanitizeBars();

			// Bars activated
			m_NavBar.SetActive(true);
			UpdateCounters();
			leavesOff();
			break;
		case BarState.Falling:
			SanitizeBars();

			m_PauseBar.SetActive(true);
    		// Share is shown only outside the web build. The bottom overhang is hidden after
    		// leavesOn, so only the top leaves show while falling.
    		if(!GameManager.Instance.WebVersion)
    		{
    			m_ShareButton.SetActive(true);
    		}

			UpdateCounters();
			leavesOn();

			m_BotOverhang.SetActive(false);
			break;
		case BarState.Buddy:
			SanitizeBars();
			
			// Navigation Items
			m_PauseButton.SetActive(false);
			m_HomeButton.SetActive(false);
			// Bars activated
			m_StatusBar.SetActive(true);
			UpdateCounters();
			leavesOff();
			break;
		case BarState.Replay:
			SanitizeBars();
			leavesOff();
			m_PauseBar.SetActive(true);
			m_ShareButton.SetActive(false);
			break;
		}
	}

	private void OnStateExit()
	{
		switch(m_CurrentState)
		{
		case BarState.Intro:
			break;
		case BarState.PreGame:
			break;
		case BarState.Playing:
			break;
		case BarState.Paused:
			break;
		case BarState.Falling:
			break;
		case BarState.Buddy:
			break;
		case BarState.Replay:
			break;
		}
	}
    #endregion

    private void SanitizeBars()
    {
		m_StatusBar.SetActive(false);
		m_NavBar.SetActive(false);
		m_PauseBar.SetActive(false);
    }

	/// <summary>
	/// Counts the items the player can afford. A non-temporary item counts if its cost is above 0,
	/// below TotalBugs and it is not owned. A temporary item counts if five times its cost is below
	/// TotalBugs: with 100 bugs, a cost of 20 gives 100 and is skipped, while a cost of 19 gives 95
	/// and counts.
	/// </summary>
	public void UpdateCounters()
    {
		int shops = 0;
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++)
		{
			if(PowerUpManager.Instance.ShopListings[i].PowerUpType != ShopItem.PowerType.Temp)
			{
				if(PowerUpManager.Instance.ShopListings[i].Cost > 0 && PowerUpManager.Instance.ShopListings[i].Cost < GameManager.Instance.TotalBugs && !PowerUpManager.Instance.ShopListings[i].Owned)
				{
					shops++;
				}
			}
			else
			{
				if(PowerUpManager.Instance.ShopListings[i].Cost > 0 && (PowerUpManager.Instance.ShopListings[i].Cost * 5) < GameManager.Instance.TotalBugs)
				{
					shops++;
				}
			}
			
		}

		// When nothing qualifies, the badge's parent object is hidden instead of showing 0.
		if(shops == 0)
		{
			m_ShopCount.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			m_ShopCount.transform.parent.gameObject.SetActive(true);
			m_ShopCount.text = shops.ToString ();
		}
		
		m_LightBugCounter.text = GameManager.Instance.bugsCollected.ToString();
		m_TotalBugCounter.text = GameManager.Instance.TotalBugs.ToString();
		m_NavBugCounter.text = GameManager.Instance.TotalBugs.ToString();

		m_TrophyCount.text = AchievementMonitor.Instance.TotalProgress().ToString();
    }

	/// <summary>
	/// Starts the flash. The timer is not reset here, so a repeat call during a flash ends with the
	/// first one.
	/// </summary>
	public void CollectionIndication()
	{
		m_BugFlash = true;

		m_BugIndicatorOutline.color = m_FlashOutLineColor;
	}

	private void FlashBugs()
	{		
		if(m_BugFlash)
		{
			m_FlashTimer += Time.deltaTime;
			// With the default of 0.2, the outline returns to its original colour once 0.2 seconds
			// of frame time have built up.
			if(m_FlashTimer >= m_FlashSpeed)
			{
				m_FlashTimer = 0;

				m_BugIndicatorOutline.color = m_OrigOutlineColor;
			
				m_BugFlash = false;
			}
		}
	}

	public void leavesOn()
    {
		m_TopOverhang.SetActive(true);
		m_BotOverhang.SetActive(true);
    }

	public void leavesOff()
    {
		m_TopOverhang.SetActive(false);
		m_BotOverhang.SetActive(false);
    }

	public void OptionsButton() 
	{
		SoundManager.Instance.SaveSoundOptions();

		// Sound options are saved on every toggle, but the screen view is logged only when the
		// overlay is about to open.
		if(!m_OptionsOverlay.activeSelf)
		{
			GameManager.Instance.googleAnalytics.LogScreen("Options Screen");
		}

		m_OptionsOverlay.SetActive(!m_OptionsOverlay.activeSelf);
	}

	public Vector3 LightBugUIPos()
	{
		// Treats the counter's RectTransform position as a screen point and converts it to world
		// space with the main camera.
		return Camera.main.ScreenToWorldPoint(m_LightBugCounter.GetComponent<RectTransform>().position);
	}

	#region TutorialBut Functions
	public void TutButSwapSpot()
	{
		if(m_TutDestinationPos == m_TutorialOffPos)
		{
			m_TutDestinationPos = m_TutorialOnPos;
		}
		else
		{
			m_TutDestinationPos = m_TutorialOffPos;
		}
	}

	public BarState GetCurState()
	{
		return m_CurrentState;
	}

	private void MoveTutBut()
	{
		// The button targets its on position only below height 10, while the player is alive and
		// the HUD is in Playing. Otherwise it targets its off position.
		if(GameManager.Instance.heightAttained < 10 &&
		   GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead &&
		   HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
		{
			m_TutDestinationPos = m_TutorialOnPos;
		}
		else
		{
			// Leaving that range also closes any open instruction and ShepTookie panel.
			if(HUDHandler.Instance.InstructionOn())
			{
				HUDHandler.Instance.ToggleInstruction(false);
			}

			if(HUDHandler.Instance.ShepTookieOn())
			{
				HUDHandler.Instance.ToggleShepTookie();
			}
			m_TutDestinationPos = m_TutorialOffPos;
		}

		// Each frame moves y a fraction of the remaining gap, equal to speed times unscaled delta,
		// so the button still moves when time is scaled to 0. With speed 1 at 60 fps, that is
		// about 1.7% of the gap per frame.
		Vector3 butPos = m_TutorialButton.GetComponent<RectTransform>().position;
		if(butPos.y != m_TutDestinationPos)
		{
			m_TutorialButton.GetComponent<RectTransform>().position = Vector3.Lerp(butPos, new Vector3(butPos.x, m_TutDestinationPos, butPos.z), m_TutButMoveSpeed * Time.unscaledDeltaTime);
			// Once within 0.1 units, it snaps to the target so the inequality check above can stop
			// the easing.
			if(Vector3.Distance(m_TutorialButton.GetComponent<RectTransform>().position, new Vector3(butPos.x, m_TutDestinationPos, butPos.z)) < 0.1f)
			{
				m_TutorialButton.GetComponent<RectTransform>().position = new Vector3(butPos.x, m_TutDestinationPos, butPos.z);
			}
		}
	}
	#endregion
}
