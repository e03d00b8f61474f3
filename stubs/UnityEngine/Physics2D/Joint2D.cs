// Stand-in for Unity's UnityEngine.Joint2D, HingeJoint2D, DistanceJoint2D, JointMotor2D, JointAngleLimits2D: values only
// (a joint only stops its two bodies from touching each other unless enableCollision is set; a hinge also holds its
// body at the connected body, see Engine.Physics).
namespace UnityEngine
{
	public class Joint2D : Behaviour
	{
		[SerializeField] Rigidbody2D m_ConnectedRigidBody;
		[SerializeField] bool m_EnableCollision;

		public Rigidbody2D connectedBody { get { return m_ConnectedRigidBody; } set { m_ConnectedRigidBody = value; } }
		public bool enableCollision { get { return m_EnableCollision; } set { m_EnableCollision = value; } }
	}

	public class HingeJoint2D : Joint2D
	{
		[SerializeField] bool m_UseMotor;
		[SerializeField] bool m_UseLimits;
		[SerializeField] JointMotor2D m_Motor;
		[SerializeField] JointAngleLimits2D m_AngleLimits;

		public bool useMotor { get { return m_UseMotor; } set { m_UseMotor = value; } }
		public bool useLimits { get { return m_UseLimits; } set { m_UseLimits = value; } }
		public JointMotor2D motor { get { return m_Motor; } set { m_Motor = value; } }
		public JointAngleLimits2D limits { get { return m_AngleLimits; } set { m_AngleLimits = value; } }
	}

	public class DistanceJoint2D : Joint2D { }

	public struct JointMotor2D
	{
		float m_MotorSpeed, m_MaximumMotorTorque;

		public float motorSpeed { get { return m_MotorSpeed; } set { m_MotorSpeed = value; } }
		public float maxMotorTorque { get { return m_MaximumMotorTorque; } set { m_MaximumMotorTorque = value; } }
	}

	public struct JointAngleLimits2D
	{
		float m_LowerAngle, m_UpperAngle;

		public float min { get { return m_LowerAngle; } set { m_LowerAngle = value; } }
		public float max { get { return m_UpperAngle; } set { m_UpperAngle = value; } }
	}
}
