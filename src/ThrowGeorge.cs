/*
 * On leaving the state, sets shepThrow on the player animator held by Shep_Handler.
 */
using UnityEngine;

public class ThrowGeorge : StateMachineBehaviour {
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.GetComponent<Shep_Handler>().george.SetBool("shepThrow",true);
	}
}
