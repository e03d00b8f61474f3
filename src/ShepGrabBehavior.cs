/*
 * On entering the state, stops the player's latch snapping and moving, fully attaches the camera
 * and makes the player invincible.
 */
using UnityEngine;

public class ShepGrabBehavior : StateMachineBehaviour {
	Player_FSM_Handler _handler;
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		_handler = animator.GetComponent<Player_FSM_Handler>();
		_handler.snapToLatch = false;
		_handler.moveToLatch = false;
		CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Attached);
		CameraSystem.Instance.fullyAtatched = true;
		GameManager.Instance._playerState.Invincibility(true);
	}
}
