using System;
using System.Collections.Generic;
using UnityEngine;

public class SteeringBehaviourComponent : MonoBehaviour
{
	public Vector3 Target;
	public float MaxSpeed;
	public Vector3 Velocity;
}
