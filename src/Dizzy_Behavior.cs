using UnityEngine;

public class Dizzy_Behavior : StateMachineBehaviour
{
	// OnStateMachineExit is called when exiting a state machine via its Exit Node
	override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
        if(animator.GetComponent<Player_FSM_Handler>().noOfBouncy > 1)
        {
            animator.SetBool("landIdle", true);
            animator.runtimeAnimatorController = dizzy;
        }
    }

    public AnimatorOverrideController dizzy;
}
