/*
 * Runs the in-game HUD as a state machine over HUDState. SetState calls OnStateExit for the old
 * state, stores the new one, then calls OnStateEnter, which shows that state's canvas, sets
 * Time.timeScale and the status bar, and records run stats and save data. Update calls HandleState
 * every frame for polling: the intro slide, the one-second achievement tick, and the switch to
 * RIPD once the player is flagged. PlayerDied, the button handlers and PauseScreenHandler trigger
 * the transitions through the single Instance. Run length is measured from m_TimeAtPlay, set on
 * leaving PreGame, to TimeAtDeath, set on entering Falling.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Net.Mail;

public class HUDManager : MonoBehaviour {
    /// <summary>
    /// Start begins in PreGame or Replay; every later change of state goes through SetState so that
    /// the exit and enter hooks both run.
    /// </summary>
    public enum HUDState
    {
        Intro,
        PreGame,
        Playing,
        Paused,
        Falling,
        Buddy,
        RIPD,
        Replay,
        ReplayRIPD,
        Loading
    }
    /// <summary>
    /// Set by the first Awake; every other script reaches this HUD through Instance.
    /// </summary>
    private static HUDManager instance = null;
    public static HUDManager Instance
    {
        get
        {

            return instance;
        }
    }

    [SerializeField]
    private GameObject m_LoadingCanvas;
    [SerializeField]
    private GameObject m_PreGameCanvas;
    [SerializeField]
    private GameObject m_PlayingCanvas;
    [SerializeField]
    private GameObject m_Falling;
    [SerializeField]
    private GameObject m_PausedCanvas;
    [SerializeField]
    private GameObject m_ReplayCanvas;
    /// <summary>
    /// The state that HandleState, OnStateEnter and OnStateExit switch on. Change it only through
    /// SetState.
    /// </summary>
    private HUDState m_CurHUDState = HUDState.PreGame;
    [SerializeField]
    private GameObject m_StatusBarCanvas;
    [SerializeField]
    private float m_TransitionSpeed = 1.0f;
    /// <summary>
    /// Seconds between the periodic record and achievement checks in Playing and Buddy.
    /// </summary>
    private float m_TickTime = 1.0f;
    private bool m_Running = false;
    /// <summary>
    /// Stays true until the first Playing entry. While it is false, PreGame entry opens level
    /// select and refreshes its fills.
    /// </summary>
    private bool m_FirstPlay = true;
    [HideInInspector]
    public float BonkHeight;
    [HideInInspector]
    public float FallDistance;
    [HideInInspector]
    public float TimeAtStart;


    /// <summary>
    /// Countdown in seconds. It is refilled to m_TickTime each time it drops below zero.
    /// </summary>
    private float m_CheckTick = 0.0f;

    /// <summary>
    /// Set once a personal-best reward has been paid, so NewRecordCheck pays at most once per run.
    /// Reset clears it.
    /// </summary>
    private bool NewRecord = false;
    [HideInInspector]
    public float TimeAtDeath = 0.0f;
    [HideInInspector]
    public Vector2 PositionAtDeath;
    [HideInInspector]
    public Vector2 VelocityAtDeath;

    /// <summary>
    /// Becomes true on the first Falling entry. After that, PreGame entry also hides the falling
    /// screen's RIPD panel.
    /// </summary>
    private bool m_Fell = false;
	
    /// <summary>
    /// Time.timeSinceLevelLoad at the moment PreGame is left, which is the start of the run.
    /// </summary>
    private float m_TimeAtPlay;

    //EMAIL
    private MailAddress m_ToMail = new MailAddress("reports@studio.example", "Studio Support");
    /// <summary>
    /// Sender and recipient used by SendReport.
    /// </summary>
    private MailAddress m_FromMail = new MailAddress("support@studio.example", "Game Session");
    // Use this for initialization
    void Awake()
    {

        // A duplicate HUDManager destroys its own GameObject, so the first instance stays the live
        // one.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;

    }
    void Start () {

        m_CurHUDState = (HUDState)Enum.Parse(typeof(HUDState), GameManager.Instance.HudstateToBe);

        // The starting state depends only on the scene: "ReplayGame" starts in Replay and any
        // other scene starts in PreGame.
        if (Application.loadedLevelName == "ReplayGame")
        {
            m_CurHUDState = HUDState.Replay;
        }
        else
        {
            m_CurHUDState = HUDState.PreGame;
        }
       // OnStateEnter is called directly because there is no earlier state to exit.
       OnStateEnter();


       m_CheckTick = m_TickTime;
    }
	
	// Update is called once per frame
	void Update () {

        HandleState();
		

    }


    /// <summary>
    /// Exit must run before the field changes, because OnStateExit switches on the old state.
    /// Passing the current state runs its exit and enter hooks again.
    /// </summary>
    public void SetState(HUDState newState)
    {
        OnStateExit();

        m_CurHUDState = newState;

        OnStateEnter();

    }
    private void HandleState()
    {

        switch(m_CurHUDState)
        {
            case HUDState.Intro:

                // Each frame moves the pre-game canvas a fraction m_TransitionSpeed*deltaTime of
                // the remaining gap toward x = -800. At speed 1 and 60 fps, that is about 1/60 of
                // the gap per frame, an easing slide.
                Vector2 CurPosition = m_PreGameCanvas.GetComponent<RectTransform>().anchoredPosition;

                m_PreGameCanvas.GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Lerp(CurPosition.x , -800.0f , m_TransitionSpeed * Time.deltaTime), CurPosition.y);

                // Intro ends when the camera reaches x >= 0. The camera switches to tracking and
                // the HUD enters Playing.
                if (CameraSystem.Instance.transform.position.x >= 0.0f)
                {
                    CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Track);

                    SetState(HUDState.Playing);




                }

                break;
            case HUDState.PreGame:
                // This is set every frame while in PreGame, so the player's pull-and-release input
                // stays unlocked.
                GameManager.Instance._playerState.GetComponent<PullAndRelease>().unlock = true;

                break;
            case HUDState.Playing:

                // Keeps the best height and this level's completion record (indexed by the current
                // art) up to date every frame.
                if (GameManager.Instance.heightAttained > GameManager.Instance.BestHieghtAttained)
                {
                    GameManager.Instance.BestHieghtAttained = GameManager.Instance.heightAttained;

                }
                
                if (GameManager.Instance.heightAttained > AchievementMonitor.Instance.AParams.LevelCompletions[(int)LevelManager.Instance.currentArt])
                { 
                     
                    AchievementMonitor.Instance.AParams.LevelCompletions[(int)LevelManager.Instance.currentArt] = GameManager.Instance.heightAttained;
                } 

                // Runs roughly once per m_TickTime. Achievement updates run only after the player
                // has launched.
                m_CheckTick -= Time.deltaTime;
                if (m_CheckTick < 0.0f)
                {
                    NewRecordCheck();
                    if (GameManager.Instance._playerState.gameObject.GetComponent<PullAndRelease>().started)
                    {
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.JustSayNo);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height1);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height2);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height3);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height4);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Dodger1);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Dodger2);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Dodger3);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Challenge);

                    }
                    m_CheckTick = m_TickTime;
                }

                //Check for popups

                if (!HUDHandler.Instance.PopupOn() && InfectedZone.Instance.infectedTimer <= .5f && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead && GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Magnolia] && !HUDHandler.Instance.GetMagUsed())
                {
                   // The Magnolia popup needs all of these: no popup already open, an infected
                   // timer of 0.5 or less, a live player, Magnolia saved, and Magnolia not yet
                   // used. Marking her used makes the condition fail on later frames.
                   InfectedZone.Instance.ToPause(true);
                   HUDHandler.Instance.SetMagUsed(true);
                   HUDHandler.Instance.FriendPopupOn(Friend_Platform_Property.Buddy.Magnolia);
                }

                break;
            case HUDState.Falling:

                // Moves to RIPD once the player object reports RIPD.
                if (GameManager.Instance._playerState.RIPD)
                {
                    SetState(HUDState.RIPD);
                }
                // Below height 5, slow motion is cancelled and the RIPD panel is shown. RIPDStatus
                // keeps this from repeating once the panel is on.
                if (GameManager.Instance.heightAttained < 5 && !FallingScreenHandler.Instance.RIPDStatus())
                {
                    FallingScreenHandler.Instance.SlowButton.GetComponent<Slo_Mo_Button>().UnSloMo();
                    FallingScreenHandler.Instance.RIPDOn();
                }


                break;
            case HUDState.Buddy:

                 // Same as the Playing tick, but without the level-completion record, the
                 // new-record check and the Challenge achievement.
                 if (GameManager.Instance.heightAttained > GameManager.Instance.BestHieghtAttained)
                {
                    GameManager.Instance.BestHieghtAttained = GameManager.Instance.heightAttained;

                } 

                m_CheckTick -= Time.deltaTime;
                if (m_CheckTick < 0.0f)
                {
                    if (GameManager.Instance._playerState.gameObject.GetComponent<PullAndRelease>().started)
                    {
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.JustSayNo);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height1);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height2);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height3);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Height4);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Dodger1);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Dodger2);
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Dodger3);
                    }
                    m_CheckTick = m_TickTime;
                }

                break;
            case HUDState.RIPD:

                break;
            case HUDState.Paused:

                break;
            case HUDState.Replay:

                // Replay mirrors Falling, using the replay screen's slow-motion button and RIPD
                // panel.
                if (GameManager.Instance._playerState.RIPD && m_CurHUDState != HUDState.ReplayRIPD)
                {
                    SetState(HUDState.ReplayRIPD);
                }

                if (GameManager.Instance.heightAttained < 5 && !ReplayScreenHandler.Instance.RIPDStatus())
                {
                    ReplayScreenHandler.Instance.SlowButton.GetComponent<Slo_Mo_Button>().UnSloMo();
                    ReplayScreenHandler.Instance.RIPDOn();
                }


                break;
            case HUDState.ReplayRIPD:

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Most states hide every canvas through ClearCanvases and then enable their own. Loading, RIPD
    /// and ReplayRIPD leave the current canvases up.
    /// </summary>
    void OnStateEnter()
    {

        switch (m_CurHUDState)
        {
            case HUDState.Loading:
                // Shows the loading canvas over whatever is active and swaps the backdrop for the
                // current time mode.
                m_LoadingCanvas.SetActive(true);
                
                BackDropSwap.Instance.Swap(GameManager.Instance.timeMode);
                break;
            case HUDState.Intro:

                Time.timeScale = 1.0f;
                ClearCanvases();

                m_PreGameCanvas.SetActive(true);
                SetRunning();
                // Speeds up the cinematic camera so it reaches x >= 0, which is where HandleState
                // ends Intro.
                CameraSystem.Instance.m_CinematicSpeed = 2.0f;
                break;
            case HUDState.PreGame:

                InfectedZone.Instance.Stop();
                Time.timeScale = 1.0f;
                // Stores the current hour of the day (0–23) as a float.
                TimeAtStart = (float)DateTime.Now.Hour;

                GameManager.Instance.StartAnimPlay = true;

                ClearCanvases();

                // Clears m_Running, NewRecord and m_TimeAtPlay for the new run.
                Reset();

                m_PreGameCanvas.SetActive(true);

                StatusBarManager.Instance.SetState(StatusBarManager.BarState.PreGame);

                SoundManager.Instance.SetMusicState(SoundManager.MusicState.Game);

                PowerTimerManager.Instance.RemoveInfectTimer();
                PowerTimerManager.Instance.ClearTimers();

                PreGameScreenHandler.Instance.PreGameCalls();

                AchievementMonitor.Instance.AParams.ResetPergame();

                // After the first run, returning here opens level select and refreshes its fills.
                // If the player fell, the RIPD panel from that run is hidden first.
                if (!m_FirstPlay)
                {
                    if (m_Fell)
                    {
                        FallingScreenHandler.Instance.RIPDOff();

                    }

                    PreGameScreenHandler.Instance.LevelSelectScreenToggle();

                    LevelSelectHandler.Instance.SetFills();

                }

                BonkHeight = 0.0f;

                GameManager.Instance.googleAnalytics.LogScreen("Pre-game screen");
                break;
            case HUDState.Playing:
                Time.timeScale = 1.0f;

                if (m_FirstPlay)
                {
                    m_FirstPlay = false;
                }

                HUDHandler.Instance.SetupInstruction();
                HUDHandler.Instance.ToggleShepTookie();


                ClearCanvases();

                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Playing);

                m_PlayingCanvas.SetActive(true);
                
                break;
            case HUDState.Falling:

                // Run minutes come from TimeOfRun. For example, leaving PreGame at 10 s and dying
                // at 100 s gives 90 s, so 1.5 minutes are added to the total.
                m_Fell = true;
                PowerTimerManager.Instance.ClearTimers();
                PowerTimerManager.Instance.RemoveInfectTimer();
                TimeAtDeath = Time.timeSinceLevelLoad;

                float minutesRun = TimeOfRun();
                minutesRun /= 60f;

                AchievementMonitor.Instance.AParams.totalMinutesPlayed += minutesRun;

                // Copies the achievement params into the save data before the save below.
                GameManager.saveData.AParams = AchievementMonitor.Instance.AParams;

                PositionAtDeath = GameManager.Instance._playerState.transform.position;
                VelocityAtDeath = GameManager.Instance._playerState.GetComponent<PlayerData>().rb.velocity;

                ClearCanvases();

                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Falling);

                m_Falling.SetActive(true);
                m_PlayingCanvas.SetActive(true);
                HUDHandler.Instance.CounterOff();

                FallingScreenHandler.Instance.SetScores();

                AchievementMonitor.Instance.AParams.TotalHeight += GameManager.Instance.heightAttained;

                AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.TotalHeight);

                //if statement to take care of updating the lists properly;
                if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
                {
                    // The best height goes into the day or night slot for this level only when it
                    // is higher. NewRecordCheck compares against these slots before this write.
                    if (GameManager.Instance.BestHieghtAttained > GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight)
                    {
                        GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight = GameManager.Instance.BestHieghtAttained;

                    }
                }
                else
                {
                    if (GameManager.Instance.BestHieghtAttained > GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight)
                    {
                        GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight = GameManager.Instance.BestHieghtAttained;

                    }

                }

                // Currency and the first-play flags are written before SaveGame so they go into
                // the saved file.
                GameManager.saveData.Currency = GameManager.Instance.TotalBugs;

				// Clearing the first-play flag lets NewRecordCheck reward a beaten record on later
				// runs of this level and time mode.
				if(GameManager.Instance.timeMode == GameManager.TimeMode.Day)
				{
                		GameManager.saveData.FirstPlayDay[(int)LevelManager.Instance.currentArt] = false;

				}
				else
				{
                		GameManager.saveData.FirstPlayNight[(int)LevelManager.Instance.currentArt] = false;
				}

				GameSaveSystem.Instance.SaveGame();
				
				
                break;
            case HUDState.Buddy:
                // Restores the time scale stored in GameManager.TimeScale, the same value Paused
                // writes.
                Time.timeScale = GameManager.Instance.TimeScale;
                ClearCanvases();

                m_PlayingCanvas.SetActive(true);

                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Buddy);

                HUDHandler.Instance.CounterOff();
                break;
            case HUDState.RIPD:
                // Freezes time. If the player bonked at height 120 and now stands at 30,
                // FallDistance is 90, which is added to TotalFall and may become HighestFall. A
                // fall of zero or less is ignored.
                Time.timeScale = 0.0f;

                FallDistance = BonkHeight - GameManager.Instance.heightAttained;
                if(FallDistance > 0)
                {

                    AchievementMonitor.Instance.AParams.TotalFall += FallDistance;

                    if (AchievementMonitor.Instance.AParams.HighestFall < FallDistance)
                    {
                        AchievementMonitor.Instance.AParams.HighestFall = FallDistance;

                    }
                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.TheFall);                        

                        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.TotalFall);
                }

                GameManager.Instance.googleAnalytics.LogScreen("RIPD screen");

                break;
            case HUDState.Paused:

                // The current time scale is saved into GameManager.TimeScale before it is zeroed.
                // OnStateExit for Paused restores it.
                SoundManager.Instance.DynamicSourceMute(true);

                InputManager.Instance.isSwipe = false;

                GameManager.Instance.TimeScale = Time.timeScale;

                Time.timeScale = 0.0f;

                ClearCanvases();

                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Paused);

                m_PausedCanvas.SetActive(true);

                break;
            case HUDState.Replay:

				// Turns off the loading notification if it is still showing when the replay
				// starts.
				if(NotificationManager.Instance.LoadingOn())
				{
					NotificationManager.Instance.LoadToggle();

				}

                ClearCanvases();

                StatusBarManager.Instance.SetState(StatusBarManager.BarState.Replay);

                m_ReplayCanvas.SetActive(true);

                InfectedZone.Instance.Move();

                GameManager.Instance.googleAnalytics.LogScreen("Replay screen");

                break;
            case HUDState.ReplayRIPD:

                // Cancels replay slow motion, then freezes time for the replay RIPD screen.
                ReplayScreenHandler.Instance.SlowButton.GetComponent<Slo_Mo_Button>().UnSloMo();

                Time.timeScale = 0.0f;

                GameManager.Instance.googleAnalytics.LogScreen("Replay RIPD screen");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only Intro, PreGame and Paused do work on exit. The other cases are empty.
    /// </summary>
    void OnStateExit()
    {

        switch (m_CurHUDState)
        {
            case HUDState.Loading:
                break;
            case HUDState.Intro:
                InfectedZone.Instance.Move();
                GameManager.Instance.googleAnalytics.LogScreen(LevelManager.Instance.currentArt.ToString());

                // Logs one analytics event for each permanent power-up in use for the run.
                foreach(string perm in PowerUpManager.Instance.PermPowerUps)
                {
                    GameManager.Instance.googleAnalytics.LogEvent("Game", "Powerup used", perm, 1);
                }

                
                break;
            case HUDState.PreGame:
				
                // Deactivates any buddy buttons still active on the pre-game screen, then moves
                // the game into Playing.
                if (PreGameScreenHandler.Instance.ApeButton.GetActive())
                {
                    PreGameScreenHandler.Instance.ApeButton.Deactivate();

                }

                if (PreGameScreenHandler.Instance.ShepButton.GetActive())
                {
                    PreGameScreenHandler.Instance.ShepButton.Deactivate();

                }

                if (PreGameScreenHandler.Instance.TookieButton.GetActive())
                {
                    PreGameScreenHandler.Instance.TookieButton.Deactivate();

                }

                if (PreGameScreenHandler.Instance.MagnoliaButton.GetActive())
                {
                    PreGameScreenHandler.Instance.MagnoliaButton.Deactivate();
                }

                GameManager.Instance.SetState(GameManager.GameState.Playing);
              
                // Caches an interstitial ad ahead of time when ads are enabled.
                if (GameManager.Instance.GetShouldPlayAds())
                {
                    ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

                }

                // Marks the start of the run for TimeOfRun.
                m_TimeAtPlay = Time.timeSinceLevelLoad;

                break;
            case HUDState.Playing:

                break;
            case HUDState.Falling:
                break;
            case HUDState.Buddy:

                break;
            case HUDState.RIPD:
                break;
            case HUDState.Paused:

                Time.timeScale = GameManager.Instance.TimeScale;

                // Restores the dynamic sources to the sound manager's own mute setting.
                SoundManager.Instance.DynamicSourceMute(SoundManager.Instance.Mute);

                break;
            case HUDState.Replay:

                break;
            case HUDState.ReplayRIPD:

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Hides the six HUD canvases. The status bar canvas is left alone, because it is driven
    /// through StatusBarManager.
    /// </summary>
    void ClearCanvases()
    {
        m_LoadingCanvas.SetActive(false);
        m_PreGameCanvas.SetActive(false);
        m_PlayingCanvas.SetActive(false);
        m_PausedCanvas.SetActive(false);
        m_Falling.SetActive(false);
        m_ReplayCanvas.SetActive(false);

    }

    public void PlayerDied()
    {
        // Deaths during Replay are ignored.
        if (m_CurHUDState != HUDState.Replay)
        {
            SetState(HUDState.Falling);

            // Falling entry has already run by this point. BonkHeight is taken afterwards and is
            // read later when RIPD is entered.
            BonkHeight = GameManager.Instance.heightAttained;

            TerrainGeneration.Instance.OnGeorgeDeath();

            PowerTimerManager.Instance.ClearTimers();
            PowerTimerManager.Instance.KillInfectTimer();


            // The Ape popup needs Ape saved, Ape not yet used, and a height above 39.
            if (GameManager.saveData.FriendSaves[(int)Friend_Platform_Property.Buddy.Ape] && !HUDHandler.Instance.GetApeUsed() && GameManager.Instance.heightAttained > 39.0f)//Ape popup
            {
               HUDHandler.Instance.FriendPopupOn(Friend_Platform_Property.Buddy.Ape);
            }
        }

  
    }

    /// <summary>
    /// Pays a personal-best reward once per run. It pays only when the level has been played before
    /// in this time mode and the best height beats the saved one. The reward is the old record
    /// divided by 100, with a floor of 1: an old record of 250 pays 2 bugs, and 50 gives 0, which
    /// becomes 1.
    /// </summary>
    void NewRecordCheck()
    {

        if (!NewRecord)
        {
			if(GameManager.Instance.timeMode == GameManager.TimeMode.Day)
			{
				if(!GameManager.saveData.FirstPlayDay[(int)LevelManager.Instance.currentArt])
				{
					if (GameManager.Instance.BestHieghtAttained > GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight)
					{
						NewRecord = true;
						int earnings;
						earnings = ((int)GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight / 100);
						if(earnings < 1)
                        { 
                            earnings = 1;
                        }

                        GameManager.Instance.EarnBugs(earnings);

						NotificationManager.Instance.AddNotification(true, false, true, false, NotificationManager.Instance.AchievementImege, false, "Beat your pesonal Best!", string.Empty, earnings.ToString());

					}
				}
			}
			else if (GameManager.Instance.timeMode == GameManager.TimeMode.Night)
			{
				if(!GameManager.saveData.FirstPlayNight[(int)LevelManager.Instance.currentArt])
				{
                if (GameManager.Instance.BestHieghtAttained > GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight)
                {
                    NewRecord = true;
                    int earnings;
                    earnings = ((int)GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight / 100);
                    if (earnings < 1)
                    {
                        earnings = 1;
                    }

                    GameManager.Instance.EarnBugs(earnings);

                    NotificationManager.Instance.AddNotification(true, false, true, false, NotificationManager.Instance.AchievementImege, false, "Beat your pesonal Best!", string.Empty, earnings.ToString());

                }
				}
            }

        }
    }
    public void PauseButton()
    {
        SetState(HUDState.Paused);

        // Clears the swipe flag so a swipe in progress does not carry over the pause.
        InputManager.Instance.isSwipe = false;

    }

    public void ReplayButton(string btnType)
    {
        // The bug count is logged as a restart only when the player is still alive, which means
        // the run was abandoned.
        if(GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
        {
            GameManager.Instance.googleAnalytics.LogEvent("Game", "Bugs Collected", "Restart", (long)GameManager.Instance.bugsCollected);
        }
		TimeAtDeath = 0.0f;
		PositionAtDeath = Vector2.zero;
		VelocityAtDeath = Vector2.zero;
		// Puts the pre-game canvas back at the origin so a later Intro slide starts from x = 0
		// again.
		m_PreGameCanvas.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        GameManager.Instance.ResetGame();

        GameManager.Instance.googleAnalytics.LogEvent("Game", btnType, LevelManager.Instance.currentArt.ToString(), 0);



        GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.Stop();
		
    }
    public void ToMenuButton()
    {
        // These navigation buttons show the loading canvas, set which menu to open, then switch
        // the game to the menu state.
        SetState(HUDState.Loading);

        GameManager.Instance._MenuStateFallBack = MenuManager.MenuState.Main;
        GameManager.Instance.SetState(GameManager.GameState.Menu);


    }

    public void NavShopButton()
    {
        SetState(HUDState.Loading);

        GameManager.Instance._MenuStateFallBack = MenuManager.MenuState.Shop;
        GameManager.Instance.SetState(GameManager.GameState.Menu);

    }

    public void NavAchievementButton()
    {
        SetState(HUDState.Loading);

        GameManager.Instance._MenuStateFallBack = MenuManager.MenuState.Achievement;
        GameManager.Instance.SetState(GameManager.GameState.Menu);

    }

    public void NavBugShopButton()
    {
        // The app build goes to the bug shop only if the connection test passes. The web build
        // shows a download overlay instead.
        if (!GameManager.Instance.WebVersion)
        {
            if (GameManager.Instance.TestConnection(true))
            {
                SetState(HUDState.Loading);

                GameManager.Instance._MenuStateFallBack = MenuManager.MenuState.BugShop;
                GameManager.Instance.SetState(GameManager.GameState.Menu);
            }
        }
        else
        {
            NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.General, NotificationManager.Instance.DefaultImage, 0, "Download the app!", "Take George with you on Android and iOS","0", 1);
        }
    }
    
    public void SetRunning()
    {
        m_Running = true;
    }

    /// <summary>
    /// Called on PreGame entry to clear the per-run flags and the start time.
    /// </summary>
    public void Reset()
    {
        m_Running = false;
        NewRecord = false;
        m_TimeAtPlay = 0.0f;

    }

    public HUDState GetState()
    {
        return m_CurHUDState;
    }

    /// <summary>
    /// The result makes sense only after both ends are set. Before the first death of a run,
    /// TimeAtDeath is zero, or whatever ReplayButton left there.
    /// </summary>
    public float TimeOfRun()
    {

        return TimeAtDeath - m_TimeAtPlay;
    }

    public bool GetFirstPlay()
    {
        return m_FirstPlay;
    }

    /// <summary>
    /// Marks first play as done without passing through Playing.
    /// </summary>
    public void ResetFirstPlay()
    {
        m_FirstPlay = false;


    }

    //EMAIL
    public void SendReport(string tod, string bugs, string height, string time)
    {

        // The body joins the four arguments with " - ". SmtpClient.Send blocks and throws if
        // sending fails, and nothing here catches that.
        MailMessage message = new MailMessage(m_FromMail, m_ToMail);

        message.Subject = "Owie Owei Bug Report";

        message.Body = tod + " - " + bugs + " - " + height + " - " + time;

   

        SmtpClient client = new SmtpClient("smtp.cogeco.ca");

        client.Send(message);
        

    }
}
