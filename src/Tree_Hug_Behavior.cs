/*
 * Plays the hug SFX on state entry.
 */
using UnityEngine;

public class Tree_Hug_Behavior : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "hug");
	}
}
