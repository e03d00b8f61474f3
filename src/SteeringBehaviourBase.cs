using UnityEngine;

/// <summary>
/// The base class for creating a steering behaviour.
/// We can assign mutiple steering behaviours to anyone gameObject with the 
/// same SteeringBehaviourComponent assigned to it. Make sure the SteeringBehaviourBase
/// derivatives are on the same game component as the SteeringBehaviourComponent.
/// Once that is done then we just must make sure that the Target property is set to whatever point
/// in world space that the gameObject needs to steer towards. Then we can chose our preffered behaviour 
/// for the gameObject
/// </summary>
public abstract class SteeringBehaviourBase : MonoBehaviour
{
    /// <summary>
    /// Used to toggle wetherher the steering behaviour is on/off
    /// </summary>
    public bool Enabled = true;

    /// <summary>
    /// The weight assigned to the level of influence for this behaviour
    /// </summary>
    public float Weight = 1f;

    /// <summary>
    /// Stored reference to the SteeringComponent on the same object.
    /// </summary>
    [HideInInspector]
    public SteeringBehaviourComponent steeringComponent;

    /// <summary>
    /// Abstract method which counts the force we need to move the gameObject attached to in the direction it
    /// needs to travel.
    /// </summary>
    /// <returns></returns>
    public abstract Vector3 calculateForce();
}
