/*
 * Sets the climb animator bool each frame from whether a climb trigger is set, and clears jump
 * once when climbing starts.
 */
using UnityEngine;

public class CanClimb : MonoBehaviour {


	public string animString = "climb";
	public Climbable_Trigger currentTrigger;
	private Animator anim;
	private Climbable_Trigger lastTrigger;

	void Start () {
		anim = GetComponent<PlayerData> ().animator;
	}
	
	// Update is called once per frame
	void Update () {
		anim.SetBool (animString, (currentTrigger != null));
		// This is true only on the first frame that has a trigger after a frame without one, so
		// jump is cleared once on entry.
		if(lastTrigger == null && currentTrigger != null)
		{
			anim.SetBool("jump", false);
		}
		lastTrigger = currentTrigger;
	}
}
