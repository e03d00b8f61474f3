/*
 * Entering or leaving a sub-state machine while both powerup and climbed are set clears powerup
 * and landIdle and leaves climbed unchanged; both hooks run the same check.
 */
using UnityEngine;

public class PowerUpClimbDisable : StateMachineBehaviour
{

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
        if (animator.GetBool("powerup") && animator.GetBool("climbed"))
        {
            animator.SetBool("landIdle", false);
            animator.SetBool("powerup", false);
        }
    }

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (animator.GetBool("powerup") && animator.GetBool("climbed"))
        {
            animator.SetBool("landIdle", false);
            animator.SetBool("powerup", false);
        }
    }

}
