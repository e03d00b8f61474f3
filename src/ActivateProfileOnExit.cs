/*
 * When the animator leaves this state, tells the intro handler's parent to activate the profile;
 * needs an Intro_Anim_Handler alongside the animator.
 */
using UnityEngine;

public class ActivateProfileOnExit : StateMachineBehaviour {
    //Called whenever the SMB finishes executing
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Intro_Anim_Handler>().parentHandler.ActivateProfile();
    }
}
