using UnityEngine;

public class FlipOnExit : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Puppet2D_GlobalControl>().flip = !animator.GetComponent<Puppet2D_GlobalControl>().flip;
	}
}
