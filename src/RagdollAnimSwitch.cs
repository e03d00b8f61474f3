/*
 * On entering an animator state, swaps the player's graphics between the hip object and the limb
 * sprites. With forwardSwitch true, the hip is shown and the limb sprites are hidden; with it
 * false, the reverse. The swap is skipped on the first entry and while graphicSwitchLock is set,
 * and firstTime is cleared after every entry.
 */
using UnityEngine;

public class RagdollAnimSwitch : StateMachineBehaviour {

	public bool forwardSwitch;

	Player_FSM_Handler _handler;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		_handler = animator.gameObject.GetComponent<Player_FSM_Handler>();

		if (!_handler.firstTime && !_handler._playerData.graphicSwitchLock)
		{
            
			 _handler._playerData.hip.SetActive(forwardSwitch);
			 
			 foreach (Ragdoll_Limbs limb in _handler._playerData.limbs)
			 {
				 foreach (SpriteRenderer sr in limb.limbSprite)
				 {
					 sr.enabled = !forwardSwitch;
				 }
			 }
        }
        _handler.firstTime = false;
    }

	
}
