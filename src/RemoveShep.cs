/*
 * When its animator state exits, turns off the player's Shep active flag and removes the temporary
 * Shep power.
 */
using UnityEngine;

public class RemoveShep : StateMachineBehaviour {


	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		GameManager.Instance._playerState.GetComponent<Shep> ().active = false;
		PowerUpManager.Instance.RemoveTempPower ("Shep");


	}
}
