// The Game scene's intro, left of the tower where the camera starts: George swings in while the HUD is in its Intro
// state, turns to the front and runs to the tower; the end of the run hands control over.
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GameHud
{
	static void Intro()
	{
		GameObject swing = Parts.Node("Intro", null, -10f, 0f);
		GameObject front = Parts.Node("IntroFront", swing.transform), profile = Parts.Node("IntroProfile", swing.transform);
		Intro_Run_Handler handler = swing.AddComponent<Intro_Run_Handler>();
		handler.swing = Animated(swing, SwingController(), true);
		handler.frontAnim = Animated(front, FrontController(), false);
		AnimatorController profileController = new AnimatorController("IntroProfile");
		profileController.Root.AddState("Profile");
		handler.profileAnim = Animated(profile, profileController, false);
		handler.restartController = RestartController();
		profile.GetComponent<Intro_Anim_Handler>().parentHandler = handler;
		front.AddComponent<George_Start_FSM_Handler>();
	}

	// An intro animator with its stand-in graphic (a sprite of George shown while that animator has him).
	static Animator Animated(GameObject go, RuntimeAnimatorController controller, bool shown)
	{
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = controller;
		GameObject graphic = Parts.Node(go.name + "Graphic", go.transform);
		graphic.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite(go.name);
		graphic.SetActive(shown);
		go.AddComponent<Intro_Anim_Handler>().graphic = graphic;
		return animator;
	}

	// George hangs on his vine until the intro starts, swings, and three quarters in turns to the front (Activate3_4).
	static AnimatorController SwingController()
	{
		AnimatorController c = new AnimatorController("IntroSwing");
		State hang = c.Root.AddState("Hang");
		State swing = c.Root.AddState("Swing", 1f, false).AddEvent(0.75f, "Activate3_4");
		swing.AddBehaviour<Activate3_4>();
		State gone = c.Root.AddState("Gone");
		hang.AddTransition(swing).When("start", true);
		swing.AddTransition(gone, 1f);
		return c;
	}

	// Front view: on next, the long run (or the short way after a restart), the hand-over and the camera at the tower.
	static AnimatorController FrontController()
	{
		AnimatorController c = new AnimatorController("IntroFront");
		State stand = c.Root.AddState("Stand");
		State reset = c.Root.AddState("Reset");
		reset.AddBehaviour<ResetBehavior>();
		State run = c.Root.AddState("Run", 2f);
		run.AddBehaviour<CinematicRun>();
		run.AddBehaviour<ActivateRootMotion>();
		TimedMoveBehavior move = run.AddBehaviour<TimedMoveBehavior>();
		move.time = 2f;
		move.velocity = new Vector2(5f, 0f);
		State finish = c.Root.AddState("Finish", 0.5f, false);
		finish.AddBehaviour<TimescaleSetter>();
		finish.AddBehaviour<FinishRun>();
		finish.AddBehaviour<ActivateProfileOnExit>();
		State restart = Restart(c.Root);
		State arrive = Arrive(c.Root);
		stand.AddTransition(reset).WhenTrigger("next");
		reset.AddTransition(run).When("start", true).When("restart", false);
		reset.AddTransition(restart).When("start", true).When("restart", true);
		run.AddTransition(finish).WhenTrigger("next");
		finish.AddTransition(arrive, 1f);
		restart.AddTransition(arrive, 1f);
		arrive.AddTransition(stand, 1f);
		return c;
	}

	// The front animator's controller after a restart: straight to the short way, which hands over at its end.
	static AnimatorController RestartController()
	{
		AnimatorController c = new AnimatorController("IntroRestart");
		State reset = c.Root.AddState("Reset");
		reset.AddBehaviour<ResetBehavior>();
		State restart = Restart(c.Root), arrive = Arrive(c.Root);
		reset.AddTransition(restart).When("start", true);
		restart.AddTransition(arrive, 1f);
		return c;
	}

	static State Restart(StateMachine root)
	{
		State restart = root.AddState("Restart", 0.2f, false);
		restart.AddBehaviour<restart>();
		Set_HUD_State hud = restart.AddBehaviour<Set_HUD_State>();
		hud._state = HUDManager.HUDState.Playing;
		return restart;
	}

	// The camera put at the tower, ready to track George.
	static State Arrive(StateMachine root)
	{
		State arrive = root.AddState("Arrive", 0.2f, false);
		arrive.AddBehaviour<ChangeCamMode>();
		return arrive;
	}
}
