/*
 * On entering the state machine, sets both of the player's jaw sprite renderers to the normal
 * smile sprite.
 */
using UnityEngine;

public class JawResetBehavior : StateMachineBehaviour {

    private Player_FSM_Handler _handler;

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler._playerData.jawRender.sprite = _handler._playerData.normalSmile;
        _handler._playerData.jawRender2.sprite = _handler._playerData.normalSmile;
    }
}
