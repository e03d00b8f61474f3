/*
 * Controls one in-run friend button, named by the serialized Buddy value. At Start it finds the
 * shop listing whose Literal matches that enum name and remembers its index. It then sets its lock
 * look from the saved friend flags and shows the friend's temporary power count. Pressing it
 * registers itself with HUDHandler as the current button. A locked friend shows an unlock hint. An
 * unlocked one either spawns the friend when charges remain, or pauses the game and opens a buy
 * overlay when none remain. HUDHandler refreshes all four buttons through InitButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendButton : MonoBehaviour
{
    [SerializeField]
    Friend_Platform_Property.Buddy m_Friend;

    ShopItem m_Listing;
    int m_Index;
    bool m_Locked;
    [SerializeField]
    bool m_Active;

    [SerializeField]
    Button m_Button;
    [SerializeField]
    TextUnicode m_CounterBackingOverlay;
    [SerializeField]
    Color m_LockedColor;
    [SerializeField]
    Color m_NormalColor;
    [SerializeField]
    Color m_ActiveColor;
    [SerializeField]
    GameObject m_LockImage;
    [SerializeField]
    Text m_Counter;

    void Start()
    {
        GetListing();
        InitButton();
    }

    /// <summary>
    /// Matches the enum's string name against each listing's Literal and stops at the first hit. If
    /// nothing matches, m_Listing stays null and m_Index stays 0.
    /// </summary>
    void GetListing()
    {
        for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++)
            if (PowerUpManager.Instance.ShopListings[i].Literal == m_Friend.ToString())
            {
                m_Listing = PowerUpManager.Instance.ShopListings[i];
                m_Index = i;
                break;
            }
    }

    void LockCheck()
    {
        // FriendSaves is indexed by the Buddy enum's integer value, so the enum order must match
        // the save array.
        m_Locked = !(GameManager.saveData.FriendSaves[(int)m_Friend]);

        var tmp = m_Button.colors;
        tmp.normalColor = m_Locked ? m_LockedColor : m_NormalColor;
        m_Button.colors = tmp;

        m_CounterBackingOverlay.color = m_Locked ? m_LockedColor : m_NormalColor;

        m_LockImage.SetActive(m_Locked);

    }

    public void UpdateCounter()
    {
        // A friend that is not saved always shows "0", whatever count PowerUpManager holds for it.
        if (GameManager.saveData.FriendSaves[(int)m_Friend])
            m_Counter.text = PowerUpManager.Instance.TempPowerCounts[(int)m_Friend].ToString();
        else
            m_Counter.text = "0";
    }

    public void Activate()
    {
        // The button is recorded even when it is locked, so HUDHandler.ActivateFriendButton can
        // replay this press later.
        HUDHandler.Instance.SetCurFriendButton(this);
        if (!m_Locked)
        {
            // Pressing an already active friend does nothing. Deactivate or InitButton is needed
            // to clear the active state.
            if (m_Active)
            {
            }
            else if (!m_Active && PowerUpManager.Instance.TempPowerCounts[PowerUpManager.Instance.TempPowerUps.IndexOf(m_Friend.ToString())] > 0)
            {
                // When charges remain, the friend is added to ActiveTemps and spawned on the
                // player, and the popup is closed. Ape and Magnolia also set their used flags in
                // HUDHandler, and Magnolia unpauses the infected zone.
                PowerUpManager.Instance.ActiveTemps.Add(m_Friend);
                m_Active = true;

                var tmp = m_Button.colors;
                tmp.normalColor = m_ActiveColor;
                m_Button.colors = tmp;
                GameManager.Instance._playerState.GetComponent<PlayerData>().SpawnFriend(m_Friend);

                HUDHandler.Instance.ResetPopup();
                if (m_Friend == Friend_Platform_Property.Buddy.Ape)
                {
                    HUDHandler.Instance.SetApeUsed(true);
                }
                else if (m_Friend == Friend_Platform_Property.Buddy.Magnolia)
                {
                    InfectedZone.Instance.ToPause(false);
                    HUDHandler.Instance.SetMagUsed(true);
                }
            }
            else if (PowerUpManager.Instance.TempPowerCounts[PowerUpManager.Instance.TempPowerUps.IndexOf(m_Friend.ToString())] <= 0)
            {
                // With no charges left, the timer, sound, swipe input and time scale are all
                // frozen before the buy overlay appears.
                HUDHandler.Instance.PauseTimer();
                SoundManager.Instance.DynamicSourceMute(true);
                InputManager.Instance.isSwipe = false;
                Time.timeScale = 0;
                NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.InGameFriendBuy, m_Listing.FullArt, m_Index, PowerUpManager.Instance.ShopListings[m_Index].Title, m_Friend.ToString() + " will help you along the way.", m_Listing.Cost.ToString(), 1f);
            }
            else
            {
                PowerUpManager.Instance.ActiveTemps.Remove(m_Friend);
                m_Active = false;

                var tmp = m_Button.colors;
                tmp.normalColor = m_NormalColor;
                m_Button.colors = tmp;
            }
        }
        else
        {
            // The area name comes from parsing the listing's Literal back into a Buddy value and
            // casting its integer to LevelArt, so each friend's enum value must line up with the
            // area where it is found.
            NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.InGameFriend, m_Listing.Art, 0, m_Listing.Title, "Find " + m_Listing.Literal + " in the " + (LevelManager.LevelArt)(int)System.Enum.Parse(typeof(Friend_Platform_Property.Buddy), m_Listing.Literal) + " to unlock.", "0", 1f);
        }
    }

    public void Unlock()
    {
        LockCheck();
    }

    public void Deactivate()
    {
        m_Active = false;

        var tmp = m_Button.colors;
        tmp.normalColor = m_NormalColor;
        m_Button.colors = tmp;
    }

    public bool GetActive()
    {
        return m_Active;
    }

    public void InitButton()
    {
        LockCheck();
        UpdateCounter();
        // Deactivate runs last so that a refreshed button always starts inactive with the normal
        // color. This overrides the locked color that LockCheck just set on the button, but not on
        // the counter backing.
        Deactivate();
    }
}
