// George's friends in the Game and ReplayGame scenes: his friend power-ups with the buddies they bring (Ape saves him,
// Shep launches him, Tookie eats bugs, Magnolia sprays the swarm back), and the trapped friends of the friend chunks.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GeorgeRig
{
	static void Friends(GameObject body, HingeJoint2D apeHinge)
	{
		ApeSave ape = body.AddComponent<ApeSave>();
		ape.apeHinge = apeHinge;
		Friend(ape, Friend_Platform_Property.Buddy.Ape, FriendPrefabs.Ape());
		Friend(body.AddComponent<Shep>(), Friend_Platform_Property.Buddy.Shep, FriendPrefabs.Shep());
		Friend(body.AddComponent<Tookie>(), Friend_Platform_Property.Buddy.Tookie, FriendPrefabs.Tookie());
		Magnolia magnolia = body.AddComponent<Magnolia>();
		Friend(magnolia, Friend_Platform_Property.Buddy.Magnolia, FriendPrefabs.Magnolia());
		magnolia.magnoliaMat = Placeholder.Material("Repellent swarm");
		magnolia.normalMat = Placeholder.Material("Swarm");
	}

	static void Friend(FriendPowerUp power, Friend_Platform_Property.Buddy type, GameObject buddy)
	{
		power.myType = type;
		power.buddyPrefab = buddy;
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

	// Ape swings in to a dead George, grabs him by the hand, carries him to a branch above the swarm and drops him there.
	public static GameObject Ape()
	{
		GameObject root = GameWorld.Prefab("ApeFriend");
		GameObject ape = Parts.Node("Ape", root.transform);
		Ape_FSM_Handler handler = ape.AddComponent<Ape_FSM_Handler>();
		handler.ApeParent = root.transform;
		GameObject hand = Parts.Node("Hand", ape.transform);
		handler.handPivot = hand.AddComponent<Rigidbody2D>();
		handler.handPivot.isKinematic = true;
		handler.Ape_Root.Add(GameWorld.Sprite("Graphic", ape.transform, 0f, 1f, 1.5f, 2f).gameObject);
		ape.AddComponent<ClipKeys>();
		AnimatorController c = new AnimatorController("Ape");
		State idle = c.Root.AddState("Idle");
		State swingIn = c.Root.AddState("SwingIn", 1f, false).AddEvent(0f, "Key", "followGeorge").AddEvent(0.1f, "GrabGeorge")
			.AddEvent(0.2f, "PlaySound", "ape_save").AddEvent(0.9f, "Key", "grabGeorge");
		swingIn.AddBehaviour<FriendPowerAchieve>().Who = Friend_Platform_Property.Buddy.Ape;
		State carry = c.Root.AddState("Carry", 1f, false);
		carry.AddBehaviour<Lerp_Ape_Behavior>().lerpRate = 5f;
		State place = c.Root.AddState("Place", 0.5f, false).AddEvent(0.8f, "Key", "dropGeorge");
		place.AddBehaviour<Place_George_Behavior>();
		State gone = c.Root.AddState("Gone");
		gone.AddBehaviour<HideApe>();
		idle.AddTransition(swingIn).When("ApeSwingIn", true);
		swingIn.AddTransition(carry, 1f);
		carry.AddTransition(place).WhenTrigger("place");
		place.AddTransition(gone, 1f);
		ape.AddComponent<Animator>().runtimeAnimatorController = c;
		return root;
	}

	// Shep waits by the ground; once George stands there he takes him in his trunk and throws him far up the tower.
	public static GameObject Shep()
	{
		GameObject root = GameWorld.Prefab("ShepFriend");
		GameObject shep = Parts.Node("Shep", root.transform, -1.2f, 0f);
		GameWorld.Sprite("Graphic", shep.transform, 0f, 1f, 2f, 2f);
		shep.AddComponent<Shep_Handler>().trunk = Parts.Node("Trunk", shep.transform, 1.2f, 0.3f);
		AnimatorController c = new AnimatorController("Shep");
		State idle = c.Root.AddState("Idle");
		State grab = c.Root.AddState("Grab", 1.5f, false).AddEvent(0.2f, "ShepSound").AddEvent(0.8f, "Throw");
		grab.AddBehaviour<ThrowGeorge>();
		grab.AddBehaviour<FriendPowerAchieve>().Who = Friend_Platform_Property.Buddy.Shep;
		idle.AddTransition(grab).When("grab", true);
		grab.AddTransition(c.Root.AddState("Done"), 1f);
		shep.AddComponent<Animator>().runtimeAnimatorController = c;
		return root;
	}

	// Tookie follows George, circling him and eating the bugs he flies through; he flies away when George dies.
	public static GameObject Tookie()
	{
		GameObject root = GameWorld.Prefab("TookieFriend");
		TookieFollowGeorge follow = root.AddComponent<TookieFollowGeorge>();
		SpriteRenderer bird = GameWorld.Sprite("Global_CTRL_Tookie", root.transform, 1.2f, 0.8f, 0.6f, 0.6f);
		bird.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		GameWorld.Box(bird.gameObject, 0.8f, 0.8f, true);
		bird.gameObject.AddComponent<CanCollectBugs>();
		RotateAroundObject orbit = bird.gameObject.AddComponent<RotateAroundObject>();
		orbit.target = root.transform;
		orbit.radius = 1.2f;
		orbit.angularSpeed = 2f;
		bird.gameObject.AddComponent<Tookie_Handler>();
		AnimatorController c = new AnimatorController("Tookie");
		State fly = c.Root.AddState("Fly");
		fly.AddBehaviour<FriendPowerAchieve>().Who = Friend_Platform_Property.Buddy.Tookie;
		fly.AddBehaviour<TookieTurn>();
		State away = c.Root.AddState("FlyAway", 1f, false);
		away.AddBehaviour<KillTookie>();
		fly.AddTransition(away).WhenTrigger("flyAway");
		StateMachine moves = c.AddLayer("Moves");
		State straight = moves.AddState("Straight");
		foreach (string move in new[] { "turn", "chomp" })
		{
			State s = moves.AddState(move, 0.3f, false);
			straight.AddTransition(s).WhenTrigger(move);
			s.AddTransition(straight, 1f);
		}
		follow.tookie_anim = bird.gameObject.AddComponent<Animator>();
		follow.tookie_anim.runtimeAnimatorController = c;
		return root;
	}

	// Magnolia's drone waits beside George; when the swarm's countdown runs out she sprays it back instead of him dying.
	public static GameObject Magnolia()
	{
		GameObject root = GameWorld.Prefab("MagnoliaFriend");
		root.AddComponent<Magnolia_Reference_Setter>();
		GameObject magnolia = Parts.Node("Magnolia", root.transform);
		Magnolia_Handler handler = magnolia.AddComponent<Magnolia_Handler>();
		handler.hip = GameWorld.Sprite("Hip", magnolia.transform, 0f, 1f).gameObject;
		handler.platformSprite.Add(GameWorld.Sprite("Platform", magnolia.transform, 0f, 0.4f, 1.5f, 0.3f));
		handler.drone = GameWorld.Sprite("Drone", magnolia.transform, 0f, 0.2f).gameObject.AddComponent<Animator>();
		handler.drone.runtimeAnimatorController = Controllers.Propeller;
		handler.bug = GameWorld.Sprite("Bug", magnolia.transform, 0f, -0.2f).gameObject.AddComponent<Animator>();
		handler.bug.runtimeAnimatorController = Controllers.DroneBug;
		handler.bug.gameObject.AddComponent<Magnolia_Bug_Handler>();
		handler.spray = Parts.Node("Spray", magnolia.transform).AddComponent<ParticleSystem>();
		AnimatorController c = new AnimatorController("Magnolia");
		State idle = c.Root.AddState("Idle");
		idle.AddBehaviour<MagnoliaIdle>();
		State spray = c.Root.AddState("Spray", 2f, false);
		spray.AddBehaviour<SprayBugRepellent>();
		spray.AddBehaviour<FriendPowerAchieve>().Who = Friend_Platform_Property.Buddy.Magnolia;
		State leave = c.Root.AddState("Leave", 1f, false);
		leave.AddBehaviour<StopExecutingMagnolia>();
		idle.AddTransition(spray).WhenTrigger("start");
		spray.AddTransition(leave, 1f);
		leave.AddTransition(c.Root.AddState("Gone"), 1f);
		magnolia.AddComponent<Animator>().runtimeAnimatorController = c;
		return root;
	}
}

// Stands in for the animation clips' keyed values (the stand-in's clips only carry events): the event "Key" sets a
// public bool of the Animator object's behaviours, true by its name or false by "!name", as the clip's curve does.
public class ClipKeys : MonoBehaviour
{
	public void Key(string key)
	{
		string name = key.TrimStart('!');
		foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
		{
			FieldInfo field = behaviour.GetType().GetField(name);
			if (field != null && field.FieldType == typeof(bool))
				field.SetValue(behaviour, !key.StartsWith("!"));
		}
	}
}
