/*
 * While this state runs, it turns the ragdoll off again: if the hip object is inactive, the dead
 * flag is off and graphicSwitchLock is clear, it reactivates the hip and hides every limb sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class forceRagdollOff : StateMachineBehaviour {
   
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	Player_FSM_Handler _handler;
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		_handler = animator.GetComponent<Player_FSM_Handler>();
	}
	
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Activating the hip makes this test false, so the swap runs once until something
		// deactivates the hip again.
		if(!_handler._playerData.hip.activeSelf && !animator.GetBool ("dead") && !_handler._playerData.graphicSwitchLock){
			_handler._playerData.hip.SetActive(true);
			foreach (Ragdoll_Limbs limb in _handler._playerData.limbs){
				foreach (SpriteRenderer graphics in limb.limbSprite){
					graphics.enabled = false;
				}
			}
		}
		
	}
	
}
