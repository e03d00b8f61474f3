/*
 * Clears the animator's "infectedturn" bool when the turn state exits, so the turn will not
 * replay.
 */
using UnityEngine;

public class InfectedBugTurnBehaviour : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("infectedturn", false);
    }
}
