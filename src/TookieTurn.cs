/*
 * Fires turn once the object is over 99% of the RotateAroundObject radius from its target
 * horizontally.
 */
using UnityEngine;

public class TookieTurn : StateMachineBehaviour {
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(Mathf.Abs(animator.transform.position.x - animator.GetComponent<RotateAroundObject>().target.position.x) > 0.99f * animator.GetComponent<RotateAroundObject>().radius){
			animator.SetTrigger("turn");
		}
	}
}
