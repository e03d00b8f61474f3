/*
 * Runs the in-run HUD as a single scene-wide instance. It owns the tutorial overlay and its jump
 * and obstacle pages, the "Save X" instruction banner, and the Shep/Tookie button tray. It also
 * runs the Ape/Magnolia friend popup. FriendPopupOn opens the popup, stops time and saves the
 * status bar state. HandleFriendPopup, which is expected to be called every frame, counts the
 * popup down in unscaled time, slides it into place and closes it through ResetPopup. ResetPopup
 * restores the saved bar state and sets the time scale back to 1. Several methods pause the game
 * by setting the time scale to 0 and clearing swipe input and the character controller's unlock
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDHandler : MonoBehaviour
{
    [SerializeField]
    Text m_SwarmDeathtimer;
    [SerializeField]
    GameObject m_Deathtimer;

    Infect infectZone;

    static HUDHandler instance = null;

    [SerializeField]
    UnityEngine.GameObject m_TutOverlay;
    [SerializeField]
    UnityEngine.GameObject m_JumpPage;
    [SerializeField]
    UnityEngine.GameObject m_ObstaclePage;
    [SerializeField]
    UnityEngine.GameObject[] m_ObstaclePanels;

    /// <summary>
    /// Instruction
    /// </summary>
    [SerializeField]
    GameObject m_InstructionArea;
    [SerializeField]
    Text m_InstructionText;
    [SerializeField]
    Image m_FriendImage;
    [SerializeField]
    Sprite[] m_FriendImages = new Sprite[4];

    /// <summary>
    /// ShepTookie
    /// </summary>
    [SerializeField]
    GameObject m_ShepTookieButs;

    [SerializeField]
    GameObject m_ShepArea;
    [SerializeField]
    FriendButton m_ShepButton;

    [SerializeField]
    GameObject m_TookieArea;
    [SerializeField]
    FriendButton m_TookieButton;

    FriendButton m_CurButton;

    [SerializeField]
    FriendButton m_ApeButton;
    [SerializeField]
    FriendButton m_MagButton;

    [SerializeField]
    GameObject m_FriendPopupArea;
    [SerializeField]
    GameObject m_ApePopupArea;
    [SerializeField]
    GameObject m_MagPopupArea;
    [SerializeField]
    float m_PopupSpeed = 5;
    [SerializeField]
    float m_PopupOnY;
    [SerializeField]
    float m_PopupOnPopupY;
    [SerializeField]
    float m_PopupOffY;
    /// <summary>
    /// Seconds left before the popup closes on its own. It is reset to m_TimeOnScreen at Awake, by
    /// StartTimer and RestartTimer, and when it runs out.
    /// </summary>
    float m_PopupTimer;
    [SerializeField]
    float m_TimeOnScreen = 3;
    [SerializeField]
    Text m_TimerText;
    [SerializeField]
    Image m_FillArea;
    bool m_ApeUsed;
    bool m_MagUsed;
    bool m_timerOn = true;
    /// <summary>
    /// The status bar state in place before a popup opened. ResetPopup brings it back.
    /// </summary>
    StatusBarManager.BarState m_LastBarState;

    public static HUDHandler Instance
    {
        get { return instance; }
    }
	
    void Awake() 
    {
        // A later copy destroys itself, so Instance stays with the first HUDHandler that woke.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        m_PopupTimer = m_TimeOnScreen;
	}

    public void PauseButton()
    {
        HUDManager.Instance.SetState(HUDManager.HUDState.Paused);
        // The controller's unlock flag is stored in PauseScreenHandler before it is cleared, so
        // the value from before the pause is still available.
        PauseScreenHandler.Instance.unlockBeforePause = GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock;
        GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock = false;
    }

    public void CounterOff()
    {
        m_Deathtimer.gameObject.SetActive(false);
    }

    public void ToggleTut()
    {
        if (!m_TutOverlay.activeSelf)
        {
            m_TutOverlay.SetActive(true);
            ResetPanels();
            SoundManager.Instance.DynamicSourceMute(true);
            InputManager.Instance.isSwipe = false;
            GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock = false;
            // The current time scale is kept in GameManager.TimeScale before the game is frozen
            // for the tutorial.
            GameManager.Instance.TimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
        else if (m_TutOverlay.activeSelf)
        {
            m_TutOverlay.SetActive(false);
            ResetPanels();
            InputManager.Instance.isSwipe = false;
            GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock = false;
            Time.timeScale = GameManager.Instance.TimeScale;
            SoundManager.Instance.DynamicSourceMute(SoundManager.Instance.Mute);
            Time.timeScale = 1;
        }
    }

    public void Back()
    {
        ResetPanels();
    }

    public void HandleFriendPopup()
    {
        if(m_FriendPopupArea.activeSelf)
        {
            if(m_timerOn)
            {
                // Unscaled time is used because the popup runs while Time.timeScale is 0. For
                // example, with m_TimeOnScreen 3 and 1.2 s gone, the timer shows "1" and the fill
                // is 0.4.
                m_PopupTimer -= Time.unscaledDeltaTime;
                m_TimerText.text = ((int)m_PopupTimer).ToString();
                m_FillArea.fillAmount = 1 - (m_PopupTimer / m_TimeOnScreen);
                if(m_PopupTimer <= 0)
                {
                    m_PopupTimer = m_TimeOnScreen;
                    ResetPopup();
                    if (!GameManager.Instance.WebVersion)
                    {
                        StatusBarManager.Instance.SetState(StatusBarManager.BarState.Falling);
                        StatusBarManager.Instance.SetState(StatusBarManager.BarState.Falling);
                    }
                    InfectedZone.Instance.ToPause(false);
                }
            }
            Vector3 p = m_FriendPopupArea.GetComponent<RectTransform>().anchoredPosition;
            // The popup slides toward one of two resting heights, depending on whether
            // NotificationManager has queued overlays. The Lerp factor is speed times frame time,
            // so it eases in rather than moving at a constant rate.
            if(NotificationManager.Instance.Que.Count == 0)
                m_FriendPopupArea.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(p, new Vector3(p.x, m_PopupOnY, p.z), m_PopupSpeed * Time.unscaledDeltaTime);
            else
                m_FriendPopupArea.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(p, new Vector3(p.x, m_PopupOnPopupY, p.z), m_PopupSpeed * Time.unscaledDeltaTime);
            // Below 100 height, an open popup closes straight away unless the Magnolia popup is
            // the one showing.
            if(GameManager.Instance.heightAttained < 100 && !m_MagPopupArea.activeSelf && m_FriendPopupArea.activeSelf)
            {
                ResetPopup();
                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Falling);
            }
        }
    }

    public void FriendPopupOn(Friend_Platform_Property.Buddy _bud)
    {

        // Ape is offered only above 100 height, while Magnolia is offered at any height. Other
        // buddies do nothing here.
        if(GameManager.Instance.heightAttained > 100 && _bud == Friend_Platform_Property.Buddy.Ape)
        {
            // ResetPopup sets the time scale to 1, so it has to run before the time scale is set
            // to 0 here.
            ResetPopup();
            Time.timeScale = 0;
            StartTimer();
            UpdateFriends();
            // The popup areas appear and the bar switches to Buddy only when the friend has been
            // saved.
            if (GameManager.saveData.FriendSaves[(int)_bud])
            {
                m_FriendPopupArea.SetActive(true);
                m_ApePopupArea.SetActive(true);
                m_LastBarState = StatusBarManager.Instance.GetCurState();
                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Buddy);
            }
        }
        else if(_bud == Friend_Platform_Property.Buddy.Magnolia)
        {
            ResetPopup();
            Time.timeScale = 0;
            StartTimer();
            UpdateFriends();
            if (GameManager.saveData.FriendSaves[(int)_bud])
            {
                m_FriendPopupArea.SetActive(true);
                // Magnolia pauses the infected zone and marks itself used as soon as the popup
                // opens.
                InfectedZone.Instance.ToPause(true);
                SetMagUsed(true);
                m_MagPopupArea.SetActive(true);
                m_LastBarState = StatusBarManager.Instance.GetCurState();
                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Buddy);
            }
        }
    }

    public void ResetPopup()
    {
        // Only an open popup resets the buttons, moves back off-screen and restores the bar state.
        // The time scale is set to 1 in every case.
        if(m_FriendPopupArea.activeSelf)
        {
            m_ApeButton.Deactivate();
            m_MagButton.Deactivate();
            m_ApePopupArea.SetActive(false);
            m_MagPopupArea.SetActive(false);
            m_FriendPopupArea.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, m_PopupOffY, 0);
            m_FriendPopupArea.SetActive(false);
            StatusBarManager.Instance.SetState(m_LastBarState);
        }
        Time.timeScale = 1;
    }

    public void ObstaclePanel()
    {
        SanitizePanels();
        // Art values 0 to 2 each have a matching entry in m_ObstaclePanels. Any higher art toggles
        // the tutorial overlay.
        if((int)LevelManager.Instance.currentArt < 3)
        {
            m_ObstaclePage.SetActive(true);
            m_ObstaclePanels[(int)LevelManager.Instance.currentArt].SetActive(true);
            InputManager.Instance.isSwipe = false;
            GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock = false;
        }
        else
        {
            ToggleTut();
        }
    }

    void ResetPanels()
    {
        foreach (UnityEngine.GameObject panel in m_ObstaclePanels)
        {
            panel.SetActive(false);
        }

        m_ObstaclePage.SetActive(false);

        m_JumpPage.SetActive(true);
    }

    void SanitizePanels()
    {
        m_JumpPage.SetActive(false);
        m_ObstaclePage.SetActive(false);
        foreach (UnityEngine.GameObject panel in m_ObstaclePanels)
        {
            panel.SetActive(false);
        }
    }

    public void SetupInstruction()
    {
        // The current art's integer is used both as the FriendSaves index and as the
        // m_FriendImages index. Art 0 to 3 map to Ape, Shep, Tookie and Magnolia in the switch
        // below.
        if (!GameManager.saveData.FriendSaves[(int)LevelManager.Instance.currentArt])
        {
            m_InstructionArea.SetActive(true);
            m_FriendImage.sprite = m_FriendImages[(int)LevelManager.Instance.currentArt];
            switch ((int)LevelManager.Instance.currentArt)
            {
                case 0:
                    m_InstructionText.text = "Save Ape!";
                    break;
                case 1:
                    m_InstructionText.text = "Save Shep!";
                    break;
                case 2:
                    m_InstructionText.text = "Save Tookie!";
                    break;
                case 3:
                    m_InstructionText.text = "Save Magnolia!";
                    break;
            }
        }
        else
        {
            m_InstructionArea.SetActive(false);
        }
    }

    public void ToggleInstruction(bool on)
    {
        m_InstructionArea.SetActive(on);
    }
    public bool InstructionOn()
    {
        return m_InstructionArea.activeSelf;
    }

    public void ToggleShepTookie()
    {
        // Nothing happens unless Shep or Tookie has been saved. The tray then flips between shown
        // and hidden, and it refreshes all buttons when it opens.
        if(GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Shep] || GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Tookie])
        {
        m_ShepTookieButs.SetActive(!m_ShepTookieButs.activeSelf);
        if(m_ShepTookieButs.activeSelf)
            UpdateFriends();

        // The area of an unsaved friend is hidden. This method never turns either area back on.
        if (!GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Shep])
        {
            m_ShepArea.SetActive(false);
        }

        if (!GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Tookie])
        {
            m_TookieArea.SetActive(false);
        }
        }
    }

    public bool ShepTookieOn()
    {
        return m_ShepTookieButs.activeSelf;
    }

    public void UpdateFriends()
    {
        m_ApeButton.InitButton();
        m_ShepButton.InitButton();
        m_TookieButton.InitButton();
        m_MagButton.InitButton();
    }

    public void SetApeUsed(bool _used)
    {
        m_ApeUsed = _used;
    }

    public void SetMagUsed(bool _used)
    {
        m_MagUsed = _used;
    }

    public bool GetApeUsed()
    {
        return m_ApeUsed;
    }

    public bool GetMagUsed()
    {
        return m_MagUsed;
    }

    public void PauseTimer()
    {
        m_timerOn = false;
    }

    public void StartTimer()
    {
        RestartTimer();
        m_timerOn = true;
    }

    public void RestartTimer()
    {
        m_PopupTimer = m_TimeOnScreen;
    }

    public bool PopupOn()
    {
        return m_FriendPopupArea.activeSelf;
    }

    public void SetCurFriendButton(FriendButton t_button)
    {
        m_CurButton = t_button;
    }

    /// <summary>
    /// Replays Activate on the last FriendButton that called SetCurFriendButton. It must not be
    /// called before any button has been pressed.
    /// </summary>
    public void ActivateFriendButton()
    {
        m_CurButton.Activate();
    }
    
    public bool GetTutState()
    {
        return m_TutOverlay.activeSelf;
    }
}
