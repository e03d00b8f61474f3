/*
 * A bug enemy run by a four-state machine that FixedUpdate advances through HandleState. Idle bugs
 * pace left and right and are handed to InfectedZone once below its BugLine. Follow and Attack
 * leave the movement to the pursuit and steering components and only turn the sprite toward the
 * bug centre or George. OffScreen slides the bug away and then destroys it. SetState runs the old
 * state's exit actions before the new state's enter actions. Pace width and speed come from a
 * seeded generator, so equal seeds pace alike.
 */
using UnityEngine;

public class BugBehaviour : MonoBehaviour
{
	public enum EnemyState
	{
		Idle, // innocent buggo
		Follow,  // infected buggo
  		Attack,
		OffScreen
	}

	#region Characteristics
	public EnemyState bugState;
	private Animator bugAnim;
	private Rigidbody2D bugRb;
	private GameObject obstacleCollider;
	private Transform bugCentre, georgeTrans;

	public uint seed;
	private RandomNumber rand = new RandomNumber();
	[HideInInspector]
	public bool isMagonliaActive;
	public float offsetDist, moveSpeed;
	private Vector3 targetPos;
	#endregion

	#region Graphics
	public Sprite blueGlow;
	public Sprite redGlow;
	public Sprite greenGlow;
	public GameObject collectedBug;
	#endregion

	#region FlipSprite
	private bool hasFlipped;
	#endregion

	#region Test
	private Vector3 deathPos;
	private Vector2 deathDir;
	private Transform zoneTop;
	#endregion

	// Use this for initialization
	void Start ()
	{
		// At night a bug is worth one extra point and glows green; overwriting blueGlow makes
		// every later return to Idle use green too.
		if (GameManager.Instance.timeMode == GameManager.TimeMode.Night) 
		{
			this.GetComponent<IsCollectible> ().scoreToAdd += 1;
			blueGlow = greenGlow;
			transform.FindChild ("Glow").GetComponent<SpriteRenderer> ().sprite = greenGlow;
		}
		// Seeding must come before the two RandomFloat calls below so that the same seed gives the
		// same pace width and speed.
		rand.SetSeed (seed);

		bugAnim = GetComponent<Animator> ();
		bugRb = GetComponent<Rigidbody2D> ();
		georgeTrans = GameManager.Instance._playerState.gameObject.transform;
		bugCentre = InfectedZone.Instance.transform.FindChild ("BugsCentre").transform;
		zoneTop = InfectedZone.Instance.transform.FindChild ("BugLine").transform;
		obstacleCollider = transform.GetChild (0).gameObject;
		offsetDist = rand.RandomFloat (0.51f, 0.99f);
		moveSpeed = rand.RandomFloat (0.0049f, 0.0089f);
  		InitializeIdle ();
	}

	/// <summary>
	/// Puts the first pace target offsetDist away along x: a positive x scale walks left and a
	/// negative one walks right. For example, x 2 with offsetDist 0.7 and a negative scale gives
	/// target 2.7 and a positive speed. Mathf.Sign counts a zero scale as positive.
	/// </summary>
	void InitializeIdle ()
	{
		targetPos = bugRb.position;
		if (Mathf.Sign (transform.localScale.x) < 0)
		{
			targetPos.x += offsetDist;
			moveSpeed = Mathf.Abs (moveSpeed);
		}
		else
		{
			targetPos.x -= offsetDist;
			moveSpeed = -Mathf.Abs (moveSpeed);
		}
	}

	public void InitializeSound ()
	{
		if (GetComponent<LoopSoundCheck> () == null)
		{
			gameObject.AddComponent<LoopSoundCheck> ();
		}
		GetComponent<AudioSource> ().enabled = true;
		GetComponent<LoopSoundCheck> ().loopSources.Add (GetComponent<AudioSource> ());
	}

	void FixedUpdate ()
	{
		HandleState ();
	}

	#region StateMachine
	public EnemyState GetState ()
	{
		return bugState;
	}

	/// <summary>
	/// Exit handling runs against the old state and enter handling against the new one; setting the
	/// current state again runs both.
	/// </summary>
	public void SetState (EnemyState newState)
	{
		OnStateExit ();
		bugState = newState;
		OnStateEnter ();
	}

	void OnStateExit ()
	{
		switch (bugState)
		{
			// Leaving Idle makes the bug uncollectible, resets its score to 1 (dropping the night
			// bonus) and switches pursuit and steering on.
			case EnemyState.Idle:
				this.GetComponent<IsCollectible>().enabled = false;
				this.GetComponent<IsCollectible> ().scoreToAdd = 1;
				bugAnim.SetBool ("infected", true);
				GetComponent<OffsetPursuitBehaviour> ().Enabled = true;
			GetComponent<SteeringBehaviourComponent> ().enabled = true;
			transform.FindChild ("Glow").GetComponent<SpriteRenderer> ().sprite = redGlow;		
			break;
			
			case EnemyState.Follow:
				// Zeroed so that leftover pursuit velocity does not carry into the next state.
				bugRb.velocity = Vector2.zero;
				break;
			case EnemyState.Attack:
				bugRb.velocity = Vector2.zero;
				break;
		}
	}

	void OnStateEnter ()
	{
		switch (bugState)
		{
			// Undoes the Follow setup by switching off the obstacle-avoidance child and pursuit,
			// and registers the bug with the terrain block again.
			case EnemyState.Idle:
				this.GetComponent<IsCollectible> ().enabled = true;
				GetComponent<SteeringBehaviourComponent> ().enabled = false;
				GetComponent<OffsetPursuitBehaviour> ().Enabled = false;
				obstacleCollider.SetActive (false);
				obstacleCollider.GetComponent<CircleCollider2D> ().enabled = false;
				obstacleCollider.GetComponent<ObstacleAvoidBehaviour> ().enabled = false;
				obstacleCollider.GetComponent<ObstacleAvoidBehaviour> ().Enabled = false;
				bugAnim.SetBool ("infected", false);
				transform.FindChild ("Glow").GetComponent<SpriteRenderer> ().sprite = blueGlow;
				InitializeIdle ();
			TerrainGeneration.Instance.AddToBlock (this.transform);
			break;
			
			case EnemyState.Follow:
				obstacleCollider.SetActive (true);
				obstacleCollider.GetComponent<CircleCollider2D> ().enabled = true;
				obstacleCollider.GetComponent<ObstacleAvoidBehaviour> ().enabled = true;
				obstacleCollider.GetComponent<ObstacleAvoidBehaviour> ().Enabled = true;
				GetComponent<OffsetPursuitBehaviour> ().PursuitObject = bugCentre.gameObject;
				// A positive x scale faces left, so the bug flips when George is to its right
				// while it faces left, or the reverse; an equal x leaves it as it is.
				if (georgeTrans.position.x > bugRb.position.x)
				{
					if (transform.localScale.x > 0)
					{
						FlipSprite ();
					}
				}
				if (georgeTrans.position.x < bugRb.position.x)
				{
					if (transform.localScale.x < 0)
					{
						FlipSprite ();
					}
				}
				break;
			
			case EnemyState.Attack:
				if (georgeTrans.position.x > bugRb.position.x)
				{
					if (transform.localScale.x > 0)
					{
						FlipSprite ();
					}
				}
				if (georgeTrans.position.x < bugRb.position.x)
				{
					if (transform.localScale.x < 0)
					{
						FlipSprite ();
					}
				}
			
			GetComponent<OffsetPursuitBehaviour> ().PursuitObject = georgeTrans.gameObject;
			break;
			
			// Both children are hidden and the movement components stopped. The exit point is 8
			// units further from x = 0 and 5 units lower: (3, 2) gives (11, -3) and a direction of
			// about (0.85, -0.53).
			case EnemyState.OffScreen:
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (false);
				GetComponent<OffsetPursuitBehaviour> ().Enabled = false;
				GetComponent<OffsetPursuitBehaviour> ().enabled = false;
				GetComponent<SteeringBehaviourComponent> ().enabled = false;
				if (transform.position.x > 0)
				{
					deathPos = new Vector3 (transform.position.x + 8, transform.position.y - 5, 0f);
				}
				else
				{
					deathPos = new Vector3 (transform.position.x - 8, transform.position.y - 5, 0f);
				}
			deathDir = (deathPos - transform.position).normalized;
			if (deathPos.x > bugRb.position.x)
			{
				if (transform.localScale.x > 0)
				{
					FlipSprite ();
				}
			}
			if (deathPos.x < bugRb.position.x)
			{
				if (transform.localScale.x < 0)
				{
					FlipSprite ();
				}
			}
			break;
		}
		
	}

	void HandleState ()
	{
		switch (bugState)
		{
			case EnemyState.Idle:
				Move ();
			// The infection check is skipped while isMagonliaActive is set.
			if (!isMagonliaActive)
			{
				InfectedCheck ();
			}
			break;
			
			case EnemyState.Follow:
				FollowGeorge ();
			break;
			
			case EnemyState.Attack:
				AttackGeorge ();
			break;
			
			case EnemyState.OffScreen:
				// The bug steps 0.05 units per physics tick, less than the 0.1 arrival radius, so
				// it ends inside that radius and is then destroyed.
				if (Vector3.Distance (deathPos, bugRb.position) < 0.1f)
				{
					Destroy (gameObject);
				}
				else
				{
					bugRb.MovePosition (bugRb.position + deathDir * 0.05f);
				}
			break;
		}
	}
	#endregion
	#region IdleState
	void Move ()
	{
		// While the turn animation runs, the bug stands still until BugTurnBehaviour clears turn.
		if (!bugAnim.GetBool ("turn"))
		{
			if (Vector3.Distance (bugRb.position, targetPos) > 0.1f)
			{
				bugRb.MovePosition (bugRb.position + Vector2.right * moveSpeed);
			}
			else
			{
				// The next target moves to the far end of the pace: target 2.7 with a positive
				// speed and offsetDist 0.7 becomes 1.3, and the speed is negated.
				targetPos = new Vector3 (targetPos.x - 2 * Mathf.Sign (moveSpeed) * offsetDist, targetPos.y, 0f);
				moveSpeed *= -1;
				bugAnim.SetBool ("turn", true);
			}
		}
	}

	public void InfectedCheck ()
	{
		// Below the zone line the bug is passed to InfectedZone.InfectBug.
		if (transform.position.y < zoneTop.position.y)
		{
			InfectedZone.Instance.InfectBug (this);
			
		}
	}

	public void FlipSprite ()
	{
		Vector3 temp = transform.localScale;
		temp = new Vector3 (-temp.x, temp.y, temp.z);
		transform.localScale = temp;
	}
	#endregion
	#region FollowState
	void FollowGeorge ()
	{
		// Turns toward the bug centre only while infectedturn is clear; setting it blocks further
		// flips until it is cleared again.
		if (!bugAnim.GetBool ("infectedturn"))
		{
			if (bugCentre.position.x - bugRb.position.x > 0)
			{
				if (transform.localScale.x > 0)
				{
					FlipSprite ();
					bugAnim.SetBool ("infectedturn", true);
				}
			}
			if (bugCentre.position.x - bugRb.position.x < 0)
			{
				if (transform.localScale.x < 0 && !hasFlipped)
				{
					FlipSprite ();
					bugAnim.SetBool ("infectedturn", true);
				}
			}
			hasFlipped = false;
		}
	}
	#endregion
	#region AttackState
	void AttackGeorge ()
	{
		// Same facing logic as FollowGeorge, but aimed at George.
		if (!bugAnim.GetBool ("infectedturn"))
		{
			if (georgeTrans.position.x - bugRb.position.x > 0)
			{
				if (transform.localScale.x > 0)
				{
					FlipSprite ();
					bugAnim.SetBool ("infectedturn", true);
				}
			}
			if (georgeTrans.position.x - bugRb.position.x < 0)
			{
				if (transform.localScale.x < 0 && !hasFlipped)
				{
					FlipSprite ();
					bugAnim.SetBool ("infectedturn", true);
				}
			}
			hasFlipped = false;
		}
	}
	#endregion
}
