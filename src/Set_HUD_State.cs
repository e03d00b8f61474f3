/*
 * Sets the HUD to _state when its animator state is entered if enter is true, or when it is exited
 * otherwise.
 */
using UnityEngine;

public class Set_HUD_State : StateMachineBehaviour {
	public HUDManager.HUDState _state;
	public bool enter;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(enter)
			HUDManager.Instance.SetState(_state);
	}
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(!enter)
			HUDManager.Instance.SetState(_state);
	}
}
