/*
 * Animator behaviour that holds the player onto a climbable during its state machine. On entry it
 * saves the animator transform's rotation and local position, both here and on the
 * Player_FSM_Handler. Once near the latch point, each update reparents the trigger's centerPoint
 * under the player and matches the animator's position and z rotation to the climbable. On exit it
 * restores the saved pose and returns centerPoint to the trigger's parent object.
 */
using UnityEngine;

public class Rotate_ClimbingGeorge : StateMachineBehaviour {

	private Player_FSM_Handler _handler;

	private Quaternion trueRot;
	private Vector3 truePos;

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Acts only once the player is within 0.1 units of latchPoint.
		if (Vector3.Distance (_handler._playerData.transform.position, _handler.latchPoint.transform.position) < 0.1f) {

			_handler._playerData.GetComponent<CanLand>().currentTrigger.parent.centerPoint.transform.parent = _handler._playerData.transform;
			animator.transform.localPosition = _handler._playerData.GetComponent<CanLand>().currentTrigger.parent.centerPoint.transform.localPosition;
			// The sign of the cosine of the y euler angle decides whether the climbable's z angle
			// is applied as is or negated.
			animator.transform.rotation =Quaternion.Euler(animator.transform.rotation.eulerAngles.x,animator.transform.rotation.eulerAngles.y,Mathf.Sign(Mathf.Cos(animator.transform.rotation.eulerAngles.y))*_handler._playerData.GetComponent<CanLand>().currentTrigger.parent.transform.rotation.eulerAngles.z);
		}
	}

	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
		_handler = animator.GetComponent<Player_FSM_Handler> ();
		_handler.trueRot = animator.transform.rotation;
		_handler.truePos = animator.transform.localPosition;
		trueRot = animator.transform.rotation;
		truePos = animator.transform.localPosition;
	}

	// OnStateMachineExit is called when exiting a state machine via its Exit Node
	override public void OnStateMachineExit(Animator animator, int stateMachinePathHash) {
		animator.transform.localPosition = truePos;
		animator.transform.rotation =trueRot;
		// Undoes the reparenting done in OnStateUpdate; CanLand must still hold currentTrigger
		// here.
		_handler._playerData.GetComponent<CanLand> ().currentTrigger.parent.centerPoint.transform.parent = _handler._playerData.GetComponent<CanLand> ().currentTrigger.parent.transform;
	}
}
