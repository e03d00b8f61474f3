// Stands in for the Game scene (build index 1).
public static class GameScene
{
	public static void Build()
	{
	}
}
