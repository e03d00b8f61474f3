/*
 * Seeks the target at full speed from far away; within SlowDownDistance it asks for a speed that
 * shrinks with distance so the agent eases in.
 */
using UnityEngine;

public class ArriveBehaviour : SeekBehaviour
{
    //The distance from the target the gameobject will start to slow down
    public float SlowDownDistance = 3;

    //The agressiveness of the deceleration (between 0.4 & 2).
    public int Deceleration = 2;

    public override Vector3 calculateForce()
    {
        Vector3 toTarget = steeringComponent.Target - this.gameObject.transform.position;
        float distance = toTarget.magnitude;
        if (distance > SlowDownDistance)
        {
            //If we are farther away then just seek target
            return base.calculateForce();
        }
        else if (distance <= SlowDownDistance && distance > 0.01)
        {
            //If we are within the slowdown distance then slow down
            //so that we stop at the target
            float speed = distance / ((float)Deceleration * 1.25f);
            // Speed is distance / (Deceleration · 1.25), capped at MaxSpeed: a distance of 2 with
            // Deceleration 2 gives 0.8.
            speed = (speed < steeringComponent.MaxSpeed) ? speed : steeringComponent.MaxSpeed;
            float distanceScalar = speed / distance;
            Vector3 newVelocity = toTarget * distanceScalar;
            return newVelocity - steeringComponent.Velocity;
        }
        // Within 0.01 of the target no force is returned, which also avoids dividing by a
        // near-zero distance.
        return Vector3.zero;
    }
}
