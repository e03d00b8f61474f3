// The swarm's rules: a bug below the bug line joins the swarm and eases into its centre; George climbing back above it with little time left is a close call.
using System.Linq;
using UnityEngine;
using Xunit;

public class SwarmRulesTests : RunTest
{
	[Fact]
	public void ABugBelowTheLineFollowsTheSwarmAndGeorgeClimbingBackIsACloseCall()
	{
		StartRun();
		InfectedZone zone = InfectedZone.Instance;
		// The zone is stopped first so that the positions this test sets by hand stay where they
		// are put.
		zone.Stop();
		Vector3 start = zone.transform.position;
		// This takes the lowest bug by height, so a line one unit above it puts that bug below the
		// line.
		BugBehaviour bug = Object.FindObjectsOfType<BugBehaviour>().OrderBy(b => b.transform.position.y).First();
		zone.transform.position = new Vector3(start.x, bug.transform.position.y + 1f, start.z);
		Play("wait 0.5");
		Assert.Equal(BugBehaviour.EnemyState.Follow, bug.GetState());
		Transform centre = zone.transform.FindChild("BugsCentre");
		// The bug starts 2.5 units from the centre and must end within 0.7 of it after four
		// seconds.
		bug.transform.position = centre.position - new Vector3(2.5f, 0f, 0f);
		Play("wait 4");
		Assert.True(Vector3.Distance(bug.transform.position, centre.position) < 0.7f);

		zone.transform.position = new Vector3(start.x, George.transform.position.y + 1f, start.z);
		Play("wait 0.5");
		Assert.True(zone.isGeorgeInfected);
		// Setting the timer to 1.5 means George climbs back out with little time left.
		zone.infectedTimer = 1.5f;
		zone.transform.position = start;
		Play("wait 0.5");
		Assert.False(zone.isGeorgeInfected);
		Assert.True(AchievementMonitor.Instance.Achievements[(int)AchievementMonitor.Achieve.CloseCall].Achieved);
	}

	[Fact]
	public void OintmentKeepsTheCountdownFromKillingGeorgeWhileItLasts()
	{
		StartRun();
		InfectedZone zone = InfectedZone.Instance;
		zone.Stop();
		George.GetComponent<Ointment>().Enter();
		zone.transform.position = new Vector3(zone.transform.position.x, George.transform.position.y + 1f, zone.transform.position.z);
		// Twelve seconds pass while George stays infected under the ointment, and the show output
		// must still report him grounded.
		Assert.Contains("george: Grounded", Play("wait 12", "show"));
		Assert.True(zone.isGeorgeInfected);
	}
}
