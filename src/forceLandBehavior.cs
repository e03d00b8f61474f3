/*
 * Forces a landing: once the player has a landing trigger and his vertical acceleration stays
 * above -1 for more than maxTime seconds, clears the jump flag.
 */
using UnityEngine;

public class forceLandBehavior : StateMachineBehaviour
{
	float forceTimer;
	Player_FSM_Handler _handler;
	public float maxTime=1;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		_handler = animator.GetComponent<Player_FSM_Handler>();
		forceTimer = 0;
	}
	
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(!_handler.firstTime && _handler._playerData.GetComponent<CanLand>().currentTrigger != null){
			// Any frame at -1 or below resets the timer, so only an unbroken stretch counts; with
			// maxTime 1, that means over one second.
			if (_handler._playerData.accelaration.y>-1) {
				forceTimer+=Time.deltaTime;
			} else {
				forceTimer = 0;
			}
			if (forceTimer > maxTime) {
				animator.SetBool("jump",false);
			}
		}
	}
}
