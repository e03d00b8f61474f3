using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Platform : MonoBehaviour
{
	public GameObject latchPoint;
	public Vector3 latchPtLocalOffset = Vector3.zero;
    public GameObject centerPoint;

	// Bouncy physics to play when George dies
	public PhysicsMaterial2D bouncyMat;
	private bool dead = false;

	// public strings for chunk and level assembler tools
	public Animator boompAnimator;
	public string animTrigger;

	public int platformIndex;
	public int destinationLane;

	public uint randCounter = 0;

	public enum InvinsibilityEffect { unaffected, turnOn, turnOff} ;
	public InvinsibilityEffect _invinsibilityEffect = InvinsibilityEffect.unaffected;
	Collider2D myCol;

	private bool isGeorge = false;
	private float deathTimer = 0.0f;
	private float deathCounter = 0.0f;
	private string myLayer;
	public LevelPowerUpTrigger myPowerUp;
	private bool isGeorgeDead = false;
	private float collisionTimer;

	void Start()
	{		
		myCol = GetComponent<Collider2D>();
			
		myLayer = LayerMask.LayerToName (gameObject.layer);


	}


	void Update()
	{
		// Change the material of George to make him bounce (assuming color/face stays the same throughout level - quick + dirty solution)
		// after he dies - don't need to make other platforms bouncy because George will be blocked from other platforms anyway.
		if (!dead) 
		{
			if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead  && !dead) {
				if (GetComponent<Collider2D> () && bouncyMat) {
					GetComponent<Collider2D>().sharedMaterial = bouncyMat;
				}
				dead = true;
			} 

		}

		// 1. First check: see if George is dead - if he is, the set the platform layer to surroundings
		// so George will pass above it, this is a general form of the same code

		// - Ensure this is not affecting platforms that are already in the surroundings
		if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead && gameObject.layer != LayerMask.NameToLayer("Surroundings"))
		{		

			// - Keep verifying the y axis velocity of George and platform and checking for very close difference
			// this is because the platform is almost always moving upwards if George is above it and dead
			if(Mathf.Abs(GameManager.Instance._playerState.GetComponent<PlayerData>().rb.velocity.y - GetComponent<Rigidbody2D>().velocity.y) < 1.0f) {

				// - Ensure that the Platform is lower than Georgen on the vertical axis, 
				// We do not want platforms that are above George when he is dead to be affected!
				if(GameManager.Instance._playerState.GetComponent<PlayerData>().transform.position.y > 0 
					&& Vector3.Distance(transform.position, GameManager.Instance._playerState.transform.position) < 2f
					&& GameManager.Instance._playerState.GetComponent<PlayerData>().deathTimer > 0.2f) {

					// set platform to default so George passes above it
					gameObject.layer = LayerMask.NameToLayer("Default");

					deathTimer = 0.0f;
					if (GameManager.Instance._playerState.GetComponent<PlayerData>().deathTimer < 0.5f) 
					{
						// we need to ensure that downward flickForce and other unity forces have not interfered with the dying movement. 
						GameManager.Instance._playerState.GetComponent<PlayerData>().flickForce = Vector2.zero;

						// apply an upward force (180 degrees) which pushes George in the opposite direction of the platform, so that he moves upwards
						GameManager.Instance._playerState.GetComponent<PlayerData>().rb.AddForce( (5*Vector2.up - transform.position.x*Vector2.right).normalized*40f
							, ForceMode2D.Impulse);
					}

				}
			}
		}

		// 2. Second check: see how long the platform has been on default - after a particular time has passed, set it back to normal
		// also known as the deathTimer - so that the level is usable afterwards, otherwise George will just pass over stuff forever and not notice problems

		if(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead && gameObject.layer == LayerMask.NameToLayer("Default")) {
			deathTimer += Time.deltaTime;
		}

		if (deathTimer > 3.0f) {
			gameObject.layer = LayerMask.NameToLayer("Platform");
			deathTimer = 0.0f;
			isGeorge = false;
		}

		if (isGeorgeDead) {
			collisionTimer += Time.deltaTime;
			if (collisionTimer > 0.2f) {
				gameObject.layer = LayerMask.NameToLayer("Default");
				isGeorgeDead = false;
				collisionTimer = 0.0f;
			}
		}
	}
		

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.rigidbody.GetComponent<PlayerData> () || col.rigidbody.GetComponent<Ragdoll_Limbs>()) {
			isGeorge = true;
		}
			if (col.rigidbody.GetComponent<Ragdoll_Limbs>() && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead) {
				isGeorgeDead = true;
			}
	}


		void OnCollisionExit2D(Collision2D col)
		{
			if (col.rigidbody.GetComponent<PlayerData>()) {
			}

		}
		
	IEnumerator TurnOn()
	{
			yield return new WaitForSeconds(5.0f);
			myCol.enabled = true;
		
	}
		
}
