/*
 * Kills George on a platform either by impact or by spikes. A collision from a body carrying the
 * CanDie behaviour, when not resetting, runs the enter handler. That handler applies the enter
 * animation bools and sets dead when George's speed into the surface reaches
 * deathVelocityThreshold while he is in the air. Spike deaths come from the stay handler while the
 * platform's flip property is red, unless SteelBoots is executing. Exit clears the tracked agent
 * and spends a SteelBoots charge if George was on the spike.
 */
using UnityEngine;

public class Death_Trigger : Platform_Triggers
{
	public Vector2 normal; // Direction for death push
	private Flip_Platform_Property flipProp;
	public bool georgeWasHere;
	public bool spike;

	Collision2D currentCol;
	public float deathVelocityThreshold = 100.0f;

	public bool isThicket = false;

	protected override void Start ()
	{
		base.Start ();
		behaviorType = "CanDie";

		// Without a flip property on the parent's first child, flipProp stays null and spike kills
		// never happen.
		if (parent != null && parent.transform.GetChild (0).GetComponent<Flip_Platform_Property> ())
		{
			flipProp = parent.transform.GetChild (0).GetComponent<Flip_Platform_Property> ();
		}
	}

	/// <summary>
	/// Lets Climbable_Trigger run the protected enter handler directly.
	/// </summary>
	public void EnterCall (Collider2D col)
	{
		OnGeorgeEnter (col);
	}

	protected override void OnGeorgeEnter (Collider2D col)
	{
		// Check if we are in tree wall and make sure we aren't executing the tree hugger powerup
		if (!treeWall || (treeWall && !col.attachedRigidbody.GetComponent<TreeHugger> ().isExecuting))
		{
			// Set this is George to make sure we are executing on correct death object
			isGeorge = true;

			// componentise the character behaviour
			currentAgent = (CharacterBehavior)col.attachedRigidbody.GetComponent (behaviorType);
			currentGameObject = col.attachedRigidbody.gameObject;
			
			foreach (AnimBool enterAnim in onEnterAnim)
			{
				currentGameObject.GetComponent<PlayerData> ().animator.SetBool (enterAnim.boolName, enterAnim.value);
			}

			// death by velocity
			if ((enabled && !treeWall) || (treeWall && isThicket))
			{
				// Measures speed into the surface: with normal (0, 1) and velocity (0, -120), the
				// dot with -normal is 120, which meets the default threshold of 100; upward motion
				// gives a negative value.
				if (Vector2.Dot (col.attachedRigidbody.velocity, -normal) >= deathVelocityThreshold && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir && !spike)
				{
					currentAgent.anim.SetBool ("dead", true);

					if (treeWall && isThicket)
					{
						SoundManager.Instance.PlaySound (SoundManager.SoundType.Voice, "thorn_death");
					}
					else
					{
						SoundManager.Instance.PlaySound (SoundManager.SoundType.SFX, "crash_platform");
					}

					// Achievement
					if (GameManager.Instance.GetState() != GameManager.GameState.Replay)
					{
						// Replays do not count toward the achievement.
						AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.GetBonked);
					}
				}
			}
		}
	}

	protected override void OnGeorgeBonk (Collision2D col)
	{
		currentCol = col;
		base.OnGeorgeBonk (col);
	
	}

	protected override void OnGeorgeStay (Collider2D col)
	{
		if (enabled && !GameManager.Instance._playerState.GetComponent<PlayerData> ().animator.GetBool ("climb") && flipProp && spike && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir && flipProp.turnRed && !currentAgent.anim.GetBool ("dead"))
		{
			georgeWasHere = true;
			if (!GameManager.Instance._playerState.GetComponent<SteelBoots> ().isExecuting)
			{
				currentAgent.anim.SetBool ("dead", true);
				SoundManager.Instance.PlaySound (SoundManager.SoundType.Voice, "spike_death");
			}
		}
	}

	protected override void OnTriggerStay2D (Collider2D col)
	{
		// Only the agent captured by the enter handler gets stay checks; before any enter,
		// currentAgent is null and nothing matches.
		if (col.attachedRigidbody && col.attachedRigidbody.GetComponent (behaviorType) && col.attachedRigidbody.GetComponent (behaviorType) == currentAgent)
		{
			OnGeorgeStay (col);
		}
	}

	protected override void OnGeorgeExit (Collider2D col)
	{
		foreach (AnimBool exitAnim in onExitAnim)
		{
			currentGameObject.GetComponent<PlayerData> ().animator.SetBool (exitAnim.boolName, exitAnim.value);
		}

		if (georgeWasHere && GameManager.Instance._playerState.GetComponent<SteelBoots> ().isExecuting)
		{
			GameManager.Instance._playerState.GetComponent<SteelBoots> ().DecreaseCount ();
		}
		georgeWasHere = false;

		// Clearing the agent stops stay checks until the next enter.
		currentGameObject = null;
		currentAgent = null;
		isGeorge = false;
	}

	protected override void OnCollisionEnter2D (Collision2D col)
	{
		// Ignored while George is resetting; the body must carry the CanDie behaviour component.
		if (!GameManager.Instance._playerState.resetting && col.collider.attachedRigidbody && col.collider.attachedRigidbody.GetComponent (behaviorType))
		{
			OnGeorgeBonk (col);
			OnGeorgeEnter (col.collider);
		}
	}
}
