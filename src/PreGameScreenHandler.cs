/*
 * Runs the pre-game screen, which shows the level title and the best height and completion for the
 * current level and time mode. It also shows the equipped costume models, the power slot images,
 * glowing hints for affordable unowned shop items, and the play button's loading spinner. One
 * instance is kept as a singleton reachable through Instance. Start calls Init, and each frame
 * Update advances the glow cycles, spins the loading icon and recolours the power images.
 * PreGameCalls refreshes the screen before a round, and StartButton hands the chosen powers,
 * friends and skin to the player and terrain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PreGameScreenHandler : MonoBehaviour
{
    static PreGameScreenHandler instance = null;
    
    private void Awake()
    {
        // A later copy destroys its own GameObject and returns, so the first instance stays the
        // one Instance returns.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    public static PreGameScreenHandler Instance { get { return instance; } }

    //Level Info
    [SerializeField]
    private Text m_Title;
    /// <summary>
    /// Indexed by the integer value of the current LevelArt in SetBests, so it needs an entry for
    /// each level art that can be current.
    /// </summary>
    public List<int> LevelHeightGoals = new List<int>();
    float m_PrePlayTimer;

    //Bestiary Buttons
    [SerializeField]
    private Text m_HeightText;
    [SerializeField]
    private Text m_CompletionText;
    [SerializeField]
    private GameObject m_FriendButtons;
    public FriendButton ApeButton;
    public FriendButton ShepButton;
    public FriendButton TookieButton;
    public FriendButton MagnoliaButton;

    //Power Ups
    [SerializeField]
    private GameObject m_PowerShopOverlay;
    [SerializeField]
    private GameObject m_CostumeOverlay;

    //Top Right Cooostumes
    [SerializeField]
    private GameObject m_HatButtonContainer;
    [SerializeField]
    private GameObject m_ClothesButtonContainer;

    [SerializeField]
    private Image m_HeadImage;
    [SerializeField]
    private GameObject m_HeadButton;
    [SerializeField]
    private TextUnicode m_HeadOverlay;
    /// <summary>
    /// Set by SetGlows when no head item is shown and some unowned head item is affordable.
    /// PreGameCalls reads it together with m_BodyGlow to light the costume store button.
    /// </summary>
    bool m_HeadGlow;

    [SerializeField]
    private Image m_BodyImage;
    [SerializeField]
    private GameObject m_BodyButton;
    [SerializeField]
    private TextUnicode m_BodyOverlay;
    bool m_BodyGlow;

    [SerializeField]
    private UnityEngine.UI.Button m_CostumeStoreButton;

    //Power ups images
    [SerializeField]
    private Image[] m_PowerImages = new Image[3];
    [SerializeField]
    private GameObject[] m_PowerButtons = new GameObject[3];
    [SerializeField]
    private TextUnicode[] m_PowerOverlays = new TextUnicode[3];
    /// <summary>
    /// Any true entry makes GlowBehaviour apply the cycling colour to the bottom backing and arrow.
    /// </summary>
    [SerializeField]
    private bool[] m_PowerGlowBools = new bool[3];

    //Glows
    [SerializeField]
    private Color m_GlowFrom;
    [SerializeField]
    private Color m_GlowTo;
    [SerializeField]
    private Color m_DestinationColor;
    /// <summary>
    /// Multiplied by unscaled frame time to give the Lerp factor, so the glows keep moving even
    /// while Time.timeScale is zero.
    /// </summary>
    [SerializeField]
    private float m_GlowSpeed = 5f;
    
    
    //PlayButton passthrough
    [SerializeField]
    private GameObject m_PlayBacking;
    [SerializeField]
    private Button m_PlayButton;
    [SerializeField]
    private TextUnicode m_ButtonIcon;
    [SerializeField]
    private string m_PlayUnicode;
    [SerializeField]
    private string m_LoadingUnicode;
    bool m_IsLoading;

    //Screen toggling
    [SerializeField]
    private GameObject m_LevelSelectScreen;
    [SerializeField]
    private GameObject m_ComicPowerUpPopupObject;
    [SerializeField]
    private GameObject m_ComicCostumePopupObject;
    [SerializeField]
    private GameObject m_ComicAchievementPopupObject;

    [SerializeField]
    private Text m_TimeToggleIcon;

    //Hats
    [SerializeField]
    private GameObject[] Hats;

    GameObject m_CurHat;

    //Clothes
    [SerializeField]
    private GameObject[] Costumes;
    GameObject m_CurCostume;

    //Day/Night Toggle
    [SerializeField]
    private Color m_BottomGlowFrom;
    [SerializeField]
    private Color m_BottomGlowTo;
    [SerializeField]
    private Color m_BottomDestinationColor;
    [SerializeField]
    private UnityEngine.UI.Image m_BottomBacking;
    [SerializeField]
    private UnityEngine.UI.Image m_BottomBackingArrow;
    /// <summary>
    /// Filled in order by SetEquipedImages, one image per perma listing, so it needs at least as
    /// many entries as there are perma listings.
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Image[] m_BottomPowerImages = new UnityEngine.UI.Image[7];

    [SerializeField]
    private List<GlowThis> ShopButtonsToGlow = new List<GlowThis>();

	// Use this for initialization
	void Start ()
    {
        Init();
	}
	// Update is called once per frame
	void Update ()
    {
        GlowBehaviour();
        LoadingUpdate();
        SetEquipedImages();
	}

    public void StartButton()
    {
        // Does nothing unless the replay flag is set and the player is grounded. The flag is
        // cleared at the end, so further presses are ignored until something sets it again.
        if (GameManager.Instance.replayCoroutineDone && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Grounded)
        {
            // Terrain generation gets the current perma power list before the intro state starts.
            TerrainGeneration.Instance.permPowerUps = PowerUpManager.Instance.PermPowerUps;

            GameManager.Instance.googleAnalytics.LogEvent("Game", "Start", LevelManager.Instance.currentArt.ToString(), 0);

            GameManager.Instance._playerState.GetComponent<PlayerData>().animHandler.latchPoint = GameManager.Instance.groundLatch;

            HUDManager.Instance.SetState(HUDManager.HUDState.Intro);

            GameManager.Instance._playerState.GetComponent<PlayerData>().hip.SetActive(true);

            // Old friend objects are destroyed and the list is cleared before one friend is
            // spawned per active temporary buddy, so repeated starts do not stack them.
            foreach (GameObject buddy in GameManager.Instance._playerState.GetComponent<PlayerData>().buggyShep)
            {
                Destroy(buddy);
            }
            GameManager.Instance._playerState.GetComponent<PlayerData>().buggyShep.Clear();
            foreach (Friend_Platform_Property.Buddy bud in PowerUpManager.Instance.ActiveTemps)
            {
                GameManager.Instance._playerState.GetComponent<PlayerData>().SpawnFriend(bud);
            }

            // The skin's head and body names are applied to the player; a slot that Buy emptied is
            // passed as an empty string.
            GameManager.Instance._playerState.GetComponent<PlayerData>().EquipGeorge(PowerUpManager.Instance.Skin.Head, ShopItem.ItemSlot.Head);
            GameManager.Instance._playerState.GetComponent<PlayerData>().EquipGeorge(PowerUpManager.Instance.Skin.Body, ShopItem.ItemSlot.Body);

            GameManager.Instance.replayCoroutineDone = false;
        }
    }

    //main menu height/completion
    public void SetBests()
    {
        int i = 0;

        //fill out the level panel
        foreach (LevelManager.LevelArt art in System.Enum.GetValues(typeof(LevelManager.LevelArt)))
        {
            if (art == LevelManager.Instance.currentArt)
            {
                switch (GameManager.Instance.timeMode)
                {
                    case GameManager.TimeMode.Day:
                        m_HeightText.text = GameManager.saveData.LevelData[i].dHeight.ToString() + "'";
                        break;
                    case GameManager.TimeMode.Night:
                        m_HeightText.text = GameManager.saveData.LevelData[i].nHeight.ToString() + "'";
                        break;
                }
                break;
            }

            i++;
        }

        float completion = (AchievementMonitor.Instance.AParams.LevelCompletions[(int)LevelManager.Instance.currentArt] / LevelHeightGoals[(int)LevelManager.Instance.currentArt]);
        // Scaled to a percentage, capped at 100 and truncated. For example, 0.456 shows 45%, and
        // 1.37 shows 100%.
        m_CompletionText.text = ((int)((completion * 100) <= 100 ? (completion * 100) : 100)).ToString() + "%";
    }

    /// <summary>
    /// Each perma listing, in list order, colours the next bottom image white if it is on and gray
    /// if it is off. Other listings are skipped and use up no image. For example, the listings
    /// [perma on, vanity, perma off] make image 0 white and image 1 gray.
    /// </summary>
    public void SetEquipedImages()
    {
        int powerCount = 0;

        for (int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++)
        {
            if (PowerUpManager.Instance.ShopListings[i].PowerUpType == ShopItem.PowerType.Perma && PowerUpManager.Instance.ShopListings[i].On)
            {
                m_BottomPowerImages[powerCount].color = Color.white;
                powerCount++;
            }
            else if (PowerUpManager.Instance.ShopListings[i].PowerUpType == ShopItem.PowerType.Perma && !PowerUpManager.Instance.ShopListings[i].On)
            {
                m_BottomPowerImages[powerCount].color = Color.gray;
                powerCount++;
            }
        }
    }

    /// <summary>
    /// Shows the head, body and power buttons again, hides their images and clears the sprites.
    /// </summary>
    public void ResetEquipedImages()
    {
        m_HeadButton.SetActive(true);
        m_HeadImage.gameObject.SetActive(false);
        m_HeadImage.sprite = null;

        m_BodyButton.SetActive(true);
        m_BodyImage.gameObject.SetActive(false);
        m_BodyImage.sprite = null;

        for (int i = 0; i < m_PowerButtons.Length; i++)
        {
            m_PowerButtons[i].SetActive(true);
            m_PowerImages[i].gameObject.SetActive(false);
            m_PowerImages[i].sprite = null;
        }
    }

    public void SetGlows()
    {
        // All glow flags are cleared and the bottom backing is reset first, so each call
        // recomputes from scratch.
        m_HeadGlow = false;
        m_BodyGlow = false;
        System.Array.Clear(m_PowerGlowBools, 0, m_PowerGlowBools.Length);

        m_BottomBacking.color = m_BottomGlowFrom;
        m_BottomBackingArrow.color = m_BottomGlowFrom;

        // A slot glows when its image is hidden and at least one unowned listing of the matching
        // kind costs no more than TotalBugs. One affordable perma listing lights every free power
        // slot, not one slot per listing.
        for (int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++)
        {
            if (!m_HeadImage.gameObject.activeSelf && PowerUpManager.Instance.ShopListings[i].Slot == ShopItem.ItemSlot.Head
                && !PowerUpManager.Instance.ShopListings[i].Owned && PowerUpManager.Instance.ShopListings[i].Cost <= GameManager.Instance.TotalBugs)
            {
                m_HeadOverlay.color = m_GlowFrom;
                m_HeadGlow = true;
            }

            if (!m_BodyImage.gameObject.activeSelf && PowerUpManager.Instance.ShopListings[i].Slot == ShopItem.ItemSlot.Body
                && !PowerUpManager.Instance.ShopListings[i].Owned && PowerUpManager.Instance.ShopListings[i].Cost <= GameManager.Instance.TotalBugs)
            {
                m_BodyOverlay.color = m_GlowFrom;
                m_BodyGlow = true;
            }

            for (int j = 0; j < PowerUpManager.Instance.TotalPowers; j++)
            {
                if (!m_PowerImages[j].gameObject.activeSelf) 
                {
    				if (PowerUpManager.Instance.ShopListings[i].PowerUpType == ShopItem.PowerType.Perma 
                        && !PowerUpManager.Instance.ShopListings[i].Owned 
                        && PowerUpManager.Instance.ShopListings[i].Cost <= GameManager.Instance.TotalBugs)
                    {
                        m_PowerOverlays[j].color = m_GlowFrom;
                        m_PowerGlowBools[j] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame a colour moves a fraction of the way toward its destination. Once it is within 1%
    /// of the from-to distance, the destination flips to the other end, which gives a
    /// back-and-forth cycle. Two cycles are tracked: one reads the head overlay colour to flip
    /// m_DestinationColor, and the other drives the bottom backing.
    /// </summary>
    void GlowBehaviour()
    {
        Color newColor = Color.Lerp(m_HeadOverlay.color, m_DestinationColor, Time.unscaledDeltaTime * m_GlowSpeed);

        // For example, if GlowFrom and GlowTo are 1.0 apart as RGBA vectors, the flip happens once
        // the new colour is within 0.01 of the target.
        if (m_DestinationColor == m_GlowTo && Vector4.Distance(newColor, m_GlowTo) < Vector4.Distance(m_GlowFrom, m_GlowTo) * .01f)
        {
            m_DestinationColor = m_GlowFrom;
        }
        else if (m_DestinationColor == m_GlowFrom && Vector4.Distance(newColor, m_GlowFrom) < Vector4.Distance(m_GlowFrom, m_GlowTo) * .01f)
        {
            m_DestinationColor = m_GlowTo;
        }

        Color newEndColor = Color.Lerp(m_BottomBacking.color, m_BottomDestinationColor, Time.unscaledDeltaTime * m_GlowSpeed);

        if (m_BottomDestinationColor == m_BottomGlowTo && Vector4.Distance(newEndColor, m_BottomGlowTo) < Vector4.Distance(m_BottomGlowFrom, m_BottomGlowTo) * .01f)
        {
      
            m_BottomDestinationColor = m_BottomGlowFrom;
        }
        else if (m_BottomDestinationColor == m_BottomGlowFrom && Vector4.Distance(newEndColor, m_BottomGlowFrom) < Vector4.Distance(m_BottomGlowFrom, m_BottomGlowTo) * .01f)
        {
      
            m_BottomDestinationColor = m_BottomGlowTo;
        }

        bool showSetBack = false;

        foreach (bool b in m_PowerGlowBools)
        {
            if (b)
            {
                showSetBack = true;
            }
        }

        // The bottom backing and arrow take the new colour only while some power glow flag is set.
        // Otherwise they keep the colour SetGlows gave them.
        if (showSetBack)
        {
            m_BottomBacking.color = newEndColor;
            m_BottomBackingArrow.color = newEndColor;
        }
    }


    /// <summary>
    /// Resets the HUD friend-used flags and the bestiary buttons and counters, then recomputes the
    /// bests and glows. SetGlows must run before the costume store check below, because it sets
    /// m_HeadGlow and m_BodyGlow. Shop item glows are skipped on the first play.
    /// </summary>
    public void PreGameCalls()
    {
        HUDHandler.Instance.SetApeUsed(false);
        HUDHandler.Instance.SetMagUsed(false);

        //reset bestiary buttons
        ApeButton.Unlock();
        ShepButton.Unlock();
        Instance.TookieButton.Unlock();
        Instance.MagnoliaButton.Unlock();

        ApeButton.UpdateCounter();
        ShepButton.UpdateCounter();
        TookieButton.UpdateCounter();
        MagnoliaButton.UpdateCounter();

        //set powerup imagery
        SetBests();
        SetGlows();

        if (!HUDManager.Instance.GetFirstPlay())
        {
            GlowShopItems();
        }
        

        if (m_HeadGlow || m_BodyGlow)
        {
            m_CostumeStoreButton.GetComponent<GlowThis>().GlowOn();
        }
        else
        {
            m_CostumeStoreButton.GetComponent<GlowThis>().GlowOff();
        }

        GameManager.Instance.InitShopItems();

        HUDHandler.Instance.ToggleShepTookie();
    }

    /// <summary>
    /// Toggles the overlay and refreshes the shop glows on both opening and closing.
    /// </summary>
    public void PowerShop()
    {
        m_PowerShopOverlay.SetActive(!m_PowerShopOverlay.activeSelf);

        NotificationManager.Instance.ClearNotifications();

        GlowShopItems();
    }

    /// <summary>
    /// Like PowerShop, it toggles the overlay and refreshes the glows, and it also calls
    /// ToggleOffOthers on the shop handler.
    /// </summary>
    public void CostumeShop()
    {
        m_CostumeOverlay.SetActive(!m_CostumeOverlay.activeSelf);

        NotificationManager.Instance.ClearNotifications();

        GlowShopItems();
        PreGameShopHandler.Instance.ToggleOffOthers();
    }

    /// <summary>
    /// Both branches reset the icon's rotation, so the spinner starts upright and the play icon
    /// ends upright. Loading hides the backing and disables the button.
    /// </summary>
    public void SetLoading(bool loading)
    {
        if (loading)
        {
            m_PlayBacking.SetActive(false);
            m_ButtonIcon.text = m_LoadingUnicode;
            m_ButtonIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
            m_PlayButton.interactable = false;
            m_IsLoading = true;
        }
        else
        {
            m_PlayBacking.SetActive(true);
            m_ButtonIcon.text = m_PlayUnicode;
            m_ButtonIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
            m_PlayButton.interactable = true;
            m_IsLoading = false;
        }
    }

    void LoadingUpdate()
    {
        if (m_IsLoading)
        {
            // Rotates by one degree about the z axis each frame, so the spin speed follows the
            // frame rate.
            m_ButtonIcon.transform.Rotate(Vector3.forward);
        }
    }


    #region Pregame Nonsense

    /// <summary>
    /// HatMode and ClothingMode show one button container, hide the other, and call
    /// ToggleOffOthers.
    /// </summary>
    public void HatMode()
    {
        m_ClothesButtonContainer.SetActive(false);
        m_HatButtonContainer.SetActive(true);

        PreGameShopHandler.Instance.ToggleOffOthers();
    }

    public void ClothingMode()
    {
        m_HatButtonContainer.SetActive(false);
        m_ClothesButtonContainer.SetActive(true);

        PreGameShopHandler.Instance.ToggleOffOthers();
    }

    public void ComicPowerUpPopUp()
    {
        m_ComicPowerUpPopupObject.SetActive(!m_ComicPowerUpPopupObject.activeSelf);
    }

    public void ComicCostumePopUp()
    {
        m_ComicCostumePopupObject.SetActive(!m_ComicCostumePopupObject.activeSelf);
    }

    public void ComicAchievementPopUp()
    {
        m_ComicAchievementPopupObject.SetActive(!m_ComicAchievementPopupObject.activeSelf);
    }

    public void LevelSelectScreenToggle()
    {
        m_LevelSelectScreen.SetActive(!m_LevelSelectScreen.activeSelf);
    }

    /// <summary>
    /// The first glow target is set to GlowTo. The hat and costume start at index 0 so SetCostumes
    /// has a current object to hide, which means Hats and Costumes need their defaults in slot 0.
    /// </summary>
    public void Init()
    {
        m_Title.text = LevelManager.Instance.currentArt.ToString();

        SetBests();
        SetGlows();

        m_DestinationColor = m_GlowTo;

        m_CurHat = Hats[0];
        m_CurCostume = Costumes[0];

        SetCostumes();
    }

    public void GlowShopItems()
    {
        // SetPowerButtons runs before the loop. Each GlowThis in the list must sit on an object
        // that also has a PreGamePowerButton.
        PreGameShopHandler.Instance.SetPowerButtons();

        foreach (GlowThis item in ShopButtonsToGlow)
        {
            PreGamePowerButton pgButton = item.gameObject.GetComponent<PreGamePowerButton>();

            // Glows only for a listing that has a positive cost, is affordable and is not owned.
            // For example, cost 50 with 60 bugs and not owned glows, while a cost of 0 never
            // glows.
            if (pgButton.ShopListing.Cost > 0 && GameManager.Instance.TotalBugs >= pgButton.ShopListing.Cost && !pgButton.ShopListing.Owned)
            {                
                item.GlowOn();                
            }
            else
            {
                item.GlowOff();
            }
        }
    }

    public void ToggleDayNight()
    {
        // Flips between Day and Night, sets the toggle icon text and refreshes the best height for
        // the new mode. GameManager is then notified and the terrain is reset.
        if (GameManager.Instance.timeMode == GameManager.TimeMode.Night)
        {
            GameManager.Instance.timeMode = GameManager.TimeMode.Day;
            m_TimeToggleIcon.text = "M";
            SetBests();
        }
        else
        {
            GameManager.Instance.timeMode = GameManager.TimeMode.Night;
            m_TimeToggleIcon.text = "L";
            SetBests();
        }
        GameManager.Instance.TimeModeChange();
        TerrainGeneration.Instance.Reset();
    }

    /// <summary>
    /// Hides the current hat and costume, maps the skin's head and body names to array slots, then
    /// shows the new pair. Any unknown or empty name falls back to index 0. To cover every name,
    /// Hats needs 11 entries and Costumes needs 6.
    /// </summary>
    public void SetCostumes()
    {
        if (m_CurHat != null)
        {
            m_CurHat.SetActive(false);
        }
        if (m_CurCostume != null)
        {
            m_CurCostume.SetActive(false);
        }

        switch (PowerUpManager.Instance.Skin.Head)
        {
            case "Dundee":
                m_CurHat = Hats[1];
                break;
            case "ChefHat":
                m_CurHat = Hats[2];
                break;
            case "ClownHair":
                m_CurHat = Hats[3];
                break;
            case "ConstructionHat":
                m_CurHat = Hats[4];
                break;
            case "GrandmaHair":
                m_CurHat = Hats[5];
                break;
            case "TopHat":
                m_CurHat = Hats[6];
                break;
            case "Beak":
                m_CurHat = Hats[7];
                break;
            case "Pith":
                m_CurHat = Hats[8];
                break;
            case "Fool":
                m_CurHat = Hats[9];
                break;
            case "PlantHat":
                m_CurHat = Hats[10];
                break;
            default:
                m_CurHat = Hats[0];
                break;
        }

        switch (PowerUpManager.Instance.Skin.Body)
        {
            case "ChefJacket":
                m_CurCostume = Costumes[1];
                break;
            case "ClownCostume":
                m_CurCostume = Costumes[2];
                break;
            case "ConstructionClothes":
                m_CurCostume = Costumes[3];
                break;
            case "GrandmaClothes":
                m_CurCostume = Costumes[4];
                break;
            case "Tuxedo":
                m_CurCostume = Costumes[5];
                break;
            default:
                m_CurCostume = Costumes[0];
                break;
        }

        if (m_CurHat != null)
        {
            m_CurHat.SetActive(true);
        }
        if (m_CurCostume != null)
        {
            m_CurCostume.SetActive(true);
        }
    }

    #endregion
}
