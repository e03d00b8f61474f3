/*
 * Turns the death hit normal into a tilt angle for the handler and switches rotation on while the
 * state lasts. On exit it stops rotating and asks for a snap rotation instead.
 */
using UnityEngine;

public class DeathFallBehavior : StateMachineBehaviour
{
    Player_FSM_Handler _handler;
    float angle;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();

        //Check hit angle
        Vector2 temp = Vector3.Cross(_handler.deathHitNormal, Vector3.forward) * Mathf.Sign(_handler.deathHitNormal.x);

        // The cross product with forward gives the surface tangent. For a floor normal (0,1) the
        // tangent is (1,0), so the angle is 90.
        angle = Vector2.Angle(temp.normalized, Vector2.up) * Mathf.Sign(temp.x);

        _handler.deathAngle = angle;
        _handler.rotate = true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler.rotate = false;
        // Rotation hands over to snapRotate as the fall state ends.
        _handler.snapRotate = true;
    }
}
