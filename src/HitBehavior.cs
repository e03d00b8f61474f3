using UnityEngine;

public class HitBehavior : StateMachineBehaviour
{

    private Player_FSM_Handler _handler;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler._playerData.rb.velocity = Vector2.zero;
        _handler._playerData.rb.isKinematic = true;
    }
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler._playerData.rb.isKinematic = false;
    }
}
