/*
 * On state entry, swaps in one of the idle override controllers together with its matching waiting
 * sound. Both lists are read with the same index, so they must line up. At night during loading or
 * pre-game, index 2 is forced.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdleReplacer : StateMachineBehaviour {

    public List<AnimatorOverrideController> idleCtrl = new List<AnimatorOverrideController>();
    public List<string> animSound = new List<string>();

    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(GameManager.Instance.timeMode == GameManager.TimeMode.Night && (HUDManager.Instance.GetState() == HUDManager.HUDState.Loading || HUDManager.Instance.GetState() == HUDManager.HUDState.PreGame))
        {
            animator.runtimeAnimatorController = idleCtrl[2];
            animator.GetComponent<Player_FSM_Handler>().waitingSound = animSound[2];
        }
        else
        {
            // The integer Random.Range excludes its maximum: with three controllers the pick is 0,
            // 1 or 2, and a pick of 2 gets a longer idle time.
            int random = Random.Range(0, idleCtrl.Count);
            if (random == 2)
                animator.GetComponent<Player_FSM_Handler>().idleTime = 5;
            else animator.GetComponent<Player_FSM_Handler>().idleTime = 2;
            animator.runtimeAnimatorController = idleCtrl[random];
            animator.GetComponent<Player_FSM_Handler>().waitingSound = animSound[random];
        }
    }
}
