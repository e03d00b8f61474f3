/*
 * When a bug's turn animation state exits, mirrors the bug and clears turn so pacing resumes.
 */
using UnityEngine;

public class BugTurnBehaviour : StateMachineBehaviour
{
	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.gameObject.GetComponent<BugBehaviour> ().FlipSprite ();
		animator.SetBool ("turn", false);
	}
}
