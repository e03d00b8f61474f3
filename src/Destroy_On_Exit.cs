/*
 * Deactivates the animator's whole game object once the Animator leaves the state holding this
 * behaviour.
 */
using UnityEngine;

public class Destroy_On_Exit : StateMachineBehaviour {

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Disable the gameObject when the animation come to the last frame
		animator.gameObject.SetActive (false);
	}
}
