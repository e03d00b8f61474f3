/*
 * When the state exits, sets the Tookie controller's active flag to false.
 */
using UnityEngine;

public class KillTookie : StateMachineBehaviour {
    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Tookie_Handler>().tookieCtrl.active = false;
    }
}
