/*
 * Swings the object about z with a cosine curve. It either swings all the time, or, if
 * activatedByGeorge is set, only while the player is on, through the Move coroutine.
 */
using UnityEngine;
using System.Collections;

public class Rotate_Trigger_Property : Trigger_Properties {

	public float maxAngle;
	public float swingFrequency; //frequency of vine swinging back and forth
	public bool activatedByGeorge;
	private Quaternion initialRot;
	private float initialTime;
	public float dir;
	// Use this for initialization
	void Start () {
		initialRot = myTrigger.parent.transform.rotation;
	}
	
	public override void OnGeorgeEnter()
	{
		if (myTrigger.currentGameObject.transform.position.x > myTrigger.parent.transform.position.x) {
			dir = 1;		
		}else {
			dir = -1;		
		}

		if (activatedByGeorge) 
		{
			StartCoroutine("Move");
		}
	}

	public override void OnGeorgeExit()
	{
		if (activatedByGeorge) 
		{
			StopCoroutine("Move");
		}
	}

	public override void OnUpdate()
	{
		if (!activatedByGeorge)
		{
			// cos(x + π/2) equals -sin(x), so the angle starts at 0 and reaches -dir*maxAngle
			// after a quarter period.
			transform.rotation = Quaternion.Euler(0.0f,0.0f,dir*maxAngle*Mathf.Cos(swingFrequency*Time.time + Mathf.PI/2));
		}
		else 
		{
			if (!georgeWasHere)
			{
				// Moves 12% of the way each frame from the parent's rotation toward the rotation
				// saved in Start.
				transform.rotation = Quaternion.Slerp(myTrigger.parent.transform.rotation,initialRot,.12f);
			}
		}
	}

	IEnumerator Move()
	{
		float t = Time.time;
		bool start = false;
		while(true)
		{
			// Waits for the agent's reached flag and then half a second, and resets the phase so
			// the swing starts from angle 0.
			if (myTrigger.currentAgent.anim.GetBool("reached") && !start) {
				yield return new WaitForSeconds(.5f);
				start = true;
				t = Time.time;
			}

			if (start) {
				transform.rotation = Quaternion.Euler(0.0f,0.0f,dir*maxAngle*Mathf.Cos(swingFrequency*(Time.time-t) + Mathf.PI/2));
			}
			yield return null;
		}
	}
}
