/*
 * Computes sample points of the player's jump arc from the last jump force stored on
 * Player_FSM_Handler.
 */
using UnityEngine;

public class TrajectoryBugSpawner : StateMachineBehaviour {

	Player_FSM_Handler _handler;



	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		
	}


	/// <summary>
	/// Returns the offset from the launch point at time i * trajectoryDelta; for a force of (2,
	/// 10), mass 1, delta 0.1 and i = 5, t = 0.5 gives x = 1 and y = 5 - 1.226 = 3.774 at gravity
	/// 9.81.
	/// </summary>
	public Vector2 IthTrajectoryPoint(int i, PlayerData _data)
	{
		Vector2 startVelocity = _handler.lastJumpForce / _data.totalMass;
		float time = _data.trajectoryDelta * i;
		float x = startVelocity.x * time;
		float gravity = _data.rb.gravityScale * Physics2D.gravity.magnitude;
		float y = startVelocity.y * time - 0.5f * gravity * time * time;
		return new Vector2(x, y);
	}
}
