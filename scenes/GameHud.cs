// The Game and ReplayGame scenes' screens: pre-game loadout, intro, HUD, pause, falling screen, level select and ads.
public static class GameHud
{
	public static void Build(bool replay)
	{
	}
}
