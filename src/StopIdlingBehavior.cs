/*
 * Each update, a swipe or a flick force above the threshold clears both idle flags; otherwise
 * forceIdle is set again.
 */
using UnityEngine;

public class StopIdlingBehavior : StateMachineBehaviour {
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player_FSM_Handler fsm = animator.GetComponent<Player_FSM_Handler>();

        if(InputManager.Instance.isSwipe || fsm._playerData.flickForce.magnitude > fsm._playerData.flickForceThreshold)
        {
            animator.SetBool("playerIdle", false);
            animator.SetBool("forceIdle", false);
        }
        else
        {
            animator.SetBool("forceIdle", true);
        }
    }
}
