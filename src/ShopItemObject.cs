/*
 * Drives one shop entry for the listing at ItemIndex in PowerUpManager.ShopListings, filling its
 * texts, art and panels in Start. Non-Temp items show a price until owned and an on/off toggle
 * afterwards. Temp items show a counter and price only once their buddy is saved, and a lock
 * otherwise. Clicking toggles an owned item or opens a purchase popup. Toggling rewrites the
 * shared listing's On flag, updates PowerUpManager's powers or skin, and Save copies the flags
 * into GameManager.saveData and persists the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemObject : MonoBehaviour
{
    [HideInInspector]
    public int ItemIndex;
    private ShopItem.PowerType m_PowerUpType;
    private ShopItem.ItemSlot m_Slot;
    public Text Title;
    public string Literal;

    [SerializeField]
    private GameObject m_CostArea;
    [SerializeField]
    private Text m_Cost;

    [SerializeField]
    private GameObject m_ToggleArea;
    [SerializeField]
    private Text m_ToggleText;
    [SerializeField]
    private Color m_ToggleOffColor;

    [SerializeField]
    private GameObject m_Lock;

    [SerializeField]
    private GameObject m_CounterArea;
    [SerializeField]
    private Text m_CounterText;

    [SerializeField]
    private TextUnicode m_Overlay;
    [SerializeField]
    private Color m_OverlayColor;
    [SerializeField]
    private Color m_OverlayInUseColor;
    [HideInInspector]
    public bool InUse;

    [SerializeField]
    private Text m_Description;
    [SerializeField]
    private Image m_Art;
    private Sprite m_FullArt;
    [SerializeField]
    private Button m_Button;

    [HideInInspector]
    public bool Owned;

    private ShopItem m_Listing;

    // Use this for initialization
    void Start()
    {
        m_PowerUpType = PowerUpManager.Instance.ShopListings[ItemIndex].PowerUpType;
        m_Slot = PowerUpManager.Instance.ShopListings[ItemIndex].Slot;
        Title.text = PowerUpManager.Instance.ShopListings[ItemIndex].Title;
        Literal = PowerUpManager.Instance.ShopListings[ItemIndex].Literal;
        m_Cost.text = PowerUpManager.Instance.ShopListings[ItemIndex].Cost.ToString();
        m_Description.text = PowerUpManager.Instance.ShopListings[ItemIndex].Description;
        m_Art.sprite = PowerUpManager.Instance.ShopListings[ItemIndex].Art;
        m_FullArt = PowerUpManager.Instance.ShopListings[ItemIndex].FullArt;
        // Non-Temp items show the price until owned and the toggle afterwards; the lock and
        // counter never appear for them.
        if (m_PowerUpType != ShopItem.PowerType.Temp)
        {
            Owned = PowerUpManager.Instance.ShopListings[ItemIndex].Owned;
            InUse = PowerUpManager.Instance.ShopListings[ItemIndex].On;
            m_CostArea.SetActive(Owned ? false : true);
            m_ToggleArea.SetActive(Owned ? true : false);
            CheckToggle();
            m_Lock.SetActive(false);
            m_CounterArea.SetActive(false);

        }
        else
        {
            m_ToggleArea.SetActive(false);
            UpdateCounter();
            // Literal must equal a Friend_Platform_Property.Buddy name or Enum.Parse throws; that
            // name's numeric value indexes FriendSaves. A saved buddy brings up the counter and
            // price, otherwise the lock replaces the price.
            if (GameManager.saveData.FriendSaves[(int)System.Enum.Parse(typeof(Friend_Platform_Property.Buddy), Literal)])
            {
                m_CounterArea.SetActive(true);
                m_CostArea.SetActive(true);
                m_Lock.SetActive(false);
            }
            else
            {
                m_CostArea.SetActive(false);
                m_Lock.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjectClick()
    {
        // Owned non-Temp items toggle on click; every other unlocked click goes to SelectItem,
        // which acts only for items not yet owned.
        if (!m_Lock.activeSelf)
        {
            if (Owned && m_PowerUpType != ShopItem.PowerType.Temp)
            {
                ToggleButton();
            }
            else
            {
                SelectItem();
            }
        }
        else
        {
            // The buddy's numeric value is reused as a LevelManager.LevelArt to name the level, so
            // both enums must list matching entries in the same order.
            NotificationManager.Instance.AddNotification(false, false, true, false,
                NotificationManager.Instance.LockedImage, false, "OOps!",
                "You need to save " + Literal + " in the "
                + ((LevelManager.LevelArt)(int)System.Enum.Parse(typeof(Friend_Platform_Property.Buddy), Literal)).ToString()
                + " first.", "0");
        }
    }

    private void SelectItem()
    {
        ShopMenuHandler.Instance.SelectedItem = PowerUpManager.Instance.ShopListings[ItemIndex];
        // At most one queued notification, the front one, is destroyed and removed per selection.
        if (NotificationManager.Instance.Que.Count > 0)
        {
            Destroy(NotificationManager.Instance.Que[0]);
            NotificationManager.Instance.Que.RemoveAt(0);
        }

        if (!Owned)
        {
            // A Perma purchase is refused while active powers already equal the cap. Temp items
            // open the friend-buy overlay with a fixed message, and every other type opens the
            // shop overlay with the listing's PopUpMessage.
            if (m_PowerUpType == ShopItem.PowerType.Perma
                && PowerUpManager.Instance.CurrentUsedPowers == PowerUpManager.Instance.TotalPowers)
            {
                NotificationManager.Instance.AddNotification(false, false, true, false,
                    NotificationManager.Instance.LockedImage, false, "OOps!",
                    PowerUpManager.Instance.TotalPowers + " powers can be toggled on at a time.", "0");
            }
            else if (m_PowerUpType == ShopItem.PowerType.Temp)
            {
                NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.InGameFriendBuy,
                    m_FullArt, ItemIndex, Title.text, Title.text.ToString() + " will help you along the way.", m_Cost.text, 1.0f);
            }
            else
            {
                NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.ShopItem,
                    m_FullArt, ItemIndex, Title.text, PowerUpManager.Instance.ShopListings[ItemIndex].PopUpMessage, m_Cost.text, 1.0f);
            }
        }

    }


    public void ToggleButton()
    {
        // Perma: below the cap a click flips the state, at the cap it may only switch off, and
        // above the cap neither branch runs. Vanity flips freely, and Temp or Meta items do
        // nothing.
        if (m_PowerUpType == ShopItem.PowerType.Perma)
        {
            if (PowerUpManager.Instance.CurrentUsedPowers < PowerUpManager.Instance.TotalPowers)
            {
                InUse = !InUse;
                PowerUpManager.Instance.ShopListings[ItemIndex].On = InUse;
                CheckToggle();
                SwapItems(InUse, Literal);
                Save();
            }
            else if (PowerUpManager.Instance.CurrentUsedPowers == PowerUpManager.Instance.TotalPowers)
            {
                if (InUse)
                {
                    InUse = !InUse;
                    PowerUpManager.Instance.ShopListings[ItemIndex].On = InUse;
                    CheckToggle();
                    SwapItems(InUse, Literal);
                    Save();
                }
                else
                {
                    NotificationManager.Instance.AddNotification(false, false, true, false,
                        NotificationManager.Instance.LockedImage, false, "OOps!",
                        "Only " + PowerUpManager.Instance.TotalPowers + " powers can be toggled on at a time.", "0");
                }
            }
        }
        else if (m_PowerUpType == ShopItem.PowerType.Vanity)
        {
            InUse = !InUse;
            PowerUpManager.Instance.ShopListings[ItemIndex].On = InUse;
            CheckToggle();
            SwapItems(InUse, Literal);
            Save();
        }
    }

    /// <summary>
    /// Besides restyling the toggle, this writes InUse back to the shared listing, so the two agree
    /// even when InUse was set from outside, as ToggleOffOthers does.
    /// </summary>
    public void CheckToggle()
    {
        if (!InUse)
        {
            m_ToggleText.color = m_ToggleOffColor;
            m_ToggleText.text = "Off";
            m_Overlay.color = m_OverlayColor;
        }
        else
        {
            m_ToggleText.color = Color.white;
            m_ToggleText.text = "On";
            m_Overlay.color = m_OverlayInUseColor;
        }


        PowerUpManager.Instance.ShopListings[ItemIndex].On = InUse;
    }

    private void SwapItems(bool addRemove, string name)
    {
        // Vanity items change only the Head or Body skin slot; any other slot falls through the
        // switch. Turning one on first switches off every other entry in that slot, so each slot
        // holds one item.
        if (m_PowerUpType == ShopItem.PowerType.Vanity)
        {
            switch (m_Slot)
            {
                case ShopItem.ItemSlot.Head:
                    if (addRemove)
                    {
                        ToggleOffOthers();
                        PowerUpManager.Instance.AddVanity(name);
                        PowerUpManager.Instance.Skin.Head = name;
                    }
                    else
                    {
                        PowerUpManager.Instance.RemoveVanity(name);
                        PowerUpManager.Instance.Skin.Head = string.Empty;
                    }
                    break;
                case ShopItem.ItemSlot.Body:
                    if (addRemove)
                    {
                        ToggleOffOthers();
                        PowerUpManager.Instance.AddVanity(name);
                        PowerUpManager.Instance.Skin.Body = name;
                    }
                    else
                    {
                        PowerUpManager.Instance.RemoveVanity(name);
                        PowerUpManager.Instance.Skin.Body = string.Empty;
                    }
                    break;
            }

            return;
        }



        // Perma items add or remove their power by Literal; any other type changes nothing.
        if (m_PowerUpType == ShopItem.PowerType.Perma)
        {
            if (addRemove)
            {
                PowerUpManager.Instance.AddPermPower(name);
            }
            else
            {
                PowerUpManager.Instance.RemovePermaPower(name);
            }
        }
    }

    public void ToggleOffOthers()
    {
        // Matches on slot alone, not type, and clears and saves each match whether or not it was
        // on. m_Slot is filled only in Start, so an entry whose Start hasn't run reports the
        // default Power slot.
        for (int i = 0; i < ShopMenuHandler.Instance.ShopItems.Count; i++)
        {
            if (ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().Literal != Literal &&
                ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().GetVanitySlot() == m_Slot)
            {
                ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().InUse = false;
                PowerUpManager.Instance.ShopListings[ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().ItemIndex].On = false;
                PowerUpManager.Instance.RemoveVanity(ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().Literal);
                ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().CheckToggle();
                ShopMenuHandler.Instance.ShopItems[i].GetComponent<ShopItemObject>().Save();
            }
        }
    }


    public void ToggleOwned()
    {
        // Temp items are never marked owned, yet Save still runs for them.
        if (m_PowerUpType != ShopItem.PowerType.Temp)
        {
            Owned = !Owned;
            PowerUpManager.Instance.ShopListings[ItemIndex].Owned = Owned;
            OwnedCheck();
        }

        Save();
    }

    public void OwnedCheck()
    {

        // Reads ownership from the listing rather than the Owned field; Temp items always show the
        // price.
        if (!PowerUpManager.Instance.ShopListings[ItemIndex].Owned || m_PowerUpType == ShopItem.PowerType.Temp)
        {
            m_CostArea.SetActive(true);
            m_ToggleArea.SetActive(false);
        }
        else
        {
            m_CostArea.SetActive(false);
            m_ToggleArea.SetActive(true);
        }

        CheckToggle();
    }
    public void Save()
    {
        // Writes this entry's flags at ItemIndex, copies the active-power count and then persists
        // the whole save, so every toggle triggers one full save.
        GameManager.saveData.ItemsOwned[ItemIndex] = Owned;
        GameManager.saveData.ItemsOn[ItemIndex] = InUse;
        GameManager.saveData.PowersOn = PowerUpManager.Instance.CurrentUsedPowers;
        GameSaveSystem.Instance.SaveGame();
    }

    public ShopItem.PowerType GetPowerType()
    {
        return m_PowerUpType;
    }

    public ShopItem.ItemSlot GetVanitySlot()
    {
        return m_Slot;
    }

    public void UpdateCounter()
    {
        // TempPowerCounts is indexed by the Buddy value of Literal, as in Start; a name outside
        // the enum throws.
        m_CounterText.text = PowerUpManager.Instance.TempPowerCounts[(int)System.Enum.Parse(typeof(Friend_Platform_Property.Buddy), Literal)].ToString();
    }

    private void GetListing()
    {
        // Linear search that keeps the first listing whose Literal matches; when nothing matches,
        // m_Listing keeps its previous value.
        for (int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++)
        {
            if (PowerUpManager.Instance.ShopListings[i].Literal == Literal)
            {
                m_Listing = PowerUpManager.Instance.ShopListings[i];
                break;
            }
        }
    }
}
