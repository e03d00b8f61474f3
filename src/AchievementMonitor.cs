using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementMonitor : MonoBehaviour
{
	public static AchievementMonitor Instance;
	// Order must equal the order of the Achievements list (AchievementDisplayObject casts the index).
	public enum Achieve
	{
		Ape, Shep, Tookie, Magnolia, GetBonked, JustSayNo, Height1, Height2, Height3, Height4,
		Dodger1, Dodger2, Dodger3, Challenge, TotalHeight, TheFall, TotalFall, Infected1, Infected2,
		Infected3, Repellant, BugCollector1, BugCollector2, BugCollector3, TotalBugs, OverPowered,
		Level2, Level3, Level4, CloseCall, Cosmetics, Powerups
	}
	public List<Achievement> Achievements;							   // inspector list
	public AchievementParams AParams;
	public void UpdateAchievement(Achieve achievement) { }
	public float CheckProgress(Achieve achievement) { return 0f; }	   // 0..1
	public int TotalProgress() { return 0; }							 // only ToString() is used
}
