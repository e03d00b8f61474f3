/*
 * Runs the menu status bar as a single scene-wide instance. The Home, Shop, Trophy and Bug Shop
 * buttons switch MenuManager's state. The pressed button is disabled and all the others are
 * enabled again, so the current page's button can't be pressed again. The bar also toggles
 * day/night mode, shows or hides the bottom overhang through its CanvasGroup, and refreshes the
 * counters for affordable shop items, achievement progress and total bugs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusBarHandler : MonoBehaviour
{
    static StatusBarHandler instance = null;

    //Status == InGame Buttons
    [SerializeField]
    Button m_HomeButton;
    [SerializeField]
    Button m_ShopButton;
    [SerializeField]
    Button m_TrophyButton;
    [SerializeField]
    Button m_BugShopButton;
    [SerializeField]
    Button m_OptionsButton;

    [SerializeField]
    Text m_TrophyIndicator;

    [SerializeField]
    Text m_ShopIndicator;

    [SerializeField]
    Text m_TotalBugCount;

    [SerializeField]
    TextUnicode m_TimeToggleIcon;
    public string DayIcon;
    public string NightIcon;

    [SerializeField]
    GameObject m_TopOverhang;

    [SerializeField]
    GameObject m_BotOverhang;

    [SerializeField]
    public GameObject ScrollIndicator;

    public static StatusBarHandler Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // A later copy destroys itself, so Instance stays with the first handler that woke.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }

    private void Start()
    {
        SetIcon();
        TopIndicatorUpdates();
    }

    //Status == InGame functions
    public void HomeButton()
    {
        MenuManager.Instance.SetState(MenuManager.MenuState.Main);
        // Every button is enabled again before the current one is disabled, so the order of these
        // two steps matters.
        InteractableSanatization();
        m_HomeButton.interactable = false;
        ScrollIndicator.SetActive(false);
    }
    public void ShopButton()
    {
        MenuManager.Instance.SetState(MenuManager.MenuState.Shop);
        InteractableSanatization();
        m_ShopButton.interactable = false;
    }
    public void AchievementButton()
    {
        MenuManager.Instance.SetState(MenuManager.MenuState.Achievement);
        InteractableSanatization();
        m_TrophyButton.interactable = false;
    }
    public void BugsButton()
    {
        // The bug shop opens only in the non-web build and only after a passing connection test.
        // The web build shows a download overlay instead.
        if (!GameManager.Instance.WebVersion)
        {
            if (GameManager.Instance.TestConnection(true))
            {
                MenuManager.Instance.SetState(MenuManager.MenuState.BugShop);
                InteractableSanatization();
                m_BugShopButton.interactable = false;
            }
        }
            else
            {
                NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.General, NotificationManager.Instance.DefaultImage, 0, "Download the app!", "Take George with you on Android and iOS", "0", 1f);
            }
    }
    public void OptionsButton()
    {
        MenuManager.Instance.OptionsButton();
    }
    public void OwieButton()
    {
        InteractableSanatization();
    }



    void InteractableSanatization()
    {
        m_HomeButton.interactable = true;
        m_ShopButton.interactable = true;
        m_TrophyButton.interactable = true;
        m_BugShopButton.interactable = true;
    }

    public void ToggleTimeMode()
    {
        // The mode is logged before it flips, so the event records the mode that was left.
        GameManager.Instance.googleAnalytics.LogEvent("Options", "TimeMode",  GameManager.Instance.timeMode.ToString() , 0);
        switch (GameManager.Instance.timeMode)
        {
            case GameManager.TimeMode.Day:
                GameManager.Instance.timeMode = GameManager.TimeMode.Night;
                GameManager.Instance.TimeModeChange();
                // The icon shows the mode that a tap would switch to: Day mode shows NightIcon and
                // Night mode shows DayIcon. SetIcon follows the same rule.
                m_TimeToggleIcon.text = DayIcon;
                break;
            case GameManager.TimeMode.Night:
                GameManager.Instance.timeMode = GameManager.TimeMode.Day;
                GameManager.Instance.TimeModeChange();
                m_TimeToggleIcon.text = NightIcon;
                break;
        }
    }

    void SetIcon()
    {
        if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
        {
            m_TimeToggleIcon.text = NightIcon;
        }
        else
        {
            m_TimeToggleIcon.text = DayIcon;
        }
    }

    /// <summary>
    /// Alpha, interactable and blocksRaycasts are set together, so the overhang is either fully
    /// visible and clickable or invisible and lets clicks through.
    /// </summary>
    public void leavesOn()
    {
        m_BotOverhang.GetComponent<CanvasGroup>().alpha = 1;
        m_BotOverhang.GetComponent<CanvasGroup>().interactable = true;
        m_BotOverhang.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void leavesOff()
    {
        m_BotOverhang.GetComponent<CanvasGroup>().alpha = 0;
        m_BotOverhang.GetComponent<CanvasGroup>().interactable = false;
        m_BotOverhang.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
    public void TopIndicatorUpdates()
    {
        int shops = 0;

        // Counts unowned listings with a positive cost that the player can afford, where the cost
        // must be strictly less than TotalBugs. Temp items need five times their cost. For
        // example, with 150 bugs a temp item costing 20 counts (100 < 150), but with 90 bugs it
        // does not.
        for (int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++)
        {
            if (!PowerUpManager.Instance.ShopListings[i].Owned)
            {
                if (PowerUpManager.Instance.ShopListings[i].PowerUpType != ShopItem.PowerType.Temp)
                {
                    if (PowerUpManager.Instance.ShopListings[i].Cost > 0 && PowerUpManager.Instance.ShopListings[i].Cost < GameManager.Instance.TotalBugs)
                        shops++;
                }
                else
                {
                    if (PowerUpManager.Instance.ShopListings[i].Cost > 0 && (PowerUpManager.Instance.ShopListings[i].Cost * 5) < GameManager.Instance.TotalBugs)
                        shops++;
                }
            }

        }

        // The whole badge, which is the indicator's parent, is hidden when the count is zero,
        // rather than showing "0".
        if (shops == 0)
        {
            m_ShopIndicator.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_ShopIndicator.transform.parent.gameObject.SetActive(true);
            m_ShopIndicator.text = shops.ToString();
        }

        m_TrophyIndicator.text = AchievementMonitor.Instance.TotalProgress().ToString();

        m_TotalBugCount.text = GameManager.Instance.TotalBugs.ToString();
    }
}
