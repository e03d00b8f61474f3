/*
 * Holds the shop catalogue and the player's loadouts, and is kept across scenes. ShopListings is the
 * whole shop in save order (saveData.ItemsOwned/ItemsOn are indexed by it): the permanent powers,
 * whose literals are the power-up components George carries, the four friends in Buddy order, and
 * the hats and clothes. PermPowerUps holds the powers switched on (at most TotalPowers), the temp
 * lists hold how many uses of each friend are owned, ActiveTemps the friends picked for the coming
 * run, and Skin the hat and clothes worn. Every change is written back into GameManager.saveData at
 * once; one free friend use can be had every m_FreebieHours hours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
	private static PowerUpManager instance = null;
	public static PowerUpManager Instance
	{
		get { return instance; }
	}

	// The catalogue; the order is the save order, so new listings go at the end.
	public List<ShopItem> ShopListings = new List<ShopItem>
	{
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "BugBonus", "Bug Bonus", 0, "Every bug counts more for a while.", "Bug Bonus! Bugs are worth more for a while.", true),
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "JungleLottery", "Jungle Lottery", 500, "A shower of bugs appears around George.", "Jungle Lottery! Bugs are raining down.", false),
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "Ointment", "Ointment", 750, "Shields George from the bug infection.", "Ointment! The bugs can't infect you for a while.", false),
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "SuperBounce", "Super Bounce", 1500, "Launches George far up the tower.", "Super Bounce! Hold on tight.", false),
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "TreeHugger", "Tree Hugger", 1000, "George clings to tree walls.", "Tree Hugger! Grab onto the tree walls.", false),
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "StickyBoots", "Sticky Boots", 1250, "No more slipping off sliding platforms.", "Sticky Boots! Sliding platforms hold you.", false),
		Listing(ShopItem.PowerType.Perma, ShopItem.ItemSlot.Power, "SteelBoots", "Steel Boots", 1250, "Spiked platforms can't hurt George.", "Steel Boots! Walk over the spikes.", false),
		Listing(ShopItem.PowerType.Temp, ShopItem.ItemSlot.Power, "Ape", "Ape", 100, "Ape catches George when he falls.", "Ape will save you from a fall.", false),
		Listing(ShopItem.PowerType.Temp, ShopItem.ItemSlot.Power, "Shep", "Shep", 100, "Shep throws George high up the tower.", "Shep will launch you up the tower.", false),
		Listing(ShopItem.PowerType.Temp, ShopItem.ItemSlot.Power, "Tookie", "Tookie", 100, "Tookie eats bugs for George.", "Tookie will collect bugs for you.", false),
		Listing(ShopItem.PowerType.Temp, ShopItem.ItemSlot.Power, "Magnolia", "Magnolia", 100, "Magnolia sprays the infection back.", "Magnolia will hold back the bugs.", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "Dundee", "Dundee Hat", 1000, "A hat for the outback.", "Crikey!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "ChefHat", "Chef Hat", 1000, "For the jungle's finest cook.", "Bon appetit!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "ClownHair", "Clown Hair", 1000, "Big, bright and curly.", "Honk honk!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "ConstructionHat", "Hard Hat", 1000, "Safety first.", "Hard hat area!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "GrandmaHair", "Grandma Hair", 1000, "A lovely grey perm.", "Have a biscuit, dear.", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "TopHat", "Top Hat", 1500, "Very distinguished.", "How dapper!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "Beak", "Beak", 1500, "Look like Tookie.", "Squawk!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "Pith", "Pith Helmet", 1500, "The explorer's classic.", "Onward, explorer!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "Fool", "Fool's Cap", 2000, "Bells included.", "Jingle jingle!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Head, "PlantHat", "Plant Hat", 2000, "Grown right here in the jungle.", "Blend right in!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Body, "ChefJacket", "Chef Jacket", 1500, "Whites for the kitchen.", "Yes, chef!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Body, "ClownCostume", "Clown Costume", 1500, "Baggy and bright.", "Time for the circus!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Body, "ConstructionClothes", "Construction Clothes", 1500, "High visibility.", "Back to work!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Body, "GrandmaClothes", "Grandma Clothes", 2000, "A cardigan and pearls.", "Cosy!", false),
		Listing(ShopItem.PowerType.Vanity, ShopItem.ItemSlot.Body, "Tuxedo", "Tuxedo", 2500, "Black tie for the jungle.", "Sharp!", false),
	};

	// How many permanent powers may be on at once (the pre-game screen has three slots).
	public int TotalPowers = 3;
	public int CurrentUsedPowers;
	public List<string> PermPowerUps = new List<string>();

	// Friend names in Buddy order, so (int)Buddy and TempPowerUps.IndexOf(name) index the same count.
	public List<string> TempPowerUps = new List<string> { "Ape", "Shep", "Tookie", "Magnolia" };
	public List<int> TempPowerCounts = new List<int> { 0, 0, 0, 0 };
	public List<Friend_Platform_Property.Buddy> ActiveTemps = new List<Friend_Platform_Property.Buddy>();

	public Inventory Skin = new Inventory();

	// Hours between two free friend uses.
	[SerializeField]
	private float m_FreebieHours = 24;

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
			DontDestroyOnLoad(gameObject);
		}

		// Read the saved shop state and loadouts (a new save has no loadouts yet: they start from the listings).
		UserData data = GameManager.saveData;
		for (int i = 0; i < ShopListings.Count && data.ItemsOwned != null && i < data.ItemsOwned.Length; i++)
		{
			ShopListings[i].Owned = data.ItemsOwned[i];
			ShopListings[i].On = data.ItemsOn[i];
		}

		if (data.Perma != null)
		{
			for (int i = 0; i < data.Perma.Length; i++)
				if (data.PermaToggles[i])
					PermPowerUps.Add(data.Perma[i]);
		}
		else
		{
			foreach (ShopItem item in ShopListings)
				if (item.PowerUpType == ShopItem.PowerType.Perma && item.On)
					PermPowerUps.Add(item.Literal);
		}
		CurrentUsedPowers = PermPowerUps.Count;

		for (int i = 0; data.TempCount != null && i < data.TempCount.Length && i < TempPowerCounts.Count; i++)
			TempPowerCounts[i] = data.TempCount[i];

		if (data.Skin != null)
			Skin = data.Skin;

		SaveLoadouts();
	}

	// Switches a permanent power on (once).
	public void AddPermPower(string literal)
	{
		if (!PermPowerUps.Contains(literal))
			PermPowerUps.Add(literal);
		CurrentUsedPowers = PermPowerUps.Count;
		SaveLoadouts();
	}

	// Switches a permanent power off; one that is not on is left alone.
	public void RemovePermaPower(string literal)
	{
		PermPowerUps.Remove(literal);
		CurrentUsedPowers = PermPowerUps.Count;
		SaveLoadouts();
	}

	// One more use of a friend; names that are not friends (other power-up behaviours) are ignored.
	public void AddTempPower(string literal)
	{
		int i = TempPowerUps.IndexOf(literal);
		if (i < 0)
			return;
		TempPowerCounts[i]++;
		SaveLoadouts();
	}

	// One use of a friend spent (or a purchase undone), never below zero.
	public void RemoveTempPower(string literal)
	{
		int i = TempPowerUps.IndexOf(literal);
		if (i < 0)
			return;
		TempPowerCounts[i] = Mathf.Max(0, TempPowerCounts[i] - 1);
		SaveLoadouts();
	}

	public void ClearActiveTemps()
	{
		ActiveTemps.Clear();
	}

	// Wears a costume piece in its listing's slot.
	public void AddVanity(string literal)
	{
		ShopItem item = ShopListings.Find(l => l.Literal == literal);
		if (item == null)
			return;
		if (item.Slot == ShopItem.ItemSlot.Head)
			Skin.Head = literal;
		else if (item.Slot == ShopItem.ItemSlot.Body)
			Skin.Body = literal;
		SaveLoadouts();
	}

	// Takes a costume piece off; a slot holding another piece is left as it is.
	public void RemoveVanity(string literal)
	{
		if (Skin.Head == literal)
			Skin.Head = string.Empty;
		if (Skin.Body == literal)
			Skin.Body = string.Empty;
		SaveLoadouts();
	}

	public bool FreebieAvailable()
	{
		return DateTime.Now >= NextFreebie();
	}

	// Despite the name, the time left until the next free friend use, as hours:minutes:seconds.
	public string TimeSinceLastFreebie()
	{
		TimeSpan left = NextFreebie() - DateTime.Now;
		if (left < TimeSpan.Zero)
			left = TimeSpan.Zero;
		return (int)left.TotalHours + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
	}

	private DateTime NextFreebie()
	{
		return GameManager.saveData.LastFreebie.AddHours(m_FreebieHours);
	}

	// Writes the loadouts into the save: the powers and costume pieces owned or on, with whether each is on.
	private void SaveLoadouts()
	{
		UserData data = GameManager.saveData;
		List<string> perma = new List<string>(), vanity = new List<string>();
		foreach (ShopItem item in ShopListings)
		{
			if (item.PowerUpType == ShopItem.PowerType.Perma && (item.Owned || PermPowerUps.Contains(item.Literal)))
				perma.Add(item.Literal);
			else if (item.PowerUpType == ShopItem.PowerType.Vanity && (item.Owned || item.Literal == Skin.Head || item.Literal == Skin.Body))
				vanity.Add(item.Literal);
		}
		data.Perma = perma.ToArray();
		data.PermaToggles = perma.ConvertAll(l => PermPowerUps.Contains(l)).ToArray();
		data.PowersOn = CurrentUsedPowers;
		data.Temp = TempPowerUps.ToArray();
		data.TempCount = TempPowerCounts.ToArray();
		data.Vanity = vanity.ToArray();
		data.VanityToggles = vanity.ConvertAll(l => l == Skin.Head || l == Skin.Body).ToArray();
		data.Skin = Skin;
	}

	private static ShopItem Listing(ShopItem.PowerType type, ShopItem.ItemSlot slot, string literal, string title, int cost,
		string description, string popUp, bool owned)
	{
		return new ShopItem
		{
			PowerUpType = type, Slot = slot, Literal = literal, Title = title, Description = description, PopUpMessage = popUp,
			Cost = cost, Cost16Off = cost * 84 / 100, Cost33Off = cost * 67 / 100, Owned = owned, On = owned,
		};
	}
}
