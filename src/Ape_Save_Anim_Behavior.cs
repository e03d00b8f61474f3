/*
 * Each frame in this state, if both CallApe and ApeSave are set, forces landIdle on and swaps the
 * animator's controller to apeSaveAnim.
 */
using UnityEngine;

public class Ape_Save_Anim_Behavior : StateMachineBehaviour{
    public AnimatorOverrideController apeSaveAnim;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (animator.GetBool("CallApe") && animator.GetBool("ApeSave")) {
            animator.SetBool("landIdle", true);//makes sure we play landIdle instead of a more generic Idle
            animator.runtimeAnimatorController = apeSaveAnim;
        }
    }
}
