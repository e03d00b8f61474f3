/*
 * While in the state, each update eases "forceScaler" 20% of the way to 0 (1, then 0.8, then
 * 0.64), so the decay depends on the frame rate.
 */
using UnityEngine;

public class forceScaleResetter : StateMachineBehaviour {

	



	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetFloat("forceScaler", Mathf.Lerp(animator.GetFloat("forceScaler"), 0f, 0.2f));
	}
}
