/*
 * Drives the pre-game shop. It maps a chosen listing to SelectedItem and its index, buys or
 * refunds that item through PowerUpManager and GameManager's bug balance, and keeps the hat,
 * clothing and power buttons matched to the shared ShopListings. SetSelectedItem has to run before
 * PurchaseOrUndo, because both branches of PurchaseOrUndo read SelectedItem and write the listing
 * at SelectedItemIndex. Every purchase, undo or vanity swap ends in Save, which copies the owned
 * and on flags by listing index into the save data and then asks GameSaveSystem to save.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class PreGameShopHandler : MonoBehaviour {
	
	#region Singleton Reference/Initialization
	private static PreGameShopHandler instance = null;
	
	public static PreGameShopHandler Instance {
		get { return instance; }
	}

	/// <summary>
	/// A second copy destroys its whole GameObject and the first instance is kept, so Instance
	/// points at the earliest copy that woke.
	/// </summary>
	void Awake() {
		if(instance != null && instance != this) {
			Destroy(this.gameObject);
			
			return;
		}
		else {
			instance = this;
		}
	}
	#endregion

	[HideInInspector]
	public ShopItem SelectedItem;
	[HideInInspector]
	public PreGamePowerButton SelectedButton;
	/// <summary>
	/// Position of SelectedItem within ShopListings. PurchaseOrUndo writes the On and Owned flags
	/// at this index.
	/// </summary>
	public int SelectedItemIndex;
	public Color ActiveColor;
	public Color NonActiveColor;
	public Color Darkener;

    public enum CostumeMode
    {
        Hat,
        Clothing
    };

    private CostumeMode m_CurCostumeMode = CostumeMode.Hat;
    [SerializeField] private Button m_HatButton;
    [SerializeField] private Button m_ClothingButton;

    public List<PreGamePowerButton> ShopPowerButtons = new List<PreGamePowerButton>();
    public List<PreGamePowerButton> ShopHatButtons = new List<PreGamePowerButton>();
    public List<PreGamePowerButton> ShopClothingButtons = new List<PreGamePowerButton>();

	/// <summary>
	/// The hat and clothing buttons are filled before GlowShopItems runs. The power buttons are not
	/// filled here and need their own SetPowerButtons call.
	/// </summary>
	void Start() {
		SetHatButtons();
		SetClothingButtons();
        PreGameScreenHandler.Instance.GlowShopItems(); 
	}

	public void BuyPower(string item) {
		PurchaseOrUndo(true);
	}

	/// <summary>
	/// With buy set to true, this charges for SelectedItem and grants it. With false, it takes the
	/// item back and refunds the cost for every type except temporary powers.
	/// </summary>
	public void PurchaseOrUndo(bool buy) {
		if(buy) {
			switch(SelectedItem.PowerUpType) {
				case ShopItem.PowerType.Perma:
				PowerUpManager.Instance.AddPermPower(SelectedItem.Literal);
				GameManager.Instance.SpendBugs(SelectedItem.Cost);
                // Only a first purchase made while realMoney is false takes this branch. It logs a
                // detailed hit plus a first-purchase event, then sets realMoney and copies the
                // params into the save data, so later buys log the plain event.
                if (AchievementMonitor.Instance.AParams.firstPurchase && !AchievementMonitor.Instance.AParams.realMoney)
                {
                    GameManager.Instance.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Shop").SetEventAction("Powerup purchased").SetEventLabel(SelectedItem.Title).SetEventValue(SelectedItem.Cost).SetCustomDimension(5, SelectedItem.Title));
                    GameManager.Instance.googleAnalytics.LogEvent("Shop", "First Real Money Powerup", SelectedItem.Title, 1);
                    AchievementMonitor.Instance.AParams.realMoney = true;

                    GameManager.saveData.AParams = AchievementMonitor.Instance.AParams;
                }
                else
                {
                    GameManager.Instance.googleAnalytics.LogEvent("Shop", "Powerup purchased", SelectedItem.Title, SelectedItem.Cost);
                }
				break;
				// Temporary powers are added here without spending bugs or logging an event.
				case ShopItem.PowerType.Temp:
				PowerUpManager.Instance.AddTempPower(SelectedItem.Literal);
				break;
				case ShopItem.PowerType.Vanity:
                // Other equipped items in the same slot are turned off before the slot string is
                // cleared and the new vanity is added.
                ToggleOffOthers();
                if (SelectedItem.Slot == ShopItem.ItemSlot.Head)
                {
                    PowerUpManager.Instance.Skin.Head = string.Empty;
                }
                else if (SelectedItem.Slot == ShopItem.ItemSlot.Body)
                {
                    PowerUpManager.Instance.Skin.Body = string.Empty;
                }

				PowerUpManager.Instance.AddVanity(SelectedItem.Literal);
				GameManager.Instance.SpendBugs(SelectedItem.Cost);
                if (AchievementMonitor.Instance.AParams.firstPurchase && !AchievementMonitor.Instance.AParams.realMoney)
                {
                    GameManager.Instance.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Shop").SetEventAction("Costume purchased").SetEventLabel(SelectedItem.Title).SetEventValue(SelectedItem.Cost).SetCustomDimension(5, SelectedItem.Title));
                    GameManager.Instance.googleAnalytics.LogEvent("Shop", "First Real Money Powerup", SelectedItem.Title, 1);
                    AchievementMonitor.Instance.AParams.realMoney = true;

                    GameManager.saveData.AParams = AchievementMonitor.Instance.AParams;
                }
                else
                {
                    GameManager.Instance.googleAnalytics.LogEvent("Shop", "Costume purchased", SelectedItem.Title, SelectedItem.Cost);
                }
				break;
			}
			// Both flags go on the listing at SelectedItemIndex, and Save later copies that
			// listing into the save arrays.
			PowerUpManager.Instance.ShopListings[SelectedItemIndex].On = true;
			PowerUpManager.Instance.ShopListings[SelectedItemIndex].Owned = true;


			if(PowerUpManager.Instance.ShopListings[SelectedItemIndex].PowerUpType == ShopItem.PowerType.Vanity) {
				AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Cosmetics);
			}
			else {
				AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Powerups);
			}
		}
		else {
			PowerUpManager.Instance.ShopListings[SelectedItemIndex].On = false;
			PowerUpManager.Instance.ShopListings[SelectedItemIndex].Owned = false;
			
			// The worn slot string is cleared before removal, for whichever slot the item names.
			if(SelectedItem.Slot == ShopItem.ItemSlot.Head) {
				PowerUpManager.Instance.Skin.Head = string.Empty;
			}
			else if(SelectedItem.Slot == ShopItem.ItemSlot.Body) {
				PowerUpManager.Instance.Skin.Body = string.Empty;
			}

			switch(SelectedItem.PowerUpType) {
				case ShopItem.PowerType.Perma:
				PowerUpManager.Instance.RemovePermaPower(SelectedItem.Literal);
                GameManager.Instance.googleAnalytics.LogEvent("Shop", "Undo powerup purchase", SelectedItem.Title, SelectedItem.Cost);
				break;
				case ShopItem.PowerType.Temp:
				PowerUpManager.Instance.RemoveTempPower(SelectedItem.Literal);
				break;
				case ShopItem.PowerType.Vanity:
				PowerUpManager.Instance.RemoveVanity(SelectedItem.Literal);
                GameManager.Instance.googleAnalytics.LogEvent("Shop", "Undo costume purchase", SelectedItem.Title, SelectedItem.Cost);
				break;
			}
			// Temporary powers get no refund, in line with the buy path above, which spends no
			// bugs for them.
			if(SelectedItem.PowerUpType != ShopItem.PowerType.Temp)
				GameManager.Instance.EarnBugs(SelectedItem.Cost);
		}
		Save ();
	}

	/// <summary>
	/// A linear search by Literal in which the first match wins. If nothing matches, SelectedItem
	/// and SelectedItemIndex keep their previous values.
	/// </summary>
	public void SetSelectedItem(string ItemName) {
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {
			if(ItemName == PowerUpManager.Instance.ShopListings[i].Literal) {
				SelectedItem = PowerUpManager.Instance.ShopListings[i];
				SelectedItemIndex = i;
				break;
			}
		}
	}

	/// <summary>
	/// Assigns the Perma listings to buttons in listing order. For listings [Perma, Temp, Perma],
	/// button 0 gets index 0 and button 1 gets index 2. ShopPowerButtons needs at least as many
	/// entries as there are Perma listings, and any extra buttons are left untouched.
	/// </summary>
	public void SetPowerButtons() {
		int CurButton = 0;
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {
			if(PowerUpManager.Instance.ShopListings[i].PowerUpType == ShopItem.PowerType.Perma) {
				ShopPowerButtons[CurButton].ItemIndex = i;
				ShopPowerButtons[CurButton].ShopListing = PowerUpManager.Instance.ShopListings[i];
                ShopPowerButtons[CurButton].Icon.sprite = PowerUpManager.Instance.ShopListings[i].Art;
				ShopPowerButtons[CurButton].StateCheck();
				CurButton++;
			}
		}
	}

	/// <summary>
	/// The same walk as SetPowerButtons, but keyed on the Head slot, so ShopHatButtons needs one
	/// entry for each head item.
	/// </summary>
	public void SetHatButtons() {
		int CurButton = 0;
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {
			if(PowerUpManager.Instance.ShopListings[i].Slot == ShopItem.ItemSlot.Head) {
				ShopHatButtons[CurButton].ItemIndex = i;
				ShopHatButtons[CurButton].ShopListing = PowerUpManager.Instance.ShopListings[i];
                ShopHatButtons[CurButton].Icon.sprite = PowerUpManager.Instance.ShopListings[i].Art;
				ShopHatButtons[CurButton].StateCheck();
				CurButton++;
			}
		}
	}

	/// <summary>
	/// The same walk keyed on the Body slot, so ShopClothingButtons needs one entry for each body
	/// item.
	/// </summary>
	public void SetClothingButtons() {
		int CurButton = 0;
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {
			if(PowerUpManager.Instance.ShopListings[i].Slot == ShopItem.ItemSlot.Body) {
				ShopClothingButtons[CurButton].ItemIndex = i;
				ShopClothingButtons[CurButton].ShopListing = PowerUpManager.Instance.ShopListings[i];
                ShopClothingButtons[CurButton].Icon.sprite = PowerUpManager.Instance.ShopListings[i].Art;
				ShopClothingButtons[CurButton].StateCheck();
				CurButton++;
			}
		}
	}

    /// <summary>
    /// Starts in Hat mode. Each call flips the mode and disables the button for the mode just
    /// entered, so the other button becomes clickable again.
    /// </summary>
    public void ToggleCostumeShop()
    {
        if (m_CurCostumeMode == CostumeMode.Hat)
        {
            m_CurCostumeMode = CostumeMode.Clothing;
            m_HatButton.interactable = true;
            m_ClothingButton.interactable = false;
            PreGameScreenHandler.Instance.ClothingMode();
        }
        else if (m_CurCostumeMode == CostumeMode.Clothing)
        {
            m_CurCostumeMode = CostumeMode.Hat;
            m_HatButton.interactable = false;
            m_ClothingButton.interactable = true;
            PreGameScreenHandler.Instance.HatMode();
        }
    }

	/// <summary>
	/// Any slot other than Head goes through the clothing list. The button whose listing matches
	/// the worn literal is forced On, and every other button in that list that is On is turned Off
	/// and its vanity removed. The result is then saved.
	/// </summary>
	public void ToggleOffOthers() {
        if (SelectedItem.Slot == ShopItem.ItemSlot.Head)
        {
            for (int i = 0; i < ShopHatButtons.Count; i++)
            {
                if (ShopHatButtons[i].ShopListing.Literal == PowerUpManager.Instance.Skin.Head)
                {
                    ShopHatButtons[i].SetState(PreGamePowerButton.ButtonState.On);
                    ShopHatButtons[i].ShopListing.On = true;
                }

                if (ShopHatButtons[i].GetState() == PreGamePowerButton.ButtonState.On && ShopHatButtons[i].ShopListing.Literal != PowerUpManager.Instance.Skin.Head)
                {
                    ShopHatButtons[i].SetState(PreGamePowerButton.ButtonState.Off);
                    PowerUpManager.Instance.RemoveVanity(ShopHatButtons[i].ShopListing.Literal);
                    ShopHatButtons[i].ShopListing.On = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < ShopClothingButtons.Count; i++)
            {
                if (ShopClothingButtons[i].ShopListing.Literal == PowerUpManager.Instance.Skin.Body)
                {
                    ShopClothingButtons[i].SetState(PreGamePowerButton.ButtonState.On);
                    ShopClothingButtons[i].ShopListing.On = true;
                }

                if (ShopClothingButtons[i].GetState() == PreGamePowerButton.ButtonState.On && ShopClothingButtons[i].ShopListing.Literal != PowerUpManager.Instance.Skin.Body)
                {
                    ShopClothingButtons[i].SetState(PreGamePowerButton.ButtonState.Off);
                    PowerUpManager.Instance.RemoveVanity(ShopClothingButtons[i].ShopListing.Literal);
                    ShopClothingButtons[i].ShopListing.On = false;
                }
            }
        }
		Save ();
	}

	/// <summary>
	/// ItemsOwned and ItemsOn are indexed the same way as ShopListings, so both save arrays need at
	/// least ShopListings.Count entries.
	/// </summary>
	public void Save() {
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {
			GameManager.saveData.ItemsOwned[i] = PowerUpManager.Instance.ShopListings[i].Owned;
			GameManager.saveData.ItemsOn[i] = PowerUpManager.Instance.ShopListings[i].On;
		}
		GameManager.saveData.PowersOn = PowerUpManager.Instance.CurrentUsedPowers;

		GameSaveSystem.Instance.SaveGame();
	}
}
