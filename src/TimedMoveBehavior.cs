/*
 * Moves the animator's parent by velocity per second for time seconds after entry, so the defaults
 * move it about one unit right; afterwards it sets the next trigger each update.
 */
using UnityEngine;

public class TimedMoveBehavior : StateMachineBehaviour {
	public float time = 1;
	float timer;
	public Vector2 velocity = new Vector2(1,0);
	public string nextString = "next";
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		timer = 0;
	}
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		timer += Time.deltaTime;
		if(timer < time){
			animator.transform.parent.position += (Vector3)velocity * Time.deltaTime;
		}
		else{
			animator.SetTrigger(nextString);
		}
	}
}
