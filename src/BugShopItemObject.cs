/*
 * Fills one shop entry on screen from the listing at ItemIndex in BugShopHandler.Instance, and
 * passes its button press back to that handler. ItemIndex must be set before Start, because Init
 * reads it there.
 */
using UnityEngine;
using UnityEngine.UI;

public class BugShopItemObject : MonoBehaviour 
{
	// Reference to the shop item
	[HideInInspector]
	public int ItemIndex;

	// Text part of Shop Item
	public Text Title;

	[SerializeField]
	private Text m_Cost;

	[SerializeField]
	private Text m_Description;

    private int m_BugAmount;


	// Image part
	[SerializeField]
	private Image m_Art;


	void Start () 
	{
		// Set value of Shop Item
		Init();
	}

	// Initialize the game object with appropriate info
	public void Init()
	{
		Title.text = BugShopHandler.Instance.BugShopListings[ItemIndex].Title;
		m_Description.text = BugShopHandler.Instance.BugShopListings[ItemIndex].Description;
		m_Art.sprite = BugShopHandler.Instance.BugShopListings[ItemIndex].Art;
        // Restore entries keep whatever cost text the object already has, and Prices is read only
        // for purchasable entries.
        if (!BugShopHandler.Instance.BugShopListings[ItemIndex].Restore)
        {
            m_Cost.text = BugShopHandler.Instance.Prices[ItemIndex];
            m_BugAmount = BugShopHandler.Instance.BugShopListings[ItemIndex].BugAmount;
        }
	}
		
	public void BuyItem()
	{
		if(!BugShopHandler.Instance.BugShopListings[ItemIndex].Restore)
		{
			// The curtain is raised before the purchase starts; restore entries skip it.
			BugShopHandler.Instance.CurtainOn(true);
            BugShopHandler.Instance.BuyItem(ItemIndex);
		}
		else
		{
			BugShopHandler.Instance.RestorePurchases();
		}
	}
}
