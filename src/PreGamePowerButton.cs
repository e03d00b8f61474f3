/*
 * Drives one shop button on the pre-game screen through three states, Locked, Off and On, and
 * turns a click into the matching buy prompt, equip or unequip action. StateCheck picks the state
 * from the listing's Owned and On flags. SetState stores that state, and EnterState repaints the
 * lock, the overlay colour, the backing and the icon, then asks PreGameScreenHandler to refresh
 * the equipped images. Buy first records this button and its listing as the selection on
 * PreGameShopHandler. It then acts on the current state, writing the On flag both to this listing
 * and to PowerUpManager's list entry at the handler's selected index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreGamePowerButton : MonoBehaviour
{
    public enum ButtonState
    {
        On,
        Off,
        Locked
    }

    public Image Icon;
    [SerializeField]
    private Button m_Overlay;
    [SerializeField]
    private TextUnicode m_Backing;
    [SerializeField]
    private GameObject m_Lock;

    /// <summary>
    /// Must be assigned before StateCheck or Buy run, since both read its fields directly.
    /// </summary>
    public ShopItem ShopListing { get; set; }
    /// <summary>
    /// Passed to the shop overlay opened when a locked item is clicked.
    /// </summary>
    public int ItemIndex;

    /// <summary>
    /// Starts as Locked, but the visuals only follow once SetState runs, usually through
    /// StateCheck.
    /// </summary>
    private ButtonState m_CurrentState = ButtonState.Locked;

    void Update()
    {
        HandleState();
    }


    /// <summary>
    /// The writes to PowerUpManager.Instance.ShopListings use SelectedItemIndex, which is read
    /// after SetSelectedItem has been given this listing's Literal. So that index must point at the
    /// same item as ShopListing.
    /// </summary>
    public void Buy()
    {
        NotificationManager.Instance.ClearNotifications();

        PreGameShopHandler.Instance.SetSelectedItem(ShopListing.Literal);
        PreGameShopHandler.Instance.SelectedButton = this;

        switch (m_CurrentState)
        {
            case ButtonState.On:
                // Perma powers: turning one off removes it from the manager, saves, and moves to
                // Off.
                if (ShopListing.PowerUpType == ShopItem.PowerType.Perma)
                {
                    ShopListing.On = false;
                    PowerUpManager.Instance.ShopListings[PreGameShopHandler.Instance.SelectedItemIndex].On = false;
                    PowerUpManager.Instance.RemovePermaPower(ShopListing.Literal);
                    PreGameShopHandler.Instance.Save();
                    SetState(ButtonState.Off);
                }
                else
                {
                    // Vanity items: after removal, ToggleOffOthers runs and the skin slot matching
                    // this item is emptied. An item whose slot is neither Head nor Body leaves the
                    // skin as it is.
                    ShopListing.On = false;
                    PowerUpManager.Instance.ShopListings[PreGameShopHandler.Instance.SelectedItemIndex].On = false;
                    PowerUpManager.Instance.RemoveVanity(ShopListing.Literal);
                    PreGameShopHandler.Instance.ToggleOffOthers();
                    if (ShopListing.Slot == ShopItem.ItemSlot.Head)
                    {
                        PowerUpManager.Instance.Skin.Head = string.Empty;
                    }
                    else if (ShopListing.Slot == ShopItem.ItemSlot.Body)
                    {
                        PowerUpManager.Instance.Skin.Body = string.Empty;
                    }
                    PreGameShopHandler.Instance.Save();
                    SetState(ButtonState.Off);
                }
                break;
            case ButtonState.Off:
                if (ShopListing.PowerUpType == ShopItem.PowerType.Perma)
                {
                    // A perma power turns on only while the count in use is below TotalPowers. For
                    // example, with TotalPowers 3 and 3 in use, the click shows a notice quoting
                    // the limit of 3 instead.
                    if (PowerUpManager.Instance.CurrentUsedPowers < PowerUpManager.Instance.TotalPowers)
                    {
                        ShopListing.On = true;
                        PowerUpManager.Instance.ShopListings[PreGameShopHandler.Instance.SelectedItemIndex].On = true;
                        PowerUpManager.Instance.AddPermPower(ShopListing.Literal);
                        PreGameShopHandler.Instance.Save();
                        SetState(ButtonState.On);
                    }
                    else
                    {
                        NotificationManager.Instance.AddNotification(false, false, true, false, NotificationManager.Instance.LockedImage, false, "OOps!", "Only " + PowerUpManager.Instance.TotalPowers + " powers can be toggled on at a time.", "0");
                    }
                }
                else
                {
                    // Vanity items have no limit. The item's Literal becomes the head or body
                    // entry of the skin, replacing whatever was there.
                    ShopListing.On = true;
                    PowerUpManager.Instance.ShopListings[PreGameShopHandler.Instance.SelectedItemIndex].On = true;
                    PowerUpManager.Instance.AddVanity(ShopListing.Literal);
                    PreGameShopHandler.Instance.ToggleOffOthers();

                    if (ShopListing.Slot == ShopItem.ItemSlot.Head)
                    {
                        PowerUpManager.Instance.Skin.Head = ShopListing.Literal;
                    }
                    else if (ShopListing.Slot == ShopItem.ItemSlot.Body)
                    {
                        PowerUpManager.Instance.Skin.Body = ShopListing.Literal;
                    }

                    SetState(ButtonState.On);
                }
                break;
            case ButtonState.Locked:
                // Locked vanity items always open the in-game shop overlay, with the art, title,
                // message and cost as text. Locked powers open it only while a power slot is free;
                // otherwise the limit notice is shown.
                if (ShopListing.PowerUpType == ShopItem.PowerType.Vanity)
                {
                    NotificationManager.Instance.AddOverlay(
                        OverlayObject.OverlayType.InGameShop, 
                        ShopListing.FullArt, 
                        ItemIndex, 
                        ShopListing.Title, 
                        ShopListing.PopUpMessage, 
                        ShopListing.Cost.ToString(), 
                        1f
                    );
                }
                //HATS/SUITS are ABOVE
                //POW ERZ R BELOW
                else
                {
                    if (PowerUpManager.Instance.CurrentUsedPowers < PowerUpManager.Instance.TotalPowers)
                    {
                        if (PowerUpManager.Instance.CurrentUsedPowers < PowerUpManager.Instance.TotalPowers || ShopListing.PowerUpType != ShopItem.PowerType.Perma)
                        {
                            NotificationManager.Instance.AddOverlay(
        OverlayObject.OverlayType.InGameShop,
        ShopListing.FullArt,
        ItemIndex,
        ShopListing.Title,
        ShopListing.PopUpMessage,
        ShopListing.Cost.ToString(), 
        1f);
                        }
                        else
                        {
                            NotificationManager.Instance.AddNotification(false, false, true, false, NotificationManager.Instance.LockedImage, false, "OOps!", "Only " + PowerUpManager.Instance.TotalPowers + " powers can be toggled on at a time.", "0");
                        }
                    }
                    else
                    {
                        NotificationManager.Instance.AddNotification(false, false, true, false, NotificationManager.Instance.LockedImage, false, "OOps!", "Only " + PowerUpManager.Instance.TotalPowers + " powers can be toggled on at a time.", "0");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// EnterState runs even when the new state equals the old one, so every call repeats the
    /// repaint and the screen refresh.
    /// </summary>
    public void SetState(ButtonState newState)
    {
        ExitState();
        m_CurrentState = newState;
        EnterState();
    }


    void HandleState()
    {
        switch (m_CurrentState)
        {
            case ButtonState.On:
                break;
            case ButtonState.Off:
                break;
            case ButtonState.Locked:
                break;
        }
    }

    /// <summary>
    /// On and Off differ only in overlay colour and the darkened backing. Locked also darkens the
    /// icon and shows the lock. Locked skips SetCostumes, so the shown costume models are not
    /// refreshed for it.
    /// </summary>
    void EnterState()
    {
        switch (m_CurrentState)
        {
            case ButtonState.On:
                m_Lock.SetActive(false);
                ColorBlock colors = m_Overlay.colors;
                colors.normalColor = PreGameShopHandler.Instance.ActiveColor;
                m_Overlay.colors = colors;
                m_Backing.color = Color.white;
                Icon.color = Color.white;
                PreGameScreenHandler.Instance.SetEquipedImages();
                PreGameScreenHandler.Instance.SetCostumes();
                break;
            case ButtonState.Off:
                m_Lock.SetActive(false);
                colors = m_Overlay.colors;
                colors.normalColor = PreGameShopHandler.Instance.NonActiveColor;
                m_Overlay.colors = colors;
                m_Backing.color = PreGameShopHandler.Instance.Darkener;
                Icon.color = Color.white;
                PreGameScreenHandler.Instance.SetEquipedImages();
                PreGameScreenHandler.Instance.SetCostumes();
                break;
            case ButtonState.Locked:
                m_Lock.SetActive(true);
                colors = m_Overlay.colors;
                colors.normalColor = PreGameShopHandler.Instance.NonActiveColor;
                m_Overlay.colors = colors;
                m_Backing.color = PreGameShopHandler.Instance.Darkener;
                Icon.color = PreGameShopHandler.Instance.Darkener;
                PreGameScreenHandler.Instance.SetEquipedImages();
                break;
        }
    }

    void ExitState()
    {
        switch (m_CurrentState)
        {
            case ButtonState.On:
                break;
            case ButtonState.Off:
                break;
            case ButtonState.Locked:
                break;
        }
    }

    /// <summary>
    /// Ownership is checked first: an unowned listing is Locked whatever its On flag says. An owned
    /// listing that is off gives Off, and an owned listing that is on gives On.
    /// </summary>
    public void StateCheck()
    {
        if (!ShopListing.Owned)
        {
            SetState(ButtonState.Locked);
        }
        else if (ShopListing.Owned && !ShopListing.On)
        {
            SetState(ButtonState.Off);
        }
        else if (ShopListing.On)
        {
            SetState(ButtonState.On);
        }
    }

    public ButtonState GetState()
    {
        return m_CurrentState;
    }
}
