// Stand-in for Unity's UnityEngine.Rigidbody2D: plain integration, no solver.
using System;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		[SerializeField] float m_Mass = 1f;
		[SerializeField] float m_LinearDrag;
		[SerializeField] float m_AngularDrag = 0.05f;
		[SerializeField] float m_GravityScale = 1f;
		[SerializeField] bool m_IsKinematic;
		[SerializeField] bool m_FreezeRotation;
		[SerializeField] bool m_Simulated = true;
		[SerializeField] Vector2 m_CenterOfMass;
		Vector2 m_Velocity, m_Force;
		float m_AngularVelocity, m_Torque;
		Vector2? m_MoveTarget;

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = Math.Max(value, 0.0001f); } }
		public float drag { get { return m_LinearDrag; } set { m_LinearDrag = value; } }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }
		public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool freezeRotation { get { return m_FreezeRotation; } set { m_FreezeRotation = value; } }
		public bool simulated { get { return m_Simulated; } set { m_Simulated = value; } }
		public Vector2 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }
		public Vector2 worldCenterOfMass { get { return transform.TransformPoint(m_CenterOfMass); } }

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) m_Velocity += force / m_Mass;
			else m_Force += force;
		}

		/// <summary>
		/// Torque, as an impulse here and as a force in Step, is divided by mass rather than by the
		/// body's rotational inertia as Unity does.
		/// </summary>
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) m_AngularVelocity += torque / m_Mass * Mathf.Rad2Deg;
			else m_Torque += torque;
		}

		public void MovePosition(Vector2 position) { m_MoveTarget = position; }

		// One fixed step: v += (g * gravityScale + F / m) * dt, damped by drag; then move by v * dt.
		internal void Step(float dt)
		{
			Vector2? target = m_MoveTarget;
			m_MoveTarget = null;
			// A kinematic body here moves only through MovePosition and ignores its velocity,
			// unlike Unity, where a kinematic body still moves by its velocity.
			if (!m_IsKinematic)
			{
				m_Velocity += (Physics2D.gravity * m_GravityScale + m_Force / m_Mass) * dt;
				m_Velocity *= 1f / (1f + dt * m_LinearDrag);
				m_AngularVelocity += m_Torque / m_Mass * Mathf.Rad2Deg * dt;
				m_AngularVelocity *= 1f / (1f + dt * m_AngularDrag);
				if (target == null) position += m_Velocity * dt;
				if (!m_FreezeRotation && m_AngularVelocity != 0f) rotation += m_AngularVelocity * dt;
			}
			if (target != null) position = target.Value;
			m_Force = Vector2.zero;
			m_Torque = 0f;
		}
	}
}
