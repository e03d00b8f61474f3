using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
	public static PowerUpManager Instance;
	public List<ShopItem> ShopListings;								  // inspector catalogue
	public List<string> PermPowerUps;									// literals of Perma items that are on
	public int TotalPowers;											  // <= 3
	public int CurrentUsedPowers;
	public List<string> TempPowerUps;									// {"Ape","Shep","Tookie","Magnolia"}
	public List<int> TempPowerCounts;									// parallel to TempPowerUps / Buddy
	public List<Friend_Platform_Property.Buddy> ActiveTemps;
	public Inventory Skin;
	public void AddPermPower(string literal) { }
	public void RemovePermaPower(string literal) { }					 // sic "Perma"
	public void AddTempPower(string literal) { }
	public void RemoveTempPower(string literal) { }					  // must ignore unknown names
	public void AddVanity(string literal) { }							// also sets Skin.Head/Body
	public void RemoveVanity(string literal) { }
	public void ClearActiveTemps() { }
	public bool FreebieAvailable() { return false; }
	public string TimeSinceLastFreebie() { return null; }				// time *until* next freebie
}
