/*
 * On state exit, passes the player's main collider to the current landing trigger's
 * OnAnimatorExit.
 */
using UnityEngine;

public class Lerp_End_Behavior : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.OnAnimatorExit(animator.GetComponent<Player_FSM_Handler>()._playerData.mainCol);
    }
}
