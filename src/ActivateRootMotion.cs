/*
 * Turns root motion on while this state plays and off on exit, even if it was already on before
 * entry.
 */
using UnityEngine;

public class ActivateRootMotion : StateMachineBehaviour {
    //Called whenever the SMB starts executing
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.applyRootMotion = true;
    }

    //Called when that SMB finishes executing
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.applyRootMotion = false;
    }
}
