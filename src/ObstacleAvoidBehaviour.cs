/*
 * Pushes the agent away from obstacles that overlap its trigger. OnTriggerStay2D computes a force
 * from each circle-collider obstacle tagged Obstacle and raises a flag. calculateForce hands that
 * force out once and clears the flag, so a push comes only after a fresh trigger report.
 */
using UnityEngine;

/// <summary>
/// This is the force for making the player more responsive to incoming debris.
/// </summary>
public class ObstacleAvoidBehaviour : SteeringBehaviourBase
{
    private BoxCollider2D boxCollider;

    private bool applyForce;
    /// <summary>
    /// With several obstacles in one step, the last report overwrites the earlier force.
    /// </summary>
    private Vector3 steeringForce;

    void Start()
    {
        boxCollider = this.GetComponentInParent<BoxCollider2D>();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        CircleCollider2D circleCollider = other as CircleCollider2D;
        if (circleCollider != null && boxCollider != null && (other.gameObject.tag == "Obstacle"))
        {
            applyForce = true;
            steeringForce = Vector3.zero;

            //Caclulate the distance of the obstacle from our player
            Vector3 relativePos 
                = gameObject.transform.InverseTransformPoint(other.gameObject.transform.position);

            //Calculate a reduction depending on where the object is relative to the player.
            //We want to apply less force the close it gets to the head of the player.
            float scaleReduction = 1 + (boxCollider.size.x - relativePos.x) / boxCollider.size.x;

            // scaleReduction is 1 + (width − x)/width in local space: width 2 and x 1 give 1.5,
            // and x 2 gives 1, so obstacles farther along local x push less vertically.
            steeringForce.y = (circleCollider.radius - relativePos.y) * scaleReduction;
            float tunningFactorX = 0.2f;
            steeringForce.x = (circleCollider.radius - relativePos.x) * tunningFactorX;
            // Turned into world space as a vector: the object's own position is taken off.
            steeringForce = gameObject.transform.TransformPoint(steeringForce) - gameObject.transform.position;
        }
    }

    public override Vector3 calculateForce()
    {
        if (applyForce)
            {
            applyForce = false;
            return steeringForce;
        }
        return Vector3.zero;
    }
}
