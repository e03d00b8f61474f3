using UnityEngine;

public class Climbable_Trigger : Platform_Triggers
{
	public Transform secondaryLatch;
	public Transform climbPos;
	public Transform grabPos;
	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		behaviorType = "CanLand";
	}

	protected override void OnGeorgeEnter (Collider2D col)
	{
		// edited to fit climbable triggers, do not enable triggers all on enter
		// this checks if he is in air as defined by the state machine, which should be the single source of truth
		// ie, allow player to fall through climbables in air
		if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir) 
		{
			if (col.attachedRigidbody.velocity.x * (parent.transform.position.x - transform.position.x) < 0)
				return;

			// Stop any velocities
			col.attachedRigidbody.velocity = Vector2.zero;

			// componentise the character behaviour
			currentAgent = (CharacterBehavior)col.attachedRigidbody.GetComponent (behaviorType);
			currentGameObject = col.attachedRigidbody.gameObject;
			currentAgent.currentTrigger = this;
			
			currentGameObject.GetComponent<PlayerData> ().animator.GetComponent<Player_FSM_Handler> ().secondarylatch = secondaryLatch;
			currentGameObject.GetComponent<PlayerData> ().animator.GetComponent<Player_FSM_Handler> ().climbPos = climbPos;
			currentGameObject.GetComponent<PlayerData> ().animator.GetComponent<Player_FSM_Handler> ().grabPoint = grabPos;
			
			if (Mathf.Abs (parent.transform.rotation.eulerAngles.z) > 5 && parent.transform.GetChild (0).GetComponent<Bounce_Platform_Property> ().enabled == false)
			{
				currentGameObject.GetComponent<PlayerData> ().animator.SetBool ("angledClimb", true);
				if (transform.position.y > parent.transform.position.y)
				{
					currentGameObject.GetComponent<PlayerData> ().animator.SetBool ("higher", true);
				}
				else
				{
					currentGameObject.GetComponent<PlayerData> ().animator.SetBool ("higher", false);
				}
			}

			// Set the latch point of george's animator
			if(parent)
			{
				currentGameObject.GetComponent<PlayerData> ().animHandler.latchPoint = parent.latchPoint.transform;
			}

			// Go through all on enter animations and set to correct bool
			foreach (AnimBool boolName in onEnterAnim)
			{
				currentGameObject.GetComponent<PlayerData> ().animator.SetBool (boolName.boolName, boolName.value);
			}
			
			// Go through all triggers and notify all that we enter
			foreach (Trigger_Properties prop in myProperties)
			{
				if (prop.enabled)
				{
					prop.OnGeorgeEnter ();
				}
			}
			myCol.isTrigger = true;
		}
	}

	protected override void OnGeorgeExit (Collider2D col)
	{
	}

	public override void OnAnimatorExit (Collider2D col)
	{
		if (!GameManager.Instance._playerState.GetComponent<PlayerData> ().animator.GetBool ("falling"))
		{
			// Go through all on exit animations and set to correct bool
			foreach (AnimBool boolName in onExitAnim)
			{
				currentGameObject.GetComponent<PlayerData> ().animator.SetBool (boolName.boolName, boolName.value);
			}
		}
		myCol.isTrigger = false;
		parent.transform.GetChild (0).GetComponent<Landable_Trigger> ().EnterCall (col);
		parent.transform.GetChild (0).GetComponent<Death_Trigger> ().EnterCall (col);
		parent.transform.GetChild (0).GetComponent<Collider2D> ().isTrigger = true;
		// then set the landable collider back to trigger
		base.OnAnimatorExit (col);
	}
}
