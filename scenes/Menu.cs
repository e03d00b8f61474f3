// Stands in for the Menu scene (build index 0).
public static class MenuScene
{
	public static void Build()
	{
	}
}
