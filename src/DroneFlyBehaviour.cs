using UnityEngine;

public class DroneFlyBehaviour : StateMachineBehaviour {

    //OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("turn", false);
        if (animator.transform.parent.transform.GetChild(0).GetComponent<Moving_Platform_Property>())
            animator.transform.parent.transform.GetChild(0).GetComponent<Moving_Platform_Property>().RotateBug();

        if (animator.GetComponent<Magnolia_Bug_Handler>())
            animator.GetComponent <Magnolia_Bug_Handler>().RotateBug();
    }
}
