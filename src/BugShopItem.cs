/// <summary>
/// Data for one shop listing, filled in the Inspector; Restore marks a restore-purchases entry
/// rather than a purchase.
/// </summary>
[System.Serializable]
public class BugShopItem 
{
	public string Title;
	public string	Description;
	public UnityEngine.Sprite Art;
    public float Cost;
    public int BugAmount;
    public bool Restore;
}
