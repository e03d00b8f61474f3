/*
 * The costume George wears: the Literal of the worn Vanity shop item for the head and for the body,
 * or an empty string when nothing is worn there. Saved as UserData.Skin.
 */
using System;

[Serializable]
public class Inventory
{
	public string Head = string.Empty;
	public string Body = string.Empty;
}
