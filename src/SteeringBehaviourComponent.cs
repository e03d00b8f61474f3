/*
 * Moves its object by the steering behaviours it carries. On Awake it hands itself to every
 * SteeringBehaviourBase on the object and its children. Each fixed step it adds up the forces of
 * the behaviours that are switched on (Enabled, and enabled on an active object), each times its
 * Weight, turns the sum into Velocity capped at MaxSpeed, and moves the object by it: through its
 * Rigidbody2D when it has one, else through its transform. Target is the point the behaviours
 * steer to; they set and read it themselves.
 */
using UnityEngine;

public class SteeringBehaviourComponent : MonoBehaviour
{
	public Vector3 Target;
	public float MaxSpeed = 3.0f;
	public Vector3 Velocity;

	private SteeringBehaviourBase[] m_Behaviours;
	private Rigidbody2D m_Body;

	void Awake()
	{
		m_Body = GetComponent<Rigidbody2D>();
		m_Behaviours = GetComponentsInChildren<SteeringBehaviourBase>(true);
		foreach (SteeringBehaviourBase behaviour in m_Behaviours)
		{
			behaviour.steeringComponent = this;
		}
	}

	void FixedUpdate()
	{
		Vector3 force = Vector3.zero;
		foreach (SteeringBehaviourBase behaviour in m_Behaviours)
		{
			if (behaviour != null && behaviour.Enabled && behaviour.isActiveAndEnabled)
			{
				force += behaviour.calculateForce() * behaviour.Weight;
			}
		}

		Velocity += force * Time.deltaTime;
		Velocity.z = 0f;
		if (Velocity.magnitude > MaxSpeed)
		{
			Velocity = Velocity.normalized * MaxSpeed;
		}

		Vector3 next = transform.position + Velocity * Time.deltaTime;
		if (m_Body != null)
			m_Body.MovePosition(next);
		else
			transform.position = next;
	}
}
