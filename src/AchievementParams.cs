using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AchievementParams
{
	public int PowersThisRun;
	public int totalMinutesPlayed;
	public float[] LevelCompletions;									 // 4 entries
	public float TotalHeight, TotalFall, HighestFall, TotalInfection, TotalBugs;
	public bool firstShare, firstPurchase, realMoney;
	public void ResetPergame() { }
}
