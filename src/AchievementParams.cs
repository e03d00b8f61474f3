/*
 * The counters the achievements are measured by. The AchievementMonitor holds one and the save keeps
 * the same object in UserData.AParams. Lifetime totals (bugs, feet climbed and fallen, seconds spent
 * infected, minutes played), the best height reached in each level, the powers collected in the
 * current run and the first share / purchase flags. ResetPergame clears the per-run counter.
 */
using System;

[Serializable]
public class AchievementParams
{
	public int PowersThisRun;
	public float totalMinutesPlayed;
	public float[] LevelCompletions = new float[4];	// best height per level, indexed by LevelArt
	public float TotalHeight, TotalFall, HighestFall, TotalInfection, TotalBugs;
	public bool firstShare, firstPurchase, realMoney;

	public void ResetPergame()
	{
		PowersThisRun = 0;
	}
}
