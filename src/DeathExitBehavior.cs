/*
 * On entering its state, caches the handler and sets the handler's rotateToRagdoll flag.
 */
using UnityEngine;

public class DeathExitBehavior : StateMachineBehaviour
{
    Player_FSM_Handler _handler;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler.rotateToRagdoll = true;
    }
}
