/*
 * Animator state behaviour that drives the player's hand and foot IK targets from a ragdoll while
 * its state runs. Entering or leaving the state can switch the handler's doIK flag on or off,
 * depending on ikEnter and ikExit. Each update moves the hand targets onto the ragdoll hands. When
 * a latch point exists, it also drops the foot targets onto platforms found below it.
 */
using UnityEngine;

public class RagdollAnimatorIK : StateMachineBehaviour
{
    Player_FSM_Handler _handler;
    public LayerMask platformLayer;
    public bool ikEnter;
    public bool ikExit;
    public float lerpSpeed = 20f;
    public float verticalOffset = 0.2f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();

        if (ikEnter)
        {
            _handler.doIK = true;
        }

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)

    {
        if (_handler._ctrl.flip == false)
        {
            // Keeps the handle's offset from its target: with the handle at (1,0), the target at
            // (0,0) and the ragdoll hand at (5,2), the target moves to (4,2).
            _handler.Left_IK.position = _handler.Ragdoll_LH.position - (_handler.Left_IK_Handle.position - _handler.Left_IK.position);

            _handler.Right_IK.position = _handler.Ragdoll_RH.position - (_handler.Right_IK_Handle.position - _handler.Right_IK.position);

            _handler.Left_IK.rotation = _handler.Ragdoll_LH.rotation;
            _handler.Right_IK.rotation = _handler.Ragdoll_RH.rotation;
        }



        else
        {
            // When flipped, each target follows the opposite ragdoll hand, and rotations are left
            // unchanged.
            _handler.Left_IK.position = _handler.Ragdoll_RH.position - (_handler.Left_IK_Handle.position - _handler.Left_IK.position);

            _handler.Right_IK.position = _handler.Ragdoll_LH.position - (_handler.Right_IK_Handle.position - _handler.Right_IK.position);


        }

        if (_handler.latchPoint)
        {
            
            
            Vector2 origin = new Vector2(_handler.L_Left_IK.position.x, _handler.latchPoint.position.y);

            // Casts 1.5 units down from the foot's x at latch height; only hits on objects named
            // Up are used, and a later hit overwrites an earlier one.
            RaycastHit2D[] hits = Physics2D.RaycastAll(origin, -Vector2.up, 1.5f, platformLayer);

            foreach (var hit in hits)
            {

                if (hit.collider.gameObject.name == "Up")
                {
                    // The foot target sits verticalOffset below the hit point.
                    _handler.L_Left_IK.position = (Vector3)hit.point + verticalOffset * Vector3.down;
                }

            }

            Vector2 origin2 = new Vector2(_handler.L_Right_IK.position.x, _handler.latchPoint.position.y);

            RaycastHit2D[] hits2 = Physics2D.RaycastAll(origin2, -Vector2.up, 1.5f, platformLayer);

            
            foreach (RaycastHit2D hit in hits2)
            {

                if (hit.collider.gameObject.name == "Up")
                {
                    _handler.L_Right_IK.position = (Vector3)hit.point + verticalOffset * Vector3.down;
                }
            }

        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();

        if (ikExit)
        {
            _handler.doIK = false;
        }
    }

}
