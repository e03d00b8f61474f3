/*
 * On entering the state, turns off resetAnimOffset on the player's FSM handler.
 */
using UnityEngine;

public class StopClimbRotation : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player_FSM_Handler fsm = animator.GetComponent<Player_FSM_Handler>();
        fsm.resetAnimOffset = false;
    }
}
