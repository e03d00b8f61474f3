/*
 * On entering the state, sets "restart" to the opposite of GameManager's StartAnimPlay. On every
 * update while in the state, it sets "start" to true.
 */
using UnityEngine;

public class ResetBehavior : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("restart", !GameManager.Instance.StartAnimPlay);

        }

        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("start", true);
    }
}
