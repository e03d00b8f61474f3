using UnityEngine;

public class BounceCountResetter : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.GetComponent<Player_FSM_Handler>().noOfBouncy = 0;
    }
}
