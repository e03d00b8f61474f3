/*
 * Produces a slowly drifting heading: a point on a circle ahead of the current velocity moves by a
 * random angle on each call, and the force points toward that point at MaxSpeed.
 */
using UnityEngine;

public class WanderBehaviour : SteeringBehaviourBase
{
    //The default forward distance from the gameObject the circle that needs 
    //to drawn to calculate the displacement target will be drawn
    public float WanderDistance = 2;

    //The default radius of the circle that needs to drawn to calculate the displacement target
    public float WanderRadius = 1;

    //The random wander angle which gets added to on each recalculation of the wander force
    //within a range of -1/2 WanderJitter to +1/2 WanderJitter, in degrees.
    public float WanderJitter = 20;

    //Variable declerations.
    private Vector3 desiredVelocity;
    /// <summary>
    /// In radians, as used by Mathf.Cos and Mathf.Sin; it changes on every call.
    /// </summary>
    private float wanderAngle = 0;

    /// <summary>
    /// Each call draws from Unity's global Random, so the wandering does not replay from a
    /// RandomNumber seed.
    /// </summary>
    public override Vector3 calculateForce()
    {
        //Calculate the center of the circle
        Vector3 circleCenter = steeringComponent.Velocity.normalized;
        circleCenter *= WanderDistance;

        //Create the displacement target outside the circle
        Vector3 displacement = Vector3.right * WanderRadius;

        // len equals WanderRadius when the radius is not negative.
        float len = displacement.magnitude;

        //Calculate the offset using the angle variable.
        //You must imagine that the displacement vector is sticking out from the middle of the circle
        displacement.x = Mathf.Cos(wanderAngle) * len;
        // Example: angle 0, radius 1, velocity (0, 2, 0) and WanderDistance 2 give the centre (0,
        // 2, 0) and the point (1, 2, 0).
        displacement.y = Mathf.Sin(wanderAngle) * len;

        //Add to the angle so that the next time it updates the target will be a bit differnet but still close
        wanderAngle += ((Random.value * WanderJitter) - (WanderJitter * .5f)) * Mathf.Deg2Rad;
        Vector3 wanderTarget = this.gameObject.transform.position + circleCenter + displacement;

        wanderTarget -= this.gameObject.transform.position;
        wanderTarget.Normalize();

        wanderTarget *= steeringComponent.MaxSpeed;
        // The same scaled vector is stored as Target and returned as the force.
        steeringComponent.Target = wanderTarget;
        return wanderTarget;
    }
}
