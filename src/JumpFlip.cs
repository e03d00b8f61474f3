/*
 * Turns the player toward its horizontal movement while jumping: each sub-state-machine entry
 * caches the handler, then every update sets flip from the sign of the body's x velocity, ignoring
 * speeds of 1 or less.
 */
using UnityEngine;

public class JumpFlip : StateMachineBehaviour
{
    private Player_FSM_Handler _handler;
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (Mathf.Abs(_handler._playerData.GetComponent<Rigidbody2D>().velocity.x) > 1)
        {
            _handler.flip = (_handler._playerData.GetComponent<Rigidbody2D>().velocity.x > 0);
        }
    }

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
    }
}
