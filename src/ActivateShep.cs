/*
 * On state entry, sets the grab flag on Shep's own animator, found through the player handler's
 * player data.
 */
using UnityEngine;

public class ActivateShep : StateMachineBehaviour {
    //Called whenever the SMB starts executing
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Shep>().shepAnim.SetBool("grab", true);
    }
}
