/*
 * Keeps the hero in the jump animation while fallingFromSpit is set, and restores normal collision
 * once he starts falling after being spat out.
 */
using UnityEngine;

public class ActivateFallingCol : StateMachineBehaviour {

    //Called whenever the SMB starts executing
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (animator.GetBool("fallingFromSpit")) {
            animator.SetBool("jump", true);//Assures that George uses the jump section when animating.
        }
    }

    //Called Once per frame while that SMB is executing
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Repeated each frame, not only on entry, so jump stays true for as long as
        // fallingFromSpit is set.
        if (animator.GetBool("fallingFromSpit")) {
            animator.SetBool("jump", true);
        }

        //If we're falling AND we were shot out by a spit, reactivate the col once we're falling.
        //Using velocity because using rb.position would require us to add a NEW variable.

        //Only reactivate once we're falling so we don't accidentally kill George if they run into something they shouldn't.
        if (animator.GetComponent<Player_FSM_Handler>()._playerData.rb.velocity.y < -.1f && animator.GetBool("fallingFromSpit")) {
            // Clearing fallingFromSpit first means this restore, and the jump forcing above, run
            // only once per spit.
            animator.SetBool("fallingFromSpit", false);
            animator.GetComponent<Player_FSM_Handler>()._playerData.mainCol.enabled = true;
            // Shep's active flag is turned off in the same frame that the main collider comes
            // back.
            animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Shep>().active = false;
        }
    }

    //Called when that SMB finishes executing
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}
