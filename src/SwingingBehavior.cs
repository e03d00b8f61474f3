/*
 * Sets the player state to Swinging both on entering this state and on entering its sub-state
 * machine. Either entry path therefore updates PlayerStateData.
 */
using UnityEngine;

public class SwingingBehavior : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Player_FSM_Handler _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();

          _handler._playerData._state.currentState = PlayerStateData.PlayerState.Swinging;
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        Player_FSM_Handler _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();
        _handler._playerData._state.currentState = PlayerStateData.PlayerState.Swinging;

    }



}
