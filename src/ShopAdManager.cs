/*
 * Chooses between an interstitial ad and an in-game shop promotion at the end of plays. GenerateAd
 * counts calls and acts only once the counter reaches m_PlaysBetweenAds. Then it either shows a
 * third-party interstitial or picks a random entry from m_ShopAds. RandomAd filters the pick by
 * type and platform before filling the ShopAdObject overlay and showing it. Whether an
 * interstitial is due is tracked in the saved NoAdPlays count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopAdManager : MonoBehaviour {

    /// <summary>
    /// One promotion as set up in the inspector. Name, Headline, Plat and Type decide whether
    /// RandomAd shows it.
    /// </summary>
    [System.Serializable]
    public struct ShopAd
    {
        public string Name;
        public Platform Plat;
        public AdType Type;
        public string Title;
        public string Headline;
        public string Description;
        public Sprite AdImage;
        public string ConfirmButtonText;

    }

    public enum Platform
    {
        WebOnly,
        MobileOnly,
        WebAndMobile,
        COUNT
    }
        
    public enum AdType
    {
        Power,
        Costumes,
        IAP,
        COUNT
    }

    private static ShopAdManager instance = null;
    public static ShopAdManager Instance
    {
        get
        {

            return instance;
        }
    }

    [SerializeField]
    private ShopAdObject m_ShopAdOverlay;
    [SerializeField]
    private GameObject m_OverlayGameObject;
    [SerializeField]
    private int m_PlaysBetweenAds = 4;
    /// <summary>
    /// Counts calls since the last ad decision.
    /// </summary>
    private int m_CurrentPlays = 0;
    [SerializeField]
    private List<ShopAd> m_ShopAds;
    private System.Random m_Rand;
    private RandomNumber m_Ferando;

    private ShopAd m_RandomAd;

    /// <summary>
    /// How many shop promotions NoAdPlays allows before an interstitial is shown instead.
    /// </summary>
    private int m_InitialNoAdShows = 1;

    void Awake()
    {

        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;


        m_Rand = new System.Random((int)System.DateTime.Now.Ticks);
        m_Ferando = new RandomNumber();
        m_Ferando.SetSeed((uint)System.DateTime.Now.Ticks);


    }

    /// <summary>
    /// With m_PlaysBetweenAds at 4, calls one through four only raise the counter to 4, and the
    /// fifth call resets it and decides. So a decision happens every fifth call.
    /// </summary>
    public void GenerateAd()
    {
        if (m_CurrentPlays == m_PlaysBetweenAds)
        {
            m_CurrentPlays = 0;

            

            if (GameManager.Instance.GetShouldPlayAds() && GameManager.Instance.TestConnection(false))
            {

                if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                {

                    // When ads are allowed and an interstitial is ready, NoAdPlays alternates the
                    // two. With the limit at 1, a decision shows a shop ad and sets NoAdPlays to
                    // 1. The next decision shows the interstitial and sets it back to 0.
                    if (NoAdsCheck())
                    {
                        GameManager.saveData.NoAdPlays += 1;
                        GameSaveSystem.Instance.SaveGame();
                        RandomAd();

                    }
                    else
                    {

                        GameManager.saveData.NoAdPlays = 0;
                        GameSaveSystem.Instance.SaveGame();

                        // The curtain is raised before the interstitial is shown.
                        LevelSelectHandler.Instance.ToggleCurtain(true);

                        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                    }
                    
                }
                else
                {
                    RandomAd();


                }
            }
            else
            {
                RandomAd();
            }
            
        }
        else
        {
            m_CurrentPlays += 1;
        }
    }

    private void RandomAd()
    {
        // The pick is uniform, because Next's upper bound is exclusive. An empty m_ShopAds throws
        // here.
        m_RandomAd = m_ShopAds[m_Rand.Next(0, m_ShopAds.Count)];

        if(m_RandomAd.Type == AdType.Power)
        {
            // A power ad is shown only if its headline names a permanent power the player does not
            // own.
            if(!CheckIfPowerOwned())
            {
                m_ShopAdOverlay.Init(m_RandomAd);
                ToggleAd(true);

            }
        }
        else
        {
            // In the app build, web-only ads are skipped, and so are "Fast Mode" ads when ads are
            // off. In the web build, mobile-only ads are skipped. A filtered pick shows nothing;
            // no other ad is tried.
            if (!GameManager.Instance.WebVersion && m_RandomAd.Plat != Platform.WebOnly)
            {
                if (m_RandomAd.Name.Contains("Fast Mode") && !GameManager.Instance.GetShouldPlayAds())
                {
                    return;
                }


                m_ShopAdOverlay.Init(m_RandomAd);
                ToggleAd(true);


            }
            else if (GameManager.Instance.WebVersion && m_RandomAd.Plat != Platform.MobileOnly)
            {
                m_ShopAdOverlay.Init(m_RandomAd);
                ToggleAd(true);
            }
        }
        
        

    }

    public void ToggleAd(bool t_toggle)
    {
        m_OverlayGameObject.SetActive(t_toggle);
    }

    /// <summary>
    /// Returns false as soon as an unowned permanent item's title appears in the chosen ad's
    /// headline. Otherwise it returns true.
    /// </summary>
    private bool CheckIfPowerOwned()
    {
        foreach (ShopItem item in PowerUpManager.Instance.ShopListings)
        {
            if (item.PowerUpType == ShopItem.PowerType.Perma)
            {
                if (!item.Owned)
                {
                    if (m_RandomAd.Headline.Contains(item.Title))
                    {
                        return false;

                    }
                }
            }
        }

        return true;
    }

    public bool NoAdsCheck()
    {

        return GameManager.saveData.NoAdPlays < m_InitialNoAdShows;

    }

    public List<ShopAd> GetAdList()
    {
        return m_ShopAds;

    }
}
