/*
 * Every frame in this state, snaps the player object onto Shep's trunk position and hides the pull
 * ring, so the hero rides the trunk.
 */
using UnityEngine;

public class AttachGeorgetoTrunk : StateMachineBehaviour {

    //OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Player_FSM_Handler>()._playerData.transform.position = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Shep>().trunk.transform.position;
        animator.GetComponent<Player_FSM_Handler>()._playerData.pullRing.SetActive(false);
    }
}
