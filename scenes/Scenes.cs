// The build settings of the game: the three scenes the code names, by build index and name.
using UnityEngine.StandIn;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, "Menu", MenuScene.Build);
		Engine.RegisterScene(1, "Game", GameScene.Build);
		Engine.RegisterScene(2, "ReplayGame", ReplayGameScene.Build);
	}
}
