using UnityEngine;

public class LandFlipBehavior : StateMachineBehaviour {

    private Player_FSM_Handler _handler;

    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        if (_handler._playerData.GetComponent<CanLand>().currentTrigger)
        {
            _handler.flip = (_handler._playerData.GetComponent<CanLand>().currentTrigger.parent.transform.position.x < 0);
        }
    }

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_handler._playerData.GetComponent<CanLand>().currentTrigger)
        {
            _handler.flip = (_handler._playerData.GetComponent<CanLand>().currentTrigger.parent.transform.position.x < 0);
        }
        else
        {
            _handler.flip = (GameManager.Instance._playerState.transform.position.x < 0);
        }
    }
}
