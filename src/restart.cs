/*
 * When this state exits, it clears PullAndRelease's unlock flag, re-enables that component and
 * hides the intro graphic so pulling can start again.
 */
using UnityEngine;

public class restart : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.GetComponent<George_Start_FSM_Handler>()._data.GetComponent<PullAndRelease>().unlock = false;
		animator.GetComponent<George_Start_FSM_Handler>()._data.GetComponent<PullAndRelease>().enabled = true;
		animator.GetComponent<Intro_Anim_Handler>().graphic.SetActive(false);
	}
}
