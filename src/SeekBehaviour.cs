/*
 * Steers toward the component's Target at MaxSpeed and returns the desired velocity minus the
 * current velocity.
 */
using UnityEngine;

/// <summary>
/// The seek steering behaviour will cause the gameObject it's attached to to try and seek/reach the target which 
/// is kept within the steering components.
/// </summary>
public class SeekBehaviour : SteeringBehaviourBase
{
    //Just declerations of temporary variables to be used in the calculateForce() method
    protected Vector3 desiredVelocity;

    //The default implementation of this method makes the gameObject seek/travel towards the target
    public override Vector3 calculateForce()
    {
        desiredVelocity = steeringComponent.Target - gameObject.transform.position;
        // At the target the direction normalizes to zero, so the force only cancels the current
        // velocity.
        desiredVelocity.Normalize();

        desiredVelocity = desiredVelocity * steeringComponent.MaxSpeed;
        return desiredVelocity - steeringComponent.Velocity;
    }
}
