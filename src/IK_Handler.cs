using UnityEngine;

public class IK_Handler : StateMachineBehaviour
{
    private Player_FSM_Handler _handler;
    public float lerpSpeed = 20;

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler.Left_IK.position = Vector3.Lerp(_handler.Left_IK.position, _handler.LH_Init_Pos, lerpSpeed * Time.deltaTime);
        _handler.Right_IK.position = Vector3.Lerp(_handler.Right_IK.position, _handler.RH_Init_Pos, lerpSpeed * Time.deltaTime);
    }

    // OnStateMachineEnter is called when entering a state machine via its Entry Node
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        if (!_handler.ikPosStored)
        {
            _handler.LH_Init_Pos = _handler.Left_IK.position;
            _handler.RH_Init_Pos = _handler.Right_IK.position;
            _handler.ikPosStored = true;
        }
        _handler.Left_IK.position = _handler.Ragdoll_LH.position;
        _handler.Right_IK.position = _handler.Ragdoll_RH.position;
    }

    // OnStateMachineExit is called when exiting a state machine via its Exit Node
    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        _handler.Left_IK.position = _handler.Ragdoll_LH.position;
        _handler.Right_IK.position = _handler.Ragdoll_RH.position;
    }
}
