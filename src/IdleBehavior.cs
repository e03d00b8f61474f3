using UnityEngine;

public class IdleBehavior : StateMachineBehaviour {

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<Player_FSM_Handler>()._playerData.flickForce.magnitude < animator.GetComponent<Player_FSM_Handler>()._playerData.flickForceThreshold)
        {
            animator.SetBool("forceIdle", true);
        }
    }
}
