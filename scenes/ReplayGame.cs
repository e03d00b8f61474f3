// Stands in for the ReplayGame scene (build index 2).
public static class ReplayGameScene
{
	public static void Build()
	{
	}
}
