/*
 * Restores normal game speed by setting Time.timeScale to 1 on state entry.
 */
using UnityEngine;

public class TimescaleSetter : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Time.timeScale = 1;
	}
}
