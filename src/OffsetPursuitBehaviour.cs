/*
 * Follows PursuitObject at Offset, expressed in that object's rotated frame, and uses arrive so it
 * slows down near the point.
 */
using UnityEngine;

/// <summary>
/// This behaviour uses the arrive behaviour that has been extended from the seek behaviour.
/// I am extending this from the arrive behaviour instaed of the seek so that we may slow down
/// near the target to ensure that the target doesn't 'overshoot'.
/// </summary>
public class OffsetPursuitBehaviour : ArriveBehaviour
{
    public GameObject PursuitObject;
    public Vector3 Offset;

    public override Vector3 calculateForce()
    {
        if (PursuitObject != null)
        {
            // Rotates the offset direction and restores its length, so the point is the pursued
            // position plus the rotated Offset.
            Vector3 normalizedOffset = PursuitObject.transform.rotation * Offset.normalized;
            normalizedOffset = (normalizedOffset * Offset.magnitude) + PursuitObject.transform.position;
            // Overwrites the Target that other behaviours on the same component also read.
            steeringComponent.Target = normalizedOffset;
            return base.calculateForce();
        }
        return Vector3.zero;
    }
}
