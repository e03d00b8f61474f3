using UnityEngine;

public class CharacterPlatformBehavior : CharacterBehavior {

	public string animJumpString = "jump";
	public string animLandString = "land";
	public bool animValue;
	public bool landingLock;


	// Update is called once per frame
	override protected void Update () {
		base.Update ();
	}


}
