/*
 * Clears the animator's "bounce" flag as soon as this state is entered, so another bounce needs
 * the flag set again.
 */
using UnityEngine;
public class BounceStartBehavior : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("bounce", false);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
