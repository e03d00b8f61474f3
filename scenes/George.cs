// The Game and ReplayGame scenes' George: his body, ragdoll and animator, his friends and the aiming dots.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GeorgeRig
{
	/// <summary>
	/// George stays null until Build has run.
	/// </summary>
	public static PlayerData George { get; private set; }

	/// <summary>
	/// The order matters: Build reads limbs[0] as torso, [1] as head, [2] as left arm and [3] as
	/// right arm.
	/// </summary>
	static readonly string[] LimbNames = { "Torso", "Head", "LeftArm", "RightArm", "LeftLeg", "RightLeg" };

	public static void Build(bool replay)
	{
		GameObject root = Parts.Node("George_Root");
		GameObject body = Parts.Node("George", root.transform);
		body.AddComponent<PlayerStateData>();
		PlayerData data = body.AddComponent<PlayerData>();
		George = data;
		// Mass 20 and gravity scale 3. George starts kinematic, with rotation frozen.
		Rigidbody2D rb = body.AddComponent<Rigidbody2D>();
		rb.mass = 20f;
		rb.gravityScale = 3f;
		rb.isKinematic = true;
		rb.freezeRotation = true;
		body.AddComponent<PullAndRelease>().enabled = !replay;   // a replay plays the recorded flicks instead
		body.AddComponent<CanJump>();
		foreach (System.Type part in new[] { typeof(CanLand), typeof(CanDie), typeof(CanBounce), typeof(CanCollectBugs), typeof(CanBeInfected), typeof(CanHandMagnet) })
			body.AddComponent(part);
		CollisionDetector detector = body.AddComponent<CollisionDetector>();
		// The hinge starts disabled and is passed on to Friends.
		HingeJoint2D apeHinge = body.AddComponent<HingeJoint2D>();
		apeHinge.enabled = false;
		AudioSource slide = GameWorld.Loop(body, "platform_slide");

		// The animator object: the puppet, its IK targets and George's collider
		GameObject puppet = Parts.Node("Global_CTRL_New", body.transform);
		// mainCol and tCol are the same 0.8 by 1.6 box. Its offset of 0.8 up spans 0 to 1.6 above
		// the puppet, with the feet at the origin.
		data.mainCol = data.tCol = GameWorld.Box(puppet, 0.8f, 1.6f, false, 0f, 0.8f);
		Animator animator = puppet.AddComponent<Animator>();
		// The cached override means this is the same object as the terrain's georgeNormalAnim.
		animator.runtimeAnimatorController = Override("Normal");
		Player_FSM_Handler handler = puppet.AddComponent<Player_FSM_Handler>();
		puppet.AddComponent<Puppet2D_GlobalControl>();
		puppet.AddComponent<AnimationSounds>();
		// The hip sits at 0.8, the box's mid-height.
		GameObject hip = Parts.Node("Hip", puppet.transform, 0f, 0.8f);
		data.hip = hip;
		SpriteRenderer hair = GameWorld.Sprite("Hair", hip.transform, 0f, 0.8f);
		data.hairSprite.Add(hair);
		data.costumeHead.Add(GameWorld.Sprite("CostumeHead", hip.transform, 0f, 0.9f));
		data.costumeBody.Add(GameWorld.Sprite("CostumeBody", hip.transform));
		data.jawRender = GameWorld.Sprite("Jaw", hip.transform, 0f, 0.5f);
		handler.RSash = Parts.Node("RSash", hip.transform);
		handler.LSash = Parts.Node("LSash", hip.transform);
		handler.Left_IK = Parts.Node("Left_IK", hip.transform, -0.4f, 0f).transform;
		handler.Right_IK = Parts.Node("Right_IK", hip.transform, 0.4f, 0f).transform;
		handler.Left_IK_Handle = Parts.Node("Left_IK_Handle", handler.Left_IK).transform;
		handler.Right_IK_Handle = Parts.Node("Right_IK_Handle", handler.Right_IK).transform;
		// Leg IK targets at ±0.2 and 0.8 below the hip lie at the puppet origin, the box's bottom.
		handler.L_Left_IK = Parts.Node("L_Left_IK", hip.transform, -0.2f, -0.8f).transform;
		handler.L_Right_IK = Parts.Node("L_Right_IK", hip.transform, 0.2f, -0.8f).transform;
		handler.L_Left_IK_Handle = Parts.Node("L_Left_IK_Handle", handler.L_Left_IK).transform;
		handler.L_Right_IK_Handle = Parts.Node("L_Right_IK_Handle", handler.L_Right_IK).transform;
		handler.magnetPos = Parts.Node("MagnetPos", hip.transform, 0f, 1.2f).transform;
		handler._playerData = data;
		handler.climbLerpRate = 10f;
		// Null unless GameWorld.Build ran before this.
		handler.bug = GameWorld.Bug;

		// The ragdoll: limbs riding on George (their bodies are left out of the simulation; the joints would hold them)
		GameObject ragdoll = Parts.Node("Ragdoll", body.transform, 0f, 0.8f);
		data.ragdoll = ragdoll;
		foreach (string name in LimbNames)
			data.limbs.Add(Limb(name, ragdoll.transform, rb));
		handler.torso = detector.torso = data.limbs[0];
		data.torso = data.limbs[0].GetComponent<Rigidbody2D>();
		data.head = data.limbs[1].GetComponent<Rigidbody2D>();
		handler.lHand = detector.L_Arm = data.limbs[2];
		handler.rHand = detector.R_Arm = data.limbs[3];
		handler.Ragdoll_LH = data.limbs[2].transform;
		handler.Ragdoll_RH = data.limbs[3].transform;
		handler.toRotate.AddRange(data.limbs);
		// The second jaw renderer is the head limb's only sprite.
		data.jawRender2 = data.limbs[1].limbSprite[0];
		data.normalSmile = Placeholder.Sprite("Smile");
		data.achievementSmile = Placeholder.Sprite("Grin");
		hair.sprite = Placeholder.Sprite("Hair");
		detector.jawRenderer = data.jawRender2;
		foreach (string jaw in new[] { "Jaw open", "Jaw wide", "Jaw crooked" })
			detector.jawSpriteList.Add(Placeholder.Sprite(jaw));

		// Aiming: the dots and arrow of the predicted arc, and the pull ring hint on the ground
		data.dot = DotPrefab("Dot");
		data.arrow = DotPrefab("Arrow");
		data.dayColor = Color.white;
		data.nightColor = new Color(0.4f, 1f, 0.6f, 1f);
		data.pullRing = GameWorld.Sprite("PullRing", body.transform, 0f, -1f, 1.5f, 1.5f).gameObject;
		PullRingSwapper ring = data.pullRing.AddComponent<PullRingSwapper>();
		ring.dayColor = Color.white;
		ring.nightColor = data.nightColor;
		// Flick forces run from 100 to 650.
		data.flickForceThreshold = 100f;
		data.flickForceMaxThreshold = 650f;
		data.jumpSpeedMultiplier = 1.5f;
		data.inputReplay = new PlayerInputReplayData();
		data.myAudioSource = slide;
		data.animator = animator;
		data.animHandler = handler;
		// PowerUps must follow the hip assignment, because the boots hang from data.hip.
		PowerUps(body, data);
		Friends(body, apeHinge);
	}

	static Ragdoll_Limbs Limb(string name, Transform parent, Rigidbody2D george)
	{
		GameObject go = Parts.Node(name, parent);
		go.layer = LayerMask.NameToLayer("Ragdoll");
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 3f;
		// Not simulated, with gravity 3 to match George.
		rb.simulated = false;
		GameWorld.Box(go, 0.3f, 0.3f);
		Ragdoll_Limbs limb = go.AddComponent<Ragdoll_Limbs>();
		limb.limbSprite.Add(GameWorld.Sprite(name + "Sprite", go.transform));
		// The limb sprite starts hidden.
		limb.limbSprite[0].enabled = false;
		limb.myHinge = go.AddComponent<HingeJoint2D>();
		limb.myDistanceJoint = go.AddComponent<DistanceJoint2D>();
		limb.myDeadHinge = go.AddComponent<HingeJoint2D>();
		limb.myDeadDistJoint = go.AddComponent<DistanceJoint2D>();
		// All four joints on the limb connect to George's body.
		foreach (Joint2D joint in go.GetComponents<Joint2D>())
			joint.connectedBody = george;
		limb.deathDrag = 1f;
		limb.deathAngularDrag = 0.05f;
		return limb;
	}

	static GameObject DotPrefab(string name)
	{
		GameObject dot = GameWorld.Prefab(name);
		dot.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite(name, 0.2f, 0.2f);
		return dot;
	}

	// The level power-ups George can carry, each a component named as LevelPowerUpTrigger names them.
	static void PowerUps(GameObject body, PlayerData data)
	{
		body.AddComponent<BugBonus>();
		body.AddComponent<JungleLottery>();
		body.AddComponent<Ointment>();
		SuperBounce bounce = body.AddComponent<SuperBounce>();
		bounce.jet = GameWorld.Sprite("Jet", body.transform, 0f, 0.5f);
		bounce.jet.enabled = false;
		bounce.smoke = Parts.Node("Smoke", body.transform).AddComponent<ParticleSystem>();
		bounce.soundName = new List<string> { "jetpack1", "jetpack2", "jetpack3" };
		Counter<TreeHugger>(body, PowerTimerManager.PowerUps.TreeHugger);
		StickyBoots sticky = Counter<StickyBoots>(body, PowerTimerManager.PowerUps.StickyBoots);
		SteelBoots steel = Counter<SteelBoots>(body, PowerTimerManager.PowerUps.SteelBoots);
		Counter<ThicketShield>(body, PowerTimerManager.PowerUps.ThicketShield);
		// Sticky and steel boots each hold a reference to the other.
		sticky.alternateBoots = steel;
		steel.alternateBoots = sticky;
		foreach (string foot in new[] { "Right", "Left" })
		{
			// The right foot comes first, so index 0 is right and 1 is left. Tops sit 0.5 and
			// soles 0.8 below the hip, at x ±0.2.
			SpriteRenderer top = GameWorld.Sprite(foot + "BootTop", data.hip.transform, foot == "Right" ? 0.2f : -0.2f, -0.5f);
			SpriteRenderer sole = GameWorld.Sprite(foot + "BootFoot", data.hip.transform, foot == "Right" ? 0.2f : -0.2f, -0.8f);
			// With no sprites, the boots show nothing until one is assigned.
			top.sprite = sole.sprite = null;
			sticky.bootTop.Add(top);
			sticky.bootFoot.Add(sole);
		}
		// Steel boots share the very same lists, not copies.
		steel.bootTop = sticky.bootTop;
		steel.bootFoot = sticky.bootFoot;
		sticky.topGraphics = Placeholder.Sprite("Sticky boot");
		sticky.botomGraphics = Placeholder.Sprite("Sticky sole");
		steel.topGraphics = Placeholder.Sprite("Steel boot");
		steel.botomGraphics = Placeholder.Sprite("Steel sole");
	}

	static T Counter<T>(GameObject body, PowerTimerManager.PowerUps type) where T : CollectiblePowerUps
	{
		T power = body.AddComponent<T>();
		power.myType = type;
		// Each counted power-up gets its type and stacks.
		power.stack = true;
		return power;
	}
}
