// The achievement rules: an achievement is earned at its threshold, once, with its reward, and only in its time mode.
using Xunit;
using Achieve = AchievementMonitor.Achieve;

public class AchievementRulesTests : GameTest
{
	[Fact]
	public void AnAchievementIsEarnedOnceAtItsThresholdAndOnlyInItsTimeMode()
	{
		Play("wait 3.5");
		AchievementMonitor monitor = AchievementMonitor.Instance;
		// 999 is one below the threshold, so the first update leaves the achievement unearned.
		monitor.AParams.TotalBugs = 999;
		monitor.UpdateAchievement(Achieve.TotalBugs);
		Assert.False(monitor.Achievements[(int)Achieve.TotalBugs].Achieved);
		monitor.AParams.TotalBugs = 1000;
		monitor.UpdateAchievement(Achieve.TotalBugs);
		// A second update at the threshold changes nothing: the checks below find the reward of
		// 100 paid once and one notification queued.
		monitor.UpdateAchievement(Achieve.TotalBugs);
		Assert.True(GameManager.saveData.Achievements[(int)Achieve.TotalBugs]);
		Assert.Equal(100, GameManager.Instance.TotalBugs);
		Assert.Single(NotificationManager.Instance.Que);

		// A night record of 100 earns nothing while the time mode is not Night; after switching to
		// Night, the same update earns Dodger1.
		GameManager.saveData.LevelData[0].nHeight = 100;
		monitor.UpdateAchievement(Achieve.Dodger1);
		Assert.False(monitor.Achievements[(int)Achieve.Dodger1].Achieved);
		GameManager.Instance.timeMode = GameManager.TimeMode.Night;
		monitor.UpdateAchievement(Achieve.Dodger1);
		Assert.True(monitor.Achievements[(int)Achieve.Dodger1].Achieved);
		// The flag still reads earned after a restart, so earning it was saved.
		Restart();
		Assert.True(AchievementMonitor.Instance.Achievements[(int)Achieve.Dodger1].Achieved);
	}
}
