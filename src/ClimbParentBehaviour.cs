/*
 * Caches the animator object's Player_FSM_Handler each time its state is entered; nothing else
 * here reads it.
 */
using UnityEngine;

public class ClimbParentBehaviour : StateMachineBehaviour
{
    Player_FSM_Handler _handler;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
    }


}
