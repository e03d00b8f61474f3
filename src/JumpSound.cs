/*
 * A state behaviour whose enter callback is empty, so it has no effect.
 */
using UnityEngine;

public class JumpSound : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
