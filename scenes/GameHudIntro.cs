// The Game scene's intro: George's swing, front and profile animators that run him in before control begins.
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GameHud
{
	static void Intro()
	{
	}
}
