/*
 * Shows a single shop promotion. ShopAdManager fills it through Init and opens it. Buy then acts
 * on the stored ad type: power and costume ads close the overlay and open the matching shop on the
 * pre-game screen, and IAP ads go to the bug shop through HUDManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopAdObject : MonoBehaviour {


    /// <summary>
    /// Init records this so that Buy knows which shop to open.
    /// </summary>
    private ShopAdManager.AdType m_Type;

    [SerializeField]
    private Text m_Title;
    [SerializeField]
    private Text m_HeadLine;
    [SerializeField]
    private Text m_Description;
    [SerializeField]   
    private Image m_Image;
    [SerializeField]
    private Text m_ConfirmButtonText;

    public void Init(ShopAdManager.ShopAd t_ad)
    {
        m_Type = t_ad.Type;
        m_Title.text = t_ad.Title;
        m_HeadLine.text = t_ad.Headline;
        m_Description.text = t_ad.Description;
        m_Image.sprite = t_ad.AdImage;
        m_ConfirmButtonText.text = t_ad.ConfirmButtonText;


    }

    public void Buy()
    {
        switch(m_Type)
        {
            case ShopAdManager.AdType.Power:

                CloseAd();
                // Level select is toggled before the power or costume shop is opened.
                PreGameScreenHandler.Instance.LevelSelectScreenToggle();
                PreGameScreenHandler.Instance.PowerShop();
                break;
            case ShopAdManager.AdType.Costumes:

                CloseAd();
                PreGameScreenHandler.Instance.LevelSelectScreenToggle();
                PreGameScreenHandler.Instance.CostumeShop();
                break;
            case ShopAdManager.AdType.IAP:

                // The IAP branch does not close the overlay itself. It relies on HUDManager's bug
                // shop navigation.
                HUDManager.Instance.NavBugShopButton();

                break;
            default:
                break;
        }


        
    }

    public void CloseAd()
    {
        ShopAdManager.Instance.ToggleAd(false);

    }
}
