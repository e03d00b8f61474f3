/*
 * Base class for level power-ups. Enter sets isExecuting, counts the power-up for achievements and
 * plays the collect voice line. While isExecuting is set, each Update runs Execute and then checks
 * ExitCondition or player death, calling Exit once either holds.
 */
using UnityEngine;

public class LevelPowerUpBehavior : MonoBehaviour {
	public bool isExecuting;
	
	// Update is called once per frame
	void Update () {
		if(isExecuting) {
			Execute ();	
			if(ExitCondition() || GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead) {
				isExecuting = false; 
				Exit ();
			}
		}
	}
	
	public virtual void Enter() {
		isExecuting = true;
		
		//add to achievement counters
		AchievementMonitor.Instance.AParams.PowersThisRun++;  
		AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.OverPowered);
		SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "powerup_collect");
	}
	protected virtual void Execute() {
		
	}
	
	protected virtual void Exit() {
		isExecuting = false;
	}
	
	/// <summary>
	/// The default returns true, so a subclass that does not override this ends after a single
	/// Execute.
	/// </summary>
	protected virtual bool ExitCondition() {
		return true;
	}
	
	public virtual void Reset() {
		Exit();
	}
}
