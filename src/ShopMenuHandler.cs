/*
 * Builds the shop's scrolling list of item rows from PowerUpManager's shop listings and applies a
 * buy or an undo for the selected item. One handler is kept in the static Instance. Update builds
 * the list on its first frame. ChangeListing switches the tab, refreshes the buttons and texts in
 * SanitizeToggles, and rebuilds the list. ShopItems holds the rows in display order, and
 * PurchaseOrUndo finds a row by comparing its title text with SelectedItem.Title, so SelectedItem
 * must be set before either call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopMenuHandler : MonoBehaviour {
	/// <summary>
	/// Vertical gap, in UI units, used above the first row, between rows and in the content height
	/// sum.
	/// </summary>
	private const float c_RectOffset = 20f;

	/// <summary>
	/// Tab shown when the shop opens; both loops in ListItems also count Temp listings as part of
	/// the Perma tab.
	/// </summary>
	private ShopItem.PowerType m_CurrentListing = ShopItem.PowerType.Perma;

	[SerializeField] private GameObject m_PermaButton;
	[SerializeField] private GameObject m_VanityButton;

	[SerializeField] private Text m_TitleText;
	[SerializeField] private Text m_FlavourText;

	[SerializeField] private RectTransform m_ItemScrollObject;
	[SerializeField] private GameObject m_ItemPrefab;

	//Properly cleaning up shop items
	[HideInInspector] public List<GameObject> ShopItems = null;
	[HideInInspector] public ShopItem SelectedItem = null;

	private static ShopMenuHandler instance = null;

	public static ShopMenuHandler Instance {
		get { return instance; }
	}

	/// <summary>
	/// A second handler destroys its whole game object; only the kept instance creates ShopItems,
	/// which every list method relies on.
	/// </summary>
	void Awake () {
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
		} else {
			instance = this;
			ShopItems = new List<GameObject>();
		}
	}
		
	void Start () {
		//Start stuff in shop
		NotificationManager.Instance.LoadToggle();
		GameManager.Instance.InitShopItems();
	}

	bool m_FirstLoad = false;

	[SerializeField] GameObject m_ScrollTab;

	void Update () {

		//Screw it, quick and dirty as it's failing on mobile
		ScrollCheck();
		// Runs only until m_FirstLoad is set, so the list is built and scrolled to the top once,
		// after Start has loaded the shop data.
		if(gameObject.activeSelf && !m_FirstLoad) {
			ListItems();
			m_FirstLoad = true;
			ResetScroll();
			NotificationManager.Instance.LoadToggle();

		}

	}

	/// <summary>
	/// Rebuilds the rows for m_CurrentListing. Old rows are destroyed, the content height is sized
	/// from the matching count, and each matching listing gets a prefab row stacked under the last
	/// one and given its index into ShopListings.
	/// </summary>
	private void ListItems () {
		//Ensure that we clear the items list before adding them back
		if(ShopItems.Count > 0) {
			ClearList();
		}

		//Preemptive count up
		int _size = 0;
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {

			if(PowerUpManager.Instance.ShopListings[i].PowerUpType == m_CurrentListing){
				_size++;
			} else if(PowerUpManager.Instance.ShopListings[i].PowerUpType == ShopItem.PowerType.Temp && m_CurrentListing == ShopItem.PowerType.Perma) {
				_size++;
			}
		}
		// One extra row of height is added. With a prefab 100 high and three matches, _size is 4
		// and the height is 20 + (100 + 20) * 4 = 500.
		_size++;

		//Grab the array of powerups to set up the entire shop menu
		//Modify the base height of the scroll object
		m_ItemScrollObject.sizeDelta = new Vector2(m_ItemScrollObject.sizeDelta.x, (c_RectOffset + (m_ItemPrefab.GetComponent<RectTransform>().sizeDelta.y + c_RectOffset) * (_size)) );

		// Places the content at the parent's y, minus half the parent's height and half the new
		// content height, plus the gap.
		m_ItemScrollObject.transform.localPosition = new Vector2(m_ItemScrollObject.transform.localPosition.x, m_ItemScrollObject.transform.parent.position.y - m_ItemScrollObject.transform.parent.GetComponent<RectTransform>().sizeDelta.y * 0.5f - (m_ItemScrollObject.sizeDelta.y * 0.5f) + c_RectOffset);

		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {


			if(PowerUpManager.Instance.ShopListings[i].PowerUpType == m_CurrentListing || PowerUpManager.Instance.ShopListings[i].PowerUpType == ShopItem.PowerType.Temp && m_CurrentListing == ShopItem.PowerType.Perma) {
				GameObject g = GameObject.Instantiate(m_ItemPrefab);

				g.name = PowerUpManager.Instance.ShopListings[i].Title + "_" + m_ItemPrefab.name;

				g.GetComponent<RectTransform>().sizeDelta = new Vector2(m_ItemScrollObject.gameObject.GetComponent<RectTransform>().sizeDelta.x - 40, g.GetComponent<RectTransform>().sizeDelta.y);

				// The row is first parented to the content's parent, so the first row's position
				// is set in that space before it moves under the content.
				g.transform.SetParent(m_ItemScrollObject.gameObject.transform.parent);

				g.transform.localScale = new Vector3(1, 1, 1);
				
				// The first row sits 80 units below the content's top: anchored y plus half the
				// content height, minus half the row height, minus 80.
				if(ShopItems.Count == 0) {
					g.GetComponent<RectTransform>().localPosition = new Vector2(m_ItemScrollObject.localPosition.x,  m_ItemScrollObject.anchoredPosition.y + (m_ItemScrollObject.sizeDelta.y * 0.5f - (g.GetComponent<RectTransform>().sizeDelta.y * 0.5f)) - 80);
					g.transform.SetParent(m_ItemScrollObject.gameObject.transform);
				} else {
					// Later rows go one row height plus the gap under the last row; a previous row
					// at y 300 with rows 100 high puts the new one at 180.
					g.transform.SetParent(m_ItemScrollObject.gameObject.transform);
					g.GetComponent<RectTransform>().localPosition = new Vector2(m_ItemScrollObject.localPosition.x,  ShopItems[ShopItems.Count - 1].GetComponent<RectTransform>().localPosition.y - (g.GetComponent<RectTransform>().sizeDelta.y) - c_RectOffset);
				}

				//Initialise Item Components with appropriate data
				g.GetComponent<ShopItemObject>().ItemIndex = i;


				ShopItems.Add(g);
			}
		}

		//Reset the scroll view to the top of the shop
		ResetScroll();
	}

	private void ClearList () {
		// Captures the starting count in i and destroys the front row that many times, leaving
		// ShopItems empty.
		for(int i = ShopItems.Count, j = 0; j < i; j++) {
			Destroy(ShopItems[0]);
			ShopItems.RemoveAt(0);
		}
	}

	/// <summary>
	/// A buy adds the item to its PowerUpManager loadout; Perma and Vanity items also spend their
	/// cost and log an analytics event, while Temp items only join the temp loadout.
	/// </summary>
	public void PurchaseOrUndo(bool buy) {
		if(buy) {	//Player has bought the item!
			//Process item on List, shift it to one of the save list & remove bugs from player data.
			switch (SelectedItem.PowerUpType) {

			//Item Perma: Save it to the Permaloadoutdata file, spend bugs
			case ShopItem.PowerType.Perma:
				PowerUpManager.Instance.AddPermPower(SelectedItem.Literal);

				GameManager.Instance.SpendBugs(SelectedItem.Cost);

				//Assign tag information
				GameManager.Instance.googleAnalytics.LogEvent("Shop", "Powerup purchased", SelectedItem.Title, SelectedItem.Cost);

				break;

			//Item Temp: Save it to the Temploadoutdata file
			case ShopItem.PowerType.Temp:
				PowerUpManager.Instance.AddTempPower(SelectedItem.Literal);

				break;

			//Item Vanity: Save it to the Vanityloadoutdata file, spend bugs
			case ShopItem.PowerType.Vanity:
				PowerUpManager.Instance.AddVanity(SelectedItem.Literal);

				GameManager.Instance.SpendBugs(SelectedItem.Cost);

				//Assign tag information
				GameManager.Instance.googleAnalytics.LogEvent("Shop", "Costume purchased", SelectedItem.Title, SelectedItem.Cost);

				break;
			}

			// Stops at the first row with a matching title; for a costume, the other costume rows
			// are switched off so only one stays in use.
			for(int i = 0; i < ShopItems.Count; i++) {
				if(ShopItems[i].GetComponent<ShopItemObject>().Title.text == SelectedItem.Title) {
					ShopItems[i].GetComponent<ShopItemObject>().InUse = true;
					ShopItems[i].GetComponent<ShopItemObject>().ToggleOwned();
					ShopItems[i].GetComponent<ShopItemObject>().CheckToggle();
					ShopItems[i].GetComponent<ShopItemObject>().OwnedCheck();

					//Turn off all the other vanity items!
					if(ShopItems[i].GetComponent<ShopItemObject>().GetPowerType() == ShopItem.PowerType.Vanity) {
						ShopItems[i].GetComponent<ShopItemObject>().ToggleOffOthers();

						//Achievement check in the event of buying a costume (should change because achievements shouldn't really order like this but ok)
						AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Cosmetics);
					} else {

						//Achievement check in the event of buying a power up
						AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Powerups);
					}

					break;
				}
			}
		} else {	//Player has decided not to purchase the item


			// Undo clears InUse on every matching row, removes the item from its loadout, logs
			// Perma and Vanity undos, then refunds SelectedItem.Cost through EarnBugs for those
			// two, as a Temp buy here spends nothing.
			for(int i = 0; i < ShopItems.Count; i++) {
				if(ShopItems[i].GetComponent<ShopItemObject>().Title.text == SelectedItem.Title) {
					ShopItems[i].GetComponent<ShopItemObject>().InUse = false;
					ShopItems[i].GetComponent<ShopItemObject>().ToggleOwned();
					ShopItems[i].GetComponent<ShopItemObject>().CheckToggle();
					ShopItems[i].GetComponent<ShopItemObject>().OwnedCheck();
				}
			}


			//Undo (find the must recent addition to the list in the load out & remove it from the loadout)
			//Remove
			switch (SelectedItem.PowerUpType) {

			//Item Perma: Remove it from the Permaloadoutdata
			case ShopItem.PowerType.Perma:
				PowerUpManager.Instance.RemovePermaPower(SelectedItem.Literal);

				//Assign tag information
				GameManager.Instance.googleAnalytics.LogEvent("Shop", "Undo powerup purchase", SelectedItem.Title, SelectedItem.Cost);

				break;

			//Item Temp: Remove it from the Temploadoutdata
			case ShopItem.PowerType.Temp:
				PowerUpManager.Instance.RemoveTempPower(SelectedItem.Literal);
				break;

			//Item Vanity: Remove it from the Vanityloadoutdata
			case ShopItem.PowerType.Vanity:
				PowerUpManager.Instance.RemoveVanity(SelectedItem.Literal);
				GameManager.Instance.googleAnalytics.LogEvent("Shop", "Undo costume purchase", SelectedItem.Title, SelectedItem.Cost);

				break;
			}

			//Undo
			if(SelectedItem.PowerUpType != ShopItem.PowerType.Temp)
				GameManager.Instance.EarnBugs(SelectedItem.Cost);
		}
	}

	/// <summary>
	/// Accepts Perma, Temp or Vanity; any other string keeps the current tab but still clears
	/// notifications and rebuilds the list.
	/// </summary>
	public void ChangeListing(string toggle) {
		//Slightly off topic here, but this is where the notification manager clears the notifiations. This is a shop also called between levels
		NotificationManager.Instance.ClearNotifications();

		if(toggle == "Perma") {
			m_CurrentListing = ShopItem.PowerType.Perma;
		} else if(toggle == "Temp") {
			m_CurrentListing = ShopItem.PowerType.Temp;
		} else if(toggle == "Vanity") {
			m_CurrentListing = ShopItem.PowerType.Vanity;
		}
		SanitizeToggles();
	}

	/// <summary>
	/// Re-enables both tab buttons, then disables the current tab's button and sets its texts and
	/// analytics screen; Temp has no button here, so both stay enabled and the texts stay
	/// unchanged.
	/// </summary>
	private void SanitizeToggles() {
		//Make both toggles interactable
		m_PermaButton.GetComponent<Button>().interactable = true;
		m_VanityButton.GetComponent<Button>().interactable = true;

		//Set current listing's toggle to uninteractable and update text etc.
		switch (m_CurrentListing) {
		case ShopItem.PowerType.Perma:
			m_PermaButton.GetComponent<Button>().interactable = false;
			m_TitleText.text = "Power Ups!";
			m_FlavourText.text = "These help George along the way!";
			GameManager.Instance.googleAnalytics.LogScreen("Powerups shop screen");
			break;

		case ShopItem.PowerType.Vanity:
			m_VanityButton.GetComponent<Button>().interactable = false;

			m_TitleText.text = "Costumes!";
			m_FlavourText.text = "Gorgeous of the Jungle: Wowie Wowie!";
			GameManager.Instance.googleAnalytics.LogScreen("Costumes shop screen");
			break;
		}

		//Update the list of items
		ListItems();
	}


	/// <summary>
	/// A normalized vertical position of 1 puts the ScrollRect at the top of its content.
	/// </summary>
	public void ResetScroll() {
		m_ItemScrollObject.gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
	}

	/// <summary>
	/// Hides the scroll indicator once the scroll tab is above it and shows it once the tab is
	/// below; equal heights leave it as is.
	/// </summary>
	private void ScrollCheck() {
		//Indicator shenanigans
		if(m_ScrollTab.transform.position.y > StatusBarHandler.Instance.ScrollIndicator.transform.position.y && StatusBarHandler.Instance.ScrollIndicator.activeSelf) {
			StatusBarHandler.Instance.ScrollIndicator.SetActive(false);
		} else if(m_ScrollTab.transform.position.y < StatusBarHandler.Instance.ScrollIndicator.transform.position.y && !StatusBarHandler.Instance.ScrollIndicator.activeSelf) {
			StatusBarHandler.Instance.ScrollIndicator.SetActive(true);
		}
	}
}
