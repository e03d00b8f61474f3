// George's friends in the Game and ReplayGame scenes: his friend power-ups with the buddies they bring, and the
// trapped friends that the friend chunks place on their branches.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GeorgeRig
{
	static void Friends(GameObject body, HingeJoint2D apeHinge)
	{
		ApeSave ape = body.AddComponent<ApeSave>();
		ape.myType = Friend_Platform_Property.Buddy.Ape;
		ape.apeHinge = apeHinge;
		body.AddComponent<Shep>().myType = Friend_Platform_Property.Buddy.Shep;
		body.AddComponent<Tookie>().myType = Friend_Platform_Property.Buddy.Tookie;
		body.AddComponent<Magnolia>().myType = Friend_Platform_Property.Buddy.Magnolia;
	}
}

public static class FriendPrefabs
{
	// The friends waiting on a friend chunk's branch, in Buddy order; child 0 plays their rescue.
	public static List<GameObject> Platform()
	{
		List<GameObject> friends = new List<GameObject>();
		foreach (string name in new[] { "Ape", "Shep", "Tookie", "Magnolia" })
		{
			GameObject friend = GameWorld.Prefab(name + "Trapped");
			GameWorld.Sprite("Graphic", friend.transform).gameObject.AddComponent<Animator>().runtimeAnimatorController = Controllers.OneShot(name + "Rescue", "start");
			friends.Add(friend);
		}
		return friends;
	}
}
