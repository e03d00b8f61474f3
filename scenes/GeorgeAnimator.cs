// George's animator controller (Game and ReplayGame scenes): the states his run passes through and their behaviours;
// the override controllers that swap his clips all share it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GeorgeRig
{
	static AnimatorController s_Base;
	static Dictionary<string, AnimatorOverrideController> s_Overrides;

	// An override of George's controller (made once, with the controller, on first use).
	public static AnimatorOverrideController Override(string name)
	{
		if (s_Base == null)
		{
			s_Base = new AnimatorController("George");
			s_Overrides = new Dictionary<string, AnimatorOverrideController>();
			Fill(s_Base);
		}
		AnimatorOverrideController o;
		if (!s_Overrides.TryGetValue(name, out o))
			s_Overrides[name] = o = new AnimatorOverrideController { runtimeAnimatorController = s_Base, name = "George " + name };
		return o;
	}

	static void Fill(AnimatorController c)
	{
		foreach (string b in ("ApeSave CallApe ApeSwingIn bonked bounce bounceSound bugSpawn climb climbPosReached climbSound climbed dead falling"
			+ " fallingFromSpit grabSwing jump jumpReady land landed landIdle leftMagnet rightMagnet powerup reached tree vine forceIdle playerIdle"
			+ " shepGrab shepThrow shepSpit sweatWipe swing angledClimb higher").Split(' '))
			c.AddParameter(b, AnimatorControllerParameterType.Bool);
		foreach (string f in new[] { "AngleScaler", "forceScaler", "randomFloat" })
			c.AddParameter(f, AnimatorControllerParameterType.Float);
		c.AddParameter("notInvincible", AnimatorControllerParameterType.Bool, true);
		c.AddParameter("deathSeq_1", AnimatorControllerParameterType.Trigger);
		c.AddParameter("backToRagdoll", AnimatorControllerParameterType.Trigger);
		StateMachine root = c.Root;
		// Landing: pulled onto the branch's latch, still in the air as far as the game goes (spikes kill here)
		State land = root.AddState("Land", 0.3f, false);
		StateMachine grounded = root.AddStateMachine("Grounded");
		StateMachine air = root.AddStateMachine("InAir");
		StateMachine dead = root.AddStateMachine("Dead");
		StateMachine climb = root.AddStateMachine("Climb");
		StateMachine swing = root.AddStateMachine("Swing");
		State bounce = Alive(root.AddState("Bounce"), dead);
		root.AddEntryTransition(air).When("jump", true);   // a replay starts George in the air
		Alive(land, dead);
		land.AddBehaviour<LandBehavior>();
		land.AddBehaviour<LandFlipBehavior>();
		land.AddBehaviour<Play_Particle>();
		land.AddBehaviour<RagdollAnimSwitch>().forwardSwitch = true;
		land.AddTransition(bounce).When("landed", true).When("bounce", true);
		land.AddTransition(grounded).When("landed", true);
		bounce.AddBehaviour<BounceStartBehavior>();
		bounce.AddBehaviour<BounceBehavior>();
		bounce.AddBehaviour<BounceRotate>();
		bounce.AddTransition(air).When("jump", true);

		// Standing on a branch: idle (waiting idles after a while), hugging a tree, or a landing pose (dizzy, flex...)
		grounded.AddBehaviour<GroundedBehavior>();
		grounded.AddBehaviour<JawResetBehavior>();
		grounded.AddBehaviour<Sweat_Wipe_Behavior>().sweatWipe = Override("SweatWipe");
		State idle = Alive(grounded.AddState("Idle"), dead);
		State waiting = Alive(grounded.AddState("Waiting", 2f), dead);
		State hug = Alive(grounded.AddState("TreeHug"), dead);
		hug.AddBehaviour<Tree_Hug_Behavior>();
		State landIdle = Alive(grounded.AddState("LandIdle", 2f), dead);
		grounded.AddEntryTransition(hug).When("tree", true);
		grounded.AddEntryTransition(landIdle).When("landIdle", true);
		State waitShep = Alive(root.AddState("WaitShep"), dead);
		foreach (State s in new[] { idle, waiting, hug, landIdle })
		{
			s.AddTransition(waitShep).When("shepSpit", true);
			s.AddBehaviour<GroundedIdleBehavior>();
			s.AddBehaviour<IdleFlipBehavior>();
			s.AddBehaviour<ForceScaler>();
			RagdollAnimatorIK ik = s.AddBehaviour<RagdollAnimatorIK>();
			ik.ikEnter = ik.ikExit = true;
			ik.platformLayer = 1 << LayerMask.NameToLayer("Platform");
			s.AddTransition(air).When("jump", true);
		}
		hug.AddBehaviour<forceRagdollOff>();
		landIdle.AddBehaviour<forceRagdollOff>();
		idle.AddBehaviour<IdleAnimTimer>().useFsm = true;
		idle.AddBehaviour<BounceCountResetter>();
		landIdle.AddBehaviour<BounceCountResetter>();
		IdleReplacer replacer = waiting.AddBehaviour<IdleReplacer>();
		replacer.idleCtrl = new List<AnimatorOverrideController> { Override("Yell"), Override("Thumb"), Override("NightIdle") };
		replacer.animSound = new List<string> { "idle_yell", "idle_thumb", "idle_sweat" };
		waiting.AddBehaviour<PlayWaitingSound>();
		waiting.AddBehaviour<StopIdlingBehavior>();
		idle.AddTransition(waiting).When("playerIdle", true);
		waiting.AddTransition(idle).When("playerIdle", false);

		air.AddBehaviour<InAirBehavior>();
		air.AddBehaviour<JumpFlip>();
		air.AddBehaviour<IK_Handler>();
		Chest_Thump_Behavior thump = air.AddBehaviour<Chest_Thump_Behavior>();
		thump.chestThump = Override("ChestThump");
		thump.longJump = new List<AnimatorOverrideController> { Override("LongJump"), Override("LongJumpSpin") };
		air.AddBehaviour<Dizzy_Behavior>().dizzy = Override("Dizzy");
		State fly = Alive(air.AddState("Fly"), dead);
		fly.AddBehaviour<forceLandBehavior>();
		fly.AddBehaviour<forceScaleResetter>();
		fly.AddBehaviour<boolSetter>().OnEnterFalse.Add("climbed");
		fly.AddTransition(climb).When("climb", true).When("jump", false);
		fly.AddTransition(swing).When("vine", true);
		fly.AddExitTransition().When("land", true).When("jump", false);
		air.AddTransition(land);

		// A ledge caught in flight: hang below it, then climb onto the branch
		climb.AddBehaviour<Rotate_ClimbingGeorge>();
		climb.AddBehaviour<PowerUpClimbDisable>();
		State grab = Alive(climb.AddState("Grab"), dead);
		grab.AddBehaviour<DisableIkBehavior>();
		grab.AddBehaviour<ClimbParentBehaviour>();
		grab.AddBehaviour<boolSetter>().OnEnterTrue.AddRange(new[] { "climbed", "climbSound" });
		State climbUp = Alive(climb.AddState("ClimbUp", 0.4f, false), dead);
		climbUp.AddBehaviour<climbbehavior>();
		climbUp.AddBehaviour<StopClimbRotation>();
		climbUp.AddBehaviour<Lerp_End_Behavior>();
		grab.AddTransition(climbUp).When("climbPosReached", true);
		grab.AddTransition(climbUp).When("climb", false);
		climbUp.AddExitTransition(1f);
		climb.AddTransition(land);

		// A vine caught in flight: slide down to its latch, hang and swing, and jump off as from a branch
		swing.AddBehaviour<SwingingBehavior>();
		swing.AddBehaviour<SwingToNormal>().normalClimbController = Override("Normal");
		State slide = Alive(swing.AddState("Slide"), dead);
		slide.AddBehaviour<swingslidebehavior>();
		State hang = Alive(swing.AddState("Hang"), dead);
		hang.AddBehaviour<swingidlebehavior>();
		hang.AddBehaviour<IdleFlipBehavior>();
		hang.AddBehaviour<ForceScaler>();
		hang.AddBehaviour<boolSetter>().OnExitFalse.Add("vine");
		slide.AddTransition(hang).When("reached", true);
		hang.AddExitTransition().When("jump", true);
		swing.AddTransition(air);

		// Shep: once George stands after the intro, into the trunk, shot straight up, then thrown onto a branch
		waitShep.AddBehaviour<GeorgeLandedForShep>();
		State shepGrab = root.AddState("ShepGrab");
		shepGrab.AddBehaviour<ShepGrabBehavior>();
		shepGrab.AddBehaviour<ActivateShep>();
		shepGrab.AddBehaviour<AttachGeorgetoTrunk>();
		State shoot = Alive(air.AddState("Shoot"), dead);
		shoot.AddBehaviour<shepShootBehavior>();
		boolSetter spit = shoot.AddBehaviour<boolSetter>();
		spit.OnEnterTrue.Add("fallingFromSpit");
		spit.OnExitFalse.AddRange(new[] { "shepGrab", "shepThrow" });
		shoot.AddBehaviour<RemoveShep>();
		waitShep.AddTransition(shepGrab).When("shepGrab", true);
		waitShep.AddTransition(grounded).When("shepSpit", false);
		shepGrab.AddTransition(air).When("shepThrow", true);
		air.AddEntryTransition(shoot).When("shepThrow", true);
		shoot.AddTransition(fly).When("jump", true);
		Buddy(shepGrab, shoot);
		fly.AddBehaviour<ActivateFallingCol>();

		DeadBehavior dying = dead.AddBehaviour<DeadBehavior>();
		dying._mask = 1 << LayerMask.NameToLayer("Platform");
		dying.bouncyMat = new PhysicsMaterial2D("Bouncy");
		Bonk_First_Sound bonk = dead.AddBehaviour<Bonk_First_Sound>();
		for (int set = 0; set < 3; set++)
		{
			DeathSoundData sounds = new DeathSoundData { soundLength = 1f };
			for (int i = 1; i <= (set < 2 ? 6 : 5); i++)
				sounds.sound.Add("ragdoll_walla" + (set * 6 + i));
			bonk._deathSounds.Add(sounds);
		}
		dead.AddBehaviour<JawResetBehavior>();
		dead.AddBehaviour<WallForce>();
		State ragdoll = dead.AddState("Ragdoll");
		ragdoll.AddBehaviour<DeathRagDollBehavior>();
		State hit = dead.AddState("Hit", 0.3f, false);
		hit.AddBehaviour<HitBehavior>();
		hit.AddBehaviour<DeathFallBehavior>();
		State recover = dead.AddState("Recover", 0.2f, false);
		recover.AddBehaviour<DeathExitBehavior>();
		ragdoll.AddTransition(hit).WhenTrigger("deathSeq_1");
		hit.AddTransition(recover, 1f);
		recover.AddTransition(ragdoll).WhenTrigger("backToRagdoll");
		// Ape: the dead George swings from the ape's hand until dropped on a branch, alive again
		State apeSave = dead.AddState("ApeSave");
		apeSave.AddBehaviour<ApeSaveBehavior>();
		apeSave.AddBehaviour<Ape_Save_Anim_Behavior>().apeSaveAnim = Override("ApeSave");
		Buddy(apeSave, apeSave);
		apeSave.AddExitTransition().When("jump", true);
		foreach (State s in new[] { ragdoll, hit, recover })
		{
			s.AddTransition(apeSave).When("ApeSave", true);
			s.AddExitTransition().When("dead", false);
		}
		dead.AddTransition(air).When("jump", true);
		dead.AddTransition(land);
	}

	// A friend's act: the HUD in its Buddy state (no aiming) from the first state, back to Playing after the last.
	static void Buddy(State first, State last)
	{
		Set_HUD_State on = first.AddBehaviour<Set_HUD_State>();
		on._state = HUDManager.HUDState.Buddy;
		on.enter = true;
		last.AddBehaviour<Set_HUD_State>()._state = HUDManager.HUDState.Playing;
	}

	// Every living state falls to the dead machine (entered through its Entry) once dead is set, before its own ways out.
	static State Alive(State s, StateMachine dead)
	{
		s.AddTransition(dead).When("dead", true);
		return s;
	}
}
