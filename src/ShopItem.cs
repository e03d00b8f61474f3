/*
 * Inspector-editable record for one shop listing. Its type and slot decide how a ShopItemObject
 * entry shows the item and what toggling it does.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem
{
    public enum PowerType
    {
        Perma,
        Temp,
		Vanity,
		Meta
    }

	public enum ItemSlot
	{
		Power,
		Head,
		Body,
		Meta
	}

    [Tooltip("Type of powerup this will be")]
    public PowerType PowerUpType;
    [Tooltip("Slot to display on george")]
    public ItemSlot Slot;
    [Tooltip("Name of the shop Item")]
    public string Title;
    [Tooltip("How much Lightbugs the item will cost")]
    public int Cost;
    [Tooltip("How much Lightbugs the item will cost with 16% discount")]
    public int Cost16Off;
    [Tooltip("How much Lightbugs the item will cost with 33% discount")]
    public int Cost33Off;
    [Tooltip("What the Item does")]
    public string Description;
    [Tooltip("String literal for PowerUp manager")]
    public string Literal;
    [Tooltip("MEssage to in popup when collected in game")]
    public string PopUpMessage;
    [Tooltip("Takes a sprite")]
    public Sprite Art;
    [Tooltip("Takes a sprite, Art is rectangle")]
    public Sprite FullArt;
    /// <summary>
    /// Owned and On are runtime state that shop entries flip and copy into save data at the
    /// listing's index.
    /// </summary>
    public bool Owned;
    [Tooltip("Only bug bonus should be true")]
    public bool On;
    [Tooltip("Art for ingame")]
    public Sprite InGame;
}
