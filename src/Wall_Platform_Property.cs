/*
 * On player entry, moves the parent platform's latch point to the player's current height, keeping
 * its x and z.
 */
using UnityEngine;

public class Wall_Platform_Property : Trigger_Properties {
	
	public Wall_Platform_Property() {
		
	}
	public override void OnGeorgeEnter () {
		base.OnGeorgeEnter();
		myTrigger.parent.latchPoint.transform.position = new Vector3(myTrigger.parent.latchPoint.transform.position.x, myTrigger.currentAgent.transform.position.y, myTrigger.parent.latchPoint.transform.position.z);
	}
}
