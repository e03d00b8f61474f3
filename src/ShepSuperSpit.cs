/*
 * Launches the player from a latch toward a chosen platform's latch point in targetTime seconds.
 * Execute disables the character controller on every call; the first call on a latch sets the
 * flick force and readies a jump, and once airborne and no longer rising, control returns and the
 * power-up is removed.
 */
using UnityEngine;

public class ShepSuperSpit : PowerUpBehavior {
	public int		targetPlatformNo = 5;
	public float	targetTime = 5;

	bool			done = false;

	protected override void Execute ()
	{
		_data.characterController.enabled = false;
		if( _data._state.currentState == PlayerStateData.PlayerState.Grounded && !done){
			_data.flickForce = _data.totalMass * RequiredVelocity();

			GetComponent<CanJump>().reset = false;
			_data.animator.SetBool("jumpReady", true);
			_data.mainCol.enabled = false;

			done = true;
		}
		if(done){
			if(_data._state.currentState == PlayerStateData.PlayerState.InAir){
				if(GetComponent<Rigidbody2D>().velocity.y <= 0){
					_data.mainCol.enabled = true;
					_data.characterController.enabled = true;
					GetComponent<CanJump>().reset = true;
					activated = false;
					Remove ();
				}
			}
		}
	}

	/// <summary>
	/// Ballistic launch velocity: vx = dx / t and vy = dy / t + g t / 2. For dx 10, dy 5, t 5 and g
	/// 9.81, it returns (2, 25.525), scaled by totalMass into flickForce.
	/// </summary>
	Vector2 RequiredVelocity(){
		Vector2 dest = (Vector2)TerrainGeneration.Instance.instantiatedPlatforms[targetPlatformNo].GetComponent<Platform>().latchPoint.transform.position;

		float displacement_X = dest.x - transform.position.x;
		float displacement_Y = dest.y - transform.position.y;
		float g = GetComponent<Rigidbody2D>().gravityScale * Physics2D.gravity.magnitude;
		float velocity_X = displacement_X / targetTime;
		float velocity_Y = displacement_Y / targetTime + 0.5f*g*targetTime;

		return new Vector2 (velocity_X, velocity_Y);
	}
}
