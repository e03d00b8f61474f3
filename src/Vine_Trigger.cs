/*
 * Vine platform trigger that latches an airborne, non-falling player onto a swinging vine. On
 * entry it binds the player's CanLand behavior to this trigger and passes the latch, climb and
 * grab points to the animation handler. It then switches to the swing controller, runs the enabled
 * properties and spins the vine toward the player's horizontal travel. On exit it notifies the
 * properties, applies exit animation bools unless falling, and makes the collider solid again.
 */
using UnityEngine;


public class Vine_Trigger : Platform_Triggers {
	
	public Transform secondaryLatch;
	public Transform climbPos;
	public Transform grabPos;
	public AnimatorOverrideController swingController;
	public float torque =  100f;

	
	protected override void Start() {
		base.Start();
		// behaviorType names the component looked up on the entering body; it is set after
		// base.Start.
		behaviorType = "CanLand";
	}
	
	
	protected override void OnGeorgeEnter(Collider2D col) {
		
		// Entries while grounded, or while the falling flag is set, are ignored and leave the
		// current agent unchanged.
		if(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir && !GameManager.Instance._playerState.GetComponent<PlayerData>().animator.GetBool("falling")) {
			currentAgent = col.attachedRigidbody.GetComponent(behaviorType) as CharacterBehavior;
			currentGameObject = col.attachedRigidbody.gameObject;
			
			currentAgent.currentTrigger = this;
			currentAgent.GetComponent<PlayerData>().animator.GetComponent<Player_FSM_Handler>().secondarylatch = secondaryLatch;
			currentAgent.GetComponent<PlayerData>().animator.GetComponent<Player_FSM_Handler>().climbPos = climbPos;
			currentAgent.GetComponent<PlayerData>().animator.GetComponent<Player_FSM_Handler>().grabPoint = grabPos;
			if (parent) {currentGameObject.GetComponent<PlayerData>().animHandler.latchPoint = parent.latchPoint.transform;}
			currentGameObject.GetComponent<PlayerData>().animator.runtimeAnimatorController = swingController;
			// flip is true when the player moves left, for example with velocity.x of -3.
			currentGameObject.GetComponent<PlayerData>().animator.GetComponent<Player_FSM_Handler>().flip = currentGameObject.GetComponent<PlayerData>().rb.velocity.x<0;
			
			foreach(AnimBool member in onEnterAnim) {
				currentGameObject.GetComponent<PlayerData>().animator.SetBool(member.boolName, member.value);
			}
			
			foreach(Trigger_Properties prop in myProperties) {
				if(prop.enabled) {
					prop.OnGeorgeEnter();
				}
			}
			// Mathf.Sign returns 1 for zero, so a player with no horizontal speed spins the vine
			// as if moving right.
			GetComponent<Rigidbody2D>().AddTorque(torque*Mathf.Sign(currentGameObject.GetComponent<PlayerData>().rb.velocity.x));
			// The collider stays a trigger while the player is latched and is made solid again in
			// OnGeorgeExit.
			myCol.isTrigger = true;
		}
	}
	protected override void OnGeorgeExit(Collider2D col) {
		foreach(Trigger_Properties prop in myProperties) {
			if(prop.enabled) {
				prop.OnGeorgeExit();
			}
		}
		if(!GameManager.Instance._playerState.GetComponent<PlayerData>().animator.GetBool("falling")) {
			foreach(AnimBool member in onExitAnim) {
				// Uses the game object stored by the last accepted entry.
				currentGameObject.GetComponent<PlayerData>().animator.SetBool(member.boolName, member.value);
			}
		}
		
		myCol.isTrigger = false;
	}
}
