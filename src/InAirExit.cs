using UnityEngine;

public class InAirExit : StateMachineBehaviour
{

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player_FSM_Handler handler = animator.gameObject.GetComponent<Player_FSM_Handler>();

        handler._playerData._state.currentState = PlayerStateData.PlayerState.InAir;
        handler._playerData.characterController.unlock = false;
        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>().isKinematic = false;

        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>().AddForce(animator.GetComponent<Player_FSM_Handler>()._playerData.flickForce, ForceMode2D.Impulse);


    }
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

}
