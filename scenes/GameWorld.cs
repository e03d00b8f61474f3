// The Game and ReplayGame scenes' world: the camera, the terrain generator and its prefabs, the ground and the swarm zone.
public static class GameWorld
{
	public static void Build(bool replay)
	{
	}
}
