/*
 * On leaving the sub-state machine, switches the animator back to normalClimbController.
 */
using UnityEngine;

public class SwingToNormal : StateMachineBehaviour {
    public AnimatorOverrideController normalClimbController;

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        animator.runtimeAnimatorController = normalClimbController;
    }
}
