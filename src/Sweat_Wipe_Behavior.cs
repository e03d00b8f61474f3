/*
 * Starts the sweat-wipe animation and swaps in the sweatWipe controller when the player, measured
 * one unit below its position, crosses up to the bug line between frames; dropping below the line
 * clears the flag. _handler and both heights are set only in OnStateMachineEnter, which must run
 * before any OnStateUpdate.
 */
using UnityEngine;

public class Sweat_Wipe_Behavior : StateMachineBehaviour {
    public AnimatorOverrideController sweatWipe;
	float lastFrameHeight;
	float currentHeight;
	Player_FSM_Handler _handler;

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		currentHeight = _handler._playerData.transform.position.y - 1;
		if(lastFrameHeight <= GameManager.Instance.bugLineIndicator.position.y){ // going upward.
			if(GameManager.Instance.bugLineIndicator.position.y <= currentHeight){
				animator.SetBool("sweatWipe",true);
				animator.runtimeAnimatorController = sweatWipe;
			}
		}
		if(currentHeight < GameManager.Instance.bugLineIndicator.position.y){
			animator.SetBool("sweatWipe",false);
		}

		lastFrameHeight = _handler._playerData.transform.position.y - 1;
	}

	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash){
		_handler = animator.GetComponent<Player_FSM_Handler>();
		this.currentHeight = this.lastFrameHeight = _handler._playerData.transform.position.y - 1;
	}
}
