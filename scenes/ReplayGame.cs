// Stands in for the ReplayGame scene (build index 2): the Game scene's objects, playing a shared replay.
public static class ReplayGameScene
{
	public static void Build()
	{
		GameScene.Build(true);
	}
}
