// Stand-in for Unity's animator update: every enabled Animator on an active object steps once a frame.
namespace UnityEngine.StandIn
{
	public static partial class Engine
	{
		static partial void StepAnimators(float dt)
		{
			foreach (Animator a in Live<Animator>())
				if (a && a.enabled) a.Step(dt);
		}
	}
}
