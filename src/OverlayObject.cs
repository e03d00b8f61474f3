/*
 * Drives one pop-up overlay whose Type decides which panels Start shows, what Update refreshes and
 * which purchase path BuyButton takes. Prices and art come from PowerUpManager.ShopListings at
 * ListingIndex, and friend bundles of 5, 15 and 30 runs are priced from Cost, Cost16Off and
 * Cost33Off, the same totals SetFriendBuyText prints. The single free friend comes from a
 * Chartboost rewarded video: Start caches it, BuyButton shows it, and the completion event grants
 * the item and pauses time. ExitmButton destroys NotificationManager's current overlay and sets
 * time back to normal speed.
 */
using ChartboostSDK;

using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

using System;

public class OverlayObject : MonoBehaviour 
{
    /// <summary>
    /// Each value has its own case in Start, Update and BuyButton, so a new value gets no panels or
    /// purchase behaviour until those switches handle it.
    /// </summary>
    public enum OverlayType { ShopItem, ShopFriend, Achievement, InGameFriend, InGameFriendBuy, LevelLocked, InGameShop, General };
    public OverlayType Type;

    public Text Title;
    public Text Message;
    public Text RewardCost;
    public GameObject RewardArea;

    #region General

    [SerializeField] private GameObject m_PromoLogos;
    [SerializeField] private GameObject m_ShopInfo;
    public Text UpperDesriptionArea;
    public Image ItemIcon;
    public GameObject Button;
    /// <summary>
    /// Index into PowerUpManager.Instance.ShopListings for the item shown; the shop and friend
    /// cases read it, so it must be set before Start runs and must be in range.
    /// </summary>
    public int ListingIndex;
    public GameObject ProgressMeter;
    public Image CompletionImage;
    [SerializeField] private GameObject m_MiniArtArea;
    public Image MiniArt;
    public Text CompletionPercent;
    [SerializeField] private GameObject m_NormalOverlay;
    [SerializeField] private GameObject m_FriendOverlay;

    /// <summary>
    /// Per-unit bug price of the bundle chosen in the last BuyButton call; zero for the free video
    /// option.
    /// </summary>
    private int m_Price;

	void Start () 
    {
        // Every case sets ProgressMeter, RewardArea, Button and both overlay panels explicitly, so
        // their visibility in the prefab does not matter; the other panels are touched by only
        // some cases.
        switch(Type)
        {
            case OverlayType.ShopItem:
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(true);
                Button.gameObject.SetActive(true);
                m_ShopInfo.SetActive(true);
                m_NormalOverlay.SetActive(true);
                m_FriendOverlay.SetActive(false);
                // Only the description and icon come from the listing here; BuyButton later parses
                // RewardCost.text, so that text must hold an integer by then.
                UpperDesriptionArea.text = PowerUpManager.Instance.ShopListings[ListingIndex].Description;
                ItemIcon.sprite = PowerUpManager.Instance.ShopListings[ListingIndex].Art;
                break;
            case OverlayType.ShopFriend:
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(false);
                Button.gameObject.SetActive(false);
                m_NormalOverlay.SetActive(false);
                m_FriendOverlay.SetActive(true);
                SetFriendBuyText();
                break;
            case OverlayType.Achievement:
                ProgressMeter.gameObject.SetActive(true);
                RewardArea.gameObject.SetActive(true);
                Button.gameObject.SetActive(false);
                m_NormalOverlay.SetActive(true);
                m_FriendOverlay.SetActive(false);
                break;
            case OverlayType.InGameFriend:
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(false);
                Button.gameObject.SetActive(false);
                m_NormalOverlay.SetActive(true);
                m_FriendOverlay.SetActive(false);
                m_MiniArtArea.SetActive(true);
                break;
            case OverlayType.InGameFriendBuy:
                // Preloads a rewarded video so one is ready when the free option in BuyButton asks
                // to show it.
                Chartboost.cacheRewardedVideo(CBLocation.Default);
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(true);
                Button.gameObject.SetActive(true);
                m_NormalOverlay.SetActive(false);
                m_FriendOverlay.SetActive(true);
                // Picks the mask message: the web build gets an app-only notice; otherwise a
                // countdown when no freebie is available and TestConnection(false) returns true;
                // any other case shows the offline notice. From the next frame on, Update may
                // replace or hide this mask.
                if(GameManager.Instance.WebVersion)
                {
                    m_Mask.SetActive(true);
                    m_MaskText.text = "Available on the\nOwie Owie mobile app!";
                }
                else if(!PowerUpManager.Instance.FreebieAvailable() && GameManager.Instance.TestConnection(false))
                {
                    m_Mask.SetActive(true);
                    m_MaskText.text = PowerUpManager.Instance.TimeSinceLastFreebie();
                }
                else
                {
                    m_Mask.SetActive(true);
                    m_MaskText.text = "Offline!\nCheck your connection settings.";
                }
                // Runs after the mask is set; Title.text must already hold the item name, as it is
                // copied into every bundle label.
                SetFriendBuyText();
                break;
            case OverlayType.LevelLocked:
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(true);
                Button.gameObject.SetActive(true);
                m_NormalOverlay.SetActive(true);
                m_FriendOverlay.SetActive(false);
                break;
            case OverlayType.InGameShop:
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(true);
                Button.gameObject.SetActive(true);
                m_ShopInfo.SetActive(true);
                m_NormalOverlay.SetActive(true);
                m_FriendOverlay.SetActive(false);
                UpperDesriptionArea.text = PowerUpManager.Instance.ShopListings[ListingIndex].Description;
                ItemIcon.sprite = PowerUpManager.Instance.ShopListings[ListingIndex].Art;
                break;
            case OverlayType.General:
                m_PromoLogos.SetActive(true);
                ProgressMeter.gameObject.SetActive(false);
                RewardArea.gameObject.SetActive(false);
                Button.gameObject.SetActive(false);
                m_NormalOverlay.SetActive(true);
                m_FriendOverlay.SetActive(false);
                m_MiniArtArea.SetActive(false);
                break;
        }        
	}

    /// <summary>
    /// Only InGameFriendBuy does per-frame work; every other case is empty.
    /// </summary>
    void Update()
    {
        switch(Type)
        {
            case OverlayType.ShopItem:
                break;
            case OverlayType.ShopFriend:
                break;
            case OverlayType.Achievement:
                break;
            case OverlayType.InGameFriend:
                break;
            case OverlayType.InGameFriendBuy:
                // Outside the web build the mask follows freebie availability each frame: while
                // none is available it shows the live countdown, and once one is, it is hidden.
                // The activeSelf check avoids calling SetActive(false) every frame after it is
                // hidden.
                if (!GameManager.Instance.WebVersion)
                {
                    if (!PowerUpManager.Instance.FreebieAvailable())
                    {
                        m_Mask.SetActive(true);
                        m_MaskText.text = "Time until next freebie: \n" + PowerUpManager.Instance.TimeSinceLastFreebie();
                    }
                    else if (m_Mask.activeSelf)
                    {
                        m_Mask.SetActive(false);
                    }
                }
                break;
            case OverlayType.LevelLocked:
                break;
            case OverlayType.InGameShop:
                break;
            case OverlayType.General:
                break;
        }        
    }

    /// <summary>
    /// Does nothing when NotificationManager has no current overlay. Unity defers Destroy to the
    /// end of the frame, so the calls after it still run. Outside the menu state it clears the
    /// swipe flag and restarts the HUD timer, and in every state it resets Time.timeScale to 1,
    /// undoing the pause set when a rewarded video completes.
    /// </summary>
    public void ExitmButton()
    {
        if(NotificationManager.Instance.CurrentOverlay != null)
        {
            Destroy(NotificationManager.Instance.CurrentOverlay);
            SoundManager.Instance.DynamicSourceMute(true);
            if(GameManager.Instance.GetState() != GameManager.GameState.Menu)
            {
                InputManager.Instance.isSwipe = false;
                HUDHandler.Instance.StartTimer();
            }
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// quantity only matters for InGameFriendBuy, where it is the number of runs bought; the other
    /// types ignore it.
    /// </summary>
    public void BuyButton(int quantity)
    {
        switch(Type)
        {
            case OverlayType.ShopItem:
                // Compares the bugs held with the displayed cost; RewardCost.text must hold a
                // plain integer, since int.Parse throws otherwise. This branch spends no bugs
                // itself.
                if(GameManager.Instance.TotalBugs >= int.Parse(RewardCost.text))
                {
                    Destroy(NotificationManager.Instance.CurrentOverlay);
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "buy");
                    ShopMenuHandler.Instance.PurchaseOrUndo(true);
                    StatusBarHandler.Instance.TopIndicatorUpdates();
                }
                else
                {
                    NotificationManager.Instance.AddBugNotification("OOps!", "Earn or purchase more bugs to purchase this item");
                }
                break;
            case OverlayType.ShopFriend:
                break;
            case OverlayType.Achievement:
                break;
            case OverlayType.InGameFriend:
                break;
            case OverlayType.InGameFriendBuy:
                // A quantity of 1 is the free run: its price is zero and a rewarded video is
                // shown, and the item is granted later by didCompleteRewardedVideo, not below.
                // Quantities 5, 15 and 30 take their per-unit price from Cost, Cost16Off and
                // Cost33Off.
                if (quantity == 1)
                {
                    m_Price = 0;
                    Chartboost.showRewardedVideo(CBLocation.Default);
                }
                else if (quantity == 5)
                {
                    m_Price = PowerUpManager.Instance.ShopListings[ListingIndex].Cost;
                }
                else if (quantity == 15)
                {
                    m_Price = PowerUpManager.Instance.ShopListings[ListingIndex].Cost16Off;
                }
                else if (quantity == 30)
                {
                    m_Price = PowerUpManager.Instance.ShopListings[ListingIndex].Cost33Off;
                }
                // The quantity > 1 guard keeps the free option out of the paid path. The check
                // uses the full total: with Cost 10 and quantity 5 it needs 50 bugs, and the loop
                // then adds one temporary power and spends 10 bugs on each of its five passes.
                if(quantity > 1 && GameManager.Instance.TotalBugs >= m_Price * quantity)
                {
                    GameManager.Instance.googleAnalytics.LogEvent("Shop", "Friend purchased", PowerUpManager.Instance.ShopListings[ListingIndex].Literal, quantity);
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "buy");
                    for (int i = 0; i < quantity; i++)
                    {
                        PowerUpManager.Instance.AddTempPower(PowerUpManager.Instance.ShopListings[ListingIndex].Literal);
                        GameManager.Instance.SpendBugs(m_Price);
                    }

                    GameSaveSystem.Instance.SaveGame();

                    // In a game the four pre-game friend counters and the HUD are refreshed; in
                    // the menu only the first shop item whose title matches the selected item is
                    // updated.
                    if (GameManager.Instance.GetState() != GameManager.GameState.Menu)
                    {
                        PreGameScreenHandler.Instance.ApeButton.UpdateCounter();
                        PreGameScreenHandler.Instance.ShepButton.UpdateCounter();
                        PreGameScreenHandler.Instance.TookieButton.UpdateCounter();
                        PreGameScreenHandler.Instance.MagnoliaButton.UpdateCounter();
                        HUDHandler.Instance.UpdateFriends();
                        HUDHandler.Instance.StartTimer();
                        HUDHandler.Instance.ActivateFriendButton();
                    }
                    else
                    {
                        for (int j = 0; j < ShopMenuHandler.Instance.ShopItems.Count; j++ )
                        {
                            if(ShopMenuHandler.Instance.ShopItems[j].GetComponent<ShopItemObject>().Title.text == ShopMenuHandler.Instance.SelectedItem.Title)
                            {
                                ShopMenuHandler.Instance.ShopItems[j].GetComponent<ShopItemObject>().UpdateCounter();
                                break;
                            }
                        }
                    }
                    ExitmButton();
                }
                else if (quantity > 1)
                {
                    if (GameManager.Instance.GetState() != GameManager.GameState.Menu) HUDHandler.Instance.ResetPopup();
                    NotificationManager.Instance.AddBugNotification("OOps!", "Earn or purchase more bugs to purchase this item");
                    ExitmButton();
                }
                break;
            case OverlayType.LevelLocked:
                // A level can be bought only when the bugs cover the cost and the selected level
                // number equals LevelsUnlocked, so only the next level in order can be bought. The
                // selected level comes from LevelSelectHandler in the "Game" scene and from
                // MainMenuHandler otherwise. Example: LevelsUnlocked 2 and selected level 2 pass,
                // and LevelsUnlocked becomes 3 below.
                if (GameManager.Instance.TotalBugs >= int.Parse(RewardCost.text) && 
                    (int)(Application.loadedLevelName == "Game" ? 
                    LevelSelectHandler.Instance.SelectedLevelButton.Level : MainMenuHandler.Instance.SelectedLevel.level) == LevelManager.Instance.LevelsUnlocked)
                {
                    Destroy(NotificationManager.Instance.CurrentOverlay);
                    GameManager.Instance.SpendBugs(int.Parse(RewardCost.text));
                    LevelManager.Instance.LevelsUnlocked++;
                    if(Application.loadedLevelName == "Menu")
                    {
                        GameManager.Instance.googleAnalytics.LogEvent("Shop", "Level purchased", MainMenuHandler.Instance.SelectedLevel.level.ToString(), long.Parse(RewardCost.text));
                        MainMenuHandler.Instance.SelectedLevel.Unlock();
                    }
                    else
                    {
                        GameManager.Instance.googleAnalytics.LogEvent("Shop", "Level purchased", LevelSelectHandler.Instance.SelectedLevelButton.Level.ToString(), long.Parse(RewardCost.text));
                        LevelSelectHandler.Instance.SelectedLevelButton.Unlock();
                    }
                    // The raised count is copied into saveData before SaveGame so the unlock
                    // persists.
                    GameManager.saveData.LevelsUnlocked = LevelManager.Instance.LevelsUnlocked;
                    GameSaveSystem.Instance.SaveGame();
                    // All three level achievements are reported after each unlock, whichever level
                    // was bought.
                    AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Level2);
                    AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Level3);
                    AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Level4);
                }
                else
                {
                    // When the selected level is not the next one, the notice names the level
                    // before it as (LevelManager.LevelArt)(level - 1); a selected level 4 names
                    // the LevelArt value 3.
                    if(((int)(Application.loadedLevelName == "Game" ? LevelSelectHandler.Instance.SelectedLevelButton.Level : MainMenuHandler.Instance.SelectedLevel.level)) != LevelManager.Instance.LevelsUnlocked)
                    {
                        NotificationManager.Instance.AddNotification(false, false, true, false, NotificationManager.Instance.LockedImage, false, 
                            "OOps!", "Unlock " + (LevelManager.LevelArt)((int)(Application.loadedLevelName == "Game" ? 
                            LevelSelectHandler.Instance.SelectedLevelButton.Level : MainMenuHandler.Instance.SelectedLevel.level) - 1) + " First.", "0");
                    }
                    else
                    {
                        NotificationManager.Instance.AddBugNotification("OOps!", "Earn or purchase more bugs to purchase this item");
                    }
                }
                break;
            case OverlayType.InGameShop:
                // Checks the selected item's Cost rather than RewardCost, and on success also sets
                // its pre-game button On and calls ToggleOffOthers.
                if (GameManager.Instance.TotalBugs >= PreGameShopHandler.Instance.SelectedItem.Cost)
                {
                    Destroy(NotificationManager.Instance.CurrentOverlay);
                    PreGameShopHandler.Instance.BuyPower(PreGameShopHandler.Instance.SelectedItem.Literal);
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "buy");
                    PreGameShopHandler.Instance.Save();
                    PreGameScreenHandler.Instance.SetGlows();
                    PreGameScreenHandler.Instance.GlowShopItems();
                    PreGameShopHandler.Instance.SelectedButton.SetState(PreGamePowerButton.ButtonState.On);
                    PreGameShopHandler.Instance.ToggleOffOthers();
                }
                else
                {
                    NotificationManager.Instance.AddNotification(false, false, true, false, NotificationManager.Instance.LockedImage, false,
                            "OOps!", "Earn more bugs to purchase this item", "0");
                }
                break;
            case OverlayType.General:
                break;
        }
    }

    #endregion

    #region Freebie

    [Header("Freebie")]
    public Text FreeTitle;
    public Text FreeMessage;
    public Text FreeCost;
    [SerializeField] private GameObject m_Mask;
    [SerializeField] private Text m_MaskText;
    [SerializeField] private GameObject m_ResumeArea;

    #endregion

    #region 1 Story info

    /// <summary>
    /// The Buy1, Buy3 and Buy9 fields show the 5, 15 and 30 run bundles, as SetFriendBuyText fills
    /// them.
    /// </summary>
    [Header("Buy 1 info")]
    public Text Buy1Title;
    public Text Buy1Message;
    public Text Buy1Cost;

    #endregion

    #region 3 Story info

    [Header("Buy 3 info")]
    public Text Buy3Title;
    public Text Buy3Message;
    public Text Buy3Cost;

    #endregion

    #region 9 Story info
    [Header("Buy 9 info")]
    public Text Buy9Title;
    public Text Buy9Message;
    public Text Buy9Cost;

    #endregion

    /// <summary>
    /// Fills the four friend options from Title.text and the listing at ListingIndex. Each bundle
    /// total is the per-unit price times the count, so a Cost16Off of 8 shows 8 * 15 = 120, the
    /// same amount BuyButton checks for quantity 15.
    /// </summary>
    private void SetFriendBuyText()
    {
        FreeTitle.text = Title.text;
        FreeMessage.text = "Get 1 Free " + Title.text;
        FreeCost.text = "view";

        Buy1Title.text = Title.text;
        Buy1Message.text = "Buy 5 runs worth of " + Title.text;
        Buy1Cost.text = ((PowerUpManager.Instance.ShopListings[ListingIndex].Cost * 5)).ToString();

        Buy3Title.text = Title.text;
        Buy3Message.text = "Buy 15 runs worth of " + Title.text + " and save 16%!";
        Buy3Cost.text = ((PowerUpManager.Instance.ShopListings[ListingIndex].Cost16Off * 15)).ToString();

        Buy9Title.text = Title.text;
        Buy9Message.text = "Buy 30 runs worth of " + Title.text + " and save 33%!";
        Buy9Cost.text = ((PowerUpManager.Instance.ShopListings[ListingIndex].Cost33Off * 30)).ToString();
    }

    #region Chartboost

    /// <summary>
    /// Chartboost.didCompleteRewardedVideo is a static event; subscribing only while enabled and
    /// removing the handler in OnDisable keeps disabled or destroyed overlays from receiving
    /// rewards.
    /// </summary>
    private void OnEnable()
    {
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    private void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    /// <summary>
    /// Grants exactly one temporary power for the listing and ignores location and reward.
    /// LastFreebie is set to local DateTime.Now before saving, so the countdown starts from this
    /// moment and persists.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        PowerUpManager.Instance.AddTempPower(PowerUpManager.Instance.ShopListings[ListingIndex].Literal);
        GameManager.saveData.LastFreebie = DateTime.Now;
        GameSaveSystem.Instance.SaveGame();
        if (GameManager.Instance.GetState() != GameManager.GameState.Menu)
        {
            PreGameScreenHandler.Instance.ApeButton.UpdateCounter();
            PreGameScreenHandler.Instance.ShepButton.UpdateCounter();
            PreGameScreenHandler.Instance.TookieButton.UpdateCounter();
            PreGameScreenHandler.Instance.MagnoliaButton.UpdateCounter();
            HUDHandler.Instance.UpdateFriends();
            HUDHandler.Instance.StartTimer();
            HUDHandler.Instance.ActivateFriendButton();
        }
        else
        {
            for (int j = 0; j < ShopMenuHandler.Instance.ShopItems.Count; j++)
            {
                if (ShopMenuHandler.Instance.ShopItems[j].GetComponent<ShopItemObject>().Title.text == ShopMenuHandler.Instance.SelectedItem.Title)
                {
                    ShopMenuHandler.Instance.ShopItems[j].GetComponent<ShopItemObject>().UpdateCounter();
                    break;
                }
            }
        }
        // Puts the countdown mask back when no further freebie is available yet.
        if (!PowerUpManager.Instance.FreebieAvailable())
        {
            m_Mask.SetActive(true);
            m_MaskText.text = PowerUpManager.Instance.TimeSinceLastFreebie();
        }
        // Pauses the game and shows the resume area; within this class, ExitmButton is what sets
        // Time.timeScale back to 1.
        Time.timeScale = 0f;
        m_ResumeArea.SetActive(true);
    }

    #endregion
}
