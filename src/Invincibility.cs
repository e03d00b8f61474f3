/*
 * Timed power-up. Enter makes the player state invincible and lowers gravity, and Execute counts
 * up elapsed time. After maxTime seconds (10 by default), Exit clears invincibility and resets
 * gravity.
 */
using UnityEngine;

public class Invincibility : LevelPowerUpBehavior {
	
	public float timer ;
	public float maxTime = 10;

	
	public override void Enter () {
		GameManager.Instance._playerState.invinsible = true;
        GameManager.Instance._playerState.LowerGravity();
		timer = 0;
		base.Enter ();
	}

	protected override void Execute () {
		timer += Time.deltaTime;
		base.Execute ();
	}

	protected override bool ExitCondition () {
		return (timer>=maxTime);
	}

	protected override void Exit () {
		GameManager.Instance._playerState.invinsible = false;
        GameManager.Instance._playerState.ResetGravity();
		base.Exit ();
	}
}
