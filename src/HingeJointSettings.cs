/*
 * Holds an alternate motor and limit setup for this object's HingeJoint2D and swaps it with the
 * joint's current setup, so two calls to SwapHingeSettings restore the original.
 */
using UnityEngine;

public class HingeJointSettings : MonoBehaviour {


	//motor
	public bool useMotor;
	public float motorSpeed;
	public float maximumMotorForce;

	//limits
	public bool useLimits;
	public float lowerAngle;
	public float upperAngle;

	private HingeJoint2D myHinge;

	void Start () {
		myHinge = GetComponent<HingeJoint2D> ();
	
	}

	/// <summary>
	/// Needs Start to have run first, because myHinge is only assigned there.
	/// </summary>
	public void SwapHingeSettings(){
		bool oldUseMotor = myHinge.useMotor;
		float oldMotorSpeed = myHinge.motor.motorSpeed;
		float oldMaximumMotorForce = myHinge.motor.maxMotorTorque;

		bool oldUseLimit = myHinge.useLimits;
		float oldLowerAngle = myHinge.limits.min;
		float oldUpperAngle = myHinge.limits.max;

		myHinge.useMotor = useMotor;
		useMotor = oldUseMotor;

		// JointMotor2D and JointAngleLimits2D are structs, so each is copied, edited and assigned
		// back to the joint for the change to take effect.
		JointMotor2D jm = myHinge.motor;
		jm.motorSpeed = motorSpeed;
		motorSpeed = oldMotorSpeed;

		jm.maxMotorTorque = maximumMotorForce;
		maximumMotorForce = oldMaximumMotorForce;
		myHinge.motor = jm;

		myHinge.useLimits = useLimits; 
		useLimits = oldUseLimit;

		JointAngleLimits2D jl = myHinge.limits;
		jl.min = lowerAngle;
		lowerAngle = oldLowerAngle;

		jl.max = upperAngle;
		upperAngle = oldUpperAngle;
		myHinge.limits = jl;
	}
}
