using UnityEngine;
public class IdleFlipBehavior : StateMachineBehaviour
{
    private Player_FSM_Handler _handler;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        if (Mathf.Abs(_handler._playerData.flickForce.x) > 100)
        {
            _handler.flip = _handler._playerData.flickForce.x > 0;
        }
       
    }
}
