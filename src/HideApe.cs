using UnityEngine;

public class HideApe : StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        foreach (GameObject apeRoot in animator.GetComponent<Ape_FSM_Handler>().Ape_Root)
            apeRoot.SetActive(false);
    }

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        foreach (GameObject apeRoot in animator.GetComponent<Ape_FSM_Handler>().Ape_Root)
            apeRoot.SetActive(true);
    }
}
