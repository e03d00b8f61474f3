/*
 * Count-based power-up that stays active until its count reaches zero, with charges spent through
 * DecreaseCount rather than time. With stack set, each Enter adds addCount clamped to maxCount and
 * refreshes the UI counter; otherwise Enter just resets the count to addCount. Exit kills the UI
 * timer and zeroes the count.
 */
using UnityEngine;

public class CollectiblePowerUps : LevelPowerUpBehavior {
	
	public int count = 0;
	public int addCount = 1;
	public int maxCount = 3;
	public bool stack;
	public PowerTimerManager.PowerUps myType;
	PowerTimer myTimer;
	
	public override void Enter () {
		if(myTimer==null) {
			myTimer = PowerTimerManager.Instance.AddTimer(myType);
		}
		if(stack) {
			if(count < maxCount) {
				count += addCount;
				if(count > maxCount) {count = maxCount;} //clamp
				if(myTimer) {myTimer.UpdateCount(count, maxCount);} //update counter UI
			}
		} else {
			count = addCount;
		}
		base.Enter ();
	}
	
	protected override bool ExitCondition () {
		return count <= 0;
	}
	
	public void DecreaseCount() {
		count--;
		if(myTimer) {myTimer.UpdateCount(count, maxCount);}
	}
	
	protected override void Exit () {
		if(myTimer) {myTimer.KillTimer();}
		count = 0;
		base.Exit ();
	}
}
