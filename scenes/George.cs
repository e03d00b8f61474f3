// The Game and ReplayGame scenes' George: his body, ragdoll and animator, his friends and the aiming dots.
public static class GeorgeRig
{
	public static void Build(bool replay)
	{
	}
}
