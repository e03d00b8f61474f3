/*
 * Runs the bug shop in the menu: the bug packs sold for real money, Fast Mode (no more ads, and every
 * bug counts double) and a restore entry. It hands each listing to the store as a product, keeps the
 * store's price texts in Prices and builds one row per listing. A purchase goes to the store with the
 * curtain up; when the store answers paid, the bugs (or Fast Mode) are granted and saved, and either
 * way the curtain comes down. It is a scene singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using Billing;

public class BugShopHandler : MonoBehaviour
{
	// The listing that turns the ads off; the in-game ads name it the same way.
	private const string c_NoAds = "Fast Mode";

	public List<BugShopItem> BugShopListings = new List<BugShopItem>
	{
		new BugShopItem { Title = "Handful of Bugs", Description = "1,000 lightbugs", Cost = 0.99f, BugAmount = 1000 },
		new BugShopItem { Title = "Jar of Bugs", Description = "6,000 lightbugs", Cost = 4.99f, BugAmount = 6000 },
		new BugShopItem { Title = "Swarm of Bugs", Description = "15,000 lightbugs", Cost = 9.99f, BugAmount = 15000 },
		new BugShopItem { Title = c_NoAds, Description = "No more ads, and every bug counts double!", Cost = 2.99f, BugAmount = 0 },
		new BugShopItem { Title = "Restore Purchases", Description = "Get back Fast Mode on this device.", Restore = true },
	};

	// The store's price text per listing (restore entries have none).
	public string[] Prices;

	[SerializeField]
	private GameObject m_Curtain;
	[SerializeField]
	private GameObject m_ItemPrefab;
	[SerializeField]
	private RectTransform m_ItemContainer;

	private static BugShopHandler instance = null;
	public static BugShopHandler Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}

		Prices = new string[BugShopListings.Count];
		for (int i = 0; i < BugShopListings.Count; i++)
		{
			if (!BugShopListings[i].Restore)
			{
				Store.AddProduct(BugShopListings[i].Title, BugShopListings[i].Cost, BugShopListings[i].Title != c_NoAds);
				Prices[i] = Store.Price(BugShopListings[i].Title);
			}
		}
	}

	// One row per listing, stacked downwards in the container.
	void Start()
	{
		float height = m_ItemPrefab.GetComponent<RectTransform>().sizeDelta.y;
		for (int i = 0; i < BugShopListings.Count; i++)
		{
			GameObject row = Instantiate(m_ItemPrefab, m_ItemContainer);
			row.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * height);
			row.GetComponent<BugShopItemObject>().ItemIndex = i;
		}
	}

	public void CurtainOn(bool on)
	{
		m_Curtain.SetActive(on);
	}

	public void BuyItem(int index)
	{
		BugShopItem item = BugShopListings[index];
		Store.Purchase(item.Title, paid =>
		{
			if (paid)
			{
				if (item.BugAmount > 0)
					GameManager.Instance.EarnBugs(item.BugAmount);
				if (item.Title == c_NoAds)
					GameManager.saveData.ShowAds = false;
				AchievementMonitor.Instance.AParams.firstPurchase = true;
				GameManager.saveData.AParams = AchievementMonitor.Instance.AParams;
				GameSaveSystem.Instance.SaveGame();
			}
			CurtainOn(false);
		});
	}

	public void RestorePurchases()
	{
		Store.RestorePurchases(owned =>
		{
			if (System.Array.IndexOf(owned, c_NoAds) >= 0)
			{
				GameManager.saveData.ShowAds = false;
				GameSaveSystem.Instance.SaveGame();
			}
		});
	}
}
