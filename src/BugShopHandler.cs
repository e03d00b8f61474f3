using System;
using System.Collections.Generic;
using UnityEngine;

public class BugShopHandler : MonoBehaviour
{
	public static BugShopHandler Instance;
	public List<BugShopItem> BugShopListings;
	public string[] Prices;
	public void BuyItem(int index) { }
	public void CurtainOn(bool on) { }
	public void RestorePurchases() { }
}
