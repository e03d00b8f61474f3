/*
 * Runs the idle phase of a swing. Entering the state caches the latch and rigidbody, unlocks the
 * character controller and turns on snapToLatch, so Player_FSM_Handler pins the player to the
 * latch. Once "jumpReady" is set, it releases the pin and requests "jump". Leaving the state
 * clears "landed" and "reached" and always releases the pin.
 */
using UnityEngine;


public class swingidlebehavior : StateMachineBehaviour {

	public Transform latchPoint;

	Transform  myTransform;

	Rigidbody2D myRB;


	 override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

		latchPoint = animator.GetComponent<Player_FSM_Handler>().latchPoint;

		myTransform = animator.GetComponent<Player_FSM_Handler>()._playerData.transform;
		myRB = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>();


		animator.GetComponent<Player_FSM_Handler>()._playerData.characterController.unlock = true;
        animator.GetComponent<Player_FSM_Handler>().snapToLatch = true;
     

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (animator.GetBool("jumpReady"))
        {
            // The pin is released before the jump is requested, so the launch is not pulled back
            // to the latch.
            animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;
            animator.SetBool("jump", true);



        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("landed", false);
        animator.SetBool("reached", false);

        // Releasing again here covers exits that did not go through jumpReady.
        animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;

    }
}
