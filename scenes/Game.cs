// Stands in for the Game scene (build index 1): the world (camera, terrain, swarm), George and his friends, then the screens.
public static class GameScene
{
	public static void Build()
	{
		Build(false);
	}

	// The ReplayGame scene is the same scene with the HUD in its replay state.
	public static void Build(bool replay)
	{
		GameWorld.Build(replay);
		GeorgeRig.Build(replay);
		GameHud.Build(replay);
	}
}
