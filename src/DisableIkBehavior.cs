/*
 * Eases the player's left and right IK targets toward the handler's stored hand positions and
 * rotations, both when the state is entered and on every frame it runs. Each step covers a
 * fraction climbLerpRate times deltaTime of the remaining gap, so the targets approach the goal
 * rather than snapping to it.
 */
using UnityEngine;

public class DisableIkBehavior : StateMachineBehaviour {

    private Player_FSM_Handler _handler;

    //OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        // Lerp clamps t to 1, so at a climbLerpRate of 10 and 0.02 s per frame, a fifth of the
        // remaining distance is covered each frame.
        _handler.Left_IK.localPosition = Vector3.Lerp(_handler.Left_IK.localPosition, _handler.LhIK, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localPosition = Vector3.Lerp(_handler.Right_IK.localPosition, _handler.RhIK, _handler.climbLerpRate * Time.deltaTime);

        _handler.Left_IK.localRotation = Quaternion.Slerp(_handler.Left_IK.localRotation, _handler.LhIkR, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localRotation = Quaternion.Slerp(_handler.Right_IK.localRotation, _handler.RhIkR, _handler.climbLerpRate * Time.deltaTime);
    }

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The handler is looked up again here, so the update does not depend on OnStateEnter
        // having stored it.
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler.Left_IK.localPosition = Vector3.Lerp(_handler.Left_IK.localPosition, _handler.LhIK, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localPosition = Vector3.Lerp(_handler.Right_IK.localPosition, _handler.RhIK, _handler.climbLerpRate * Time.deltaTime);

        _handler.Left_IK.localRotation = Quaternion.Slerp(_handler.Left_IK.localRotation, _handler.LhIkR, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localRotation = Quaternion.Slerp(_handler.Right_IK.localRotation, _handler.RhIkR, _handler.climbLerpRate * Time.deltaTime);
    }
}
