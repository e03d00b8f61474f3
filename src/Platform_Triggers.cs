/*
 * Base behaviour for platform colliders that react to the player character, which is found by
 * looking up a component named by behaviorType on the touching rigidbody. Contact starts as a
 * solid collision: OnCollisionEnter2D calls OnGeorgeBonk and then OnGeorgeEnter. Entering turns
 * the collider into a trigger, so stay and exit then arrive as trigger callbacks, and exiting
 * makes the collider solid again. Trigger_Properties components register themselves in
 * myProperties and receive the enter and exit events in list order. Update also switches the
 * collider according to invincibility and player death.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Platform_Triggers : MonoBehaviour {
	
	/// <summary>
	/// Sets how the collider reacts to invincibility: it is left alone, active only while
	/// invincible, or active only while not invincible.
	/// </summary>
	public enum InvinsibilityEffect {
		unaffected,
		turnOn,
		turnOff
	}

	public Platform parent;
	public GameObject 	currentGameObject;
	GameObject George;
	protected TerrainGeneration terrainGen;
	public bool isGeorgeOn;
	public string 		 behaviorType;
	public CharacterBehavior	 currentAgent;
	protected bool isGeorge = false;

	public List<Trigger_Properties> myProperties = new List<Trigger_Properties>();

	public List<AnimBool> onEnterAnim = new List<AnimBool>();
	public List<AnimBool> onExitAnim = new List<AnimBool>();

	public InvinsibilityEffect _invinsibilityEffect = InvinsibilityEffect.unaffected;
	public bool treeWall = false;
	public ParticleSystem leafParticle;
	protected Collider2D myCol;
	/// <summary>
	/// Starts true, so the first Update with a living player sets the collider back to solid.
	/// </summary>
	bool dead = true;
	protected virtual void Start () 
	{
		terrainGen = TerrainGeneration.Instance;
		myCol = GetComponent<Collider2D>();
	}

	protected virtual void Update()
	{
		if (_invinsibilityEffect == InvinsibilityEffect.turnOn)
		{
			if (GameManager.Instance._playerState.invinsible)
			{
				GetComponent<Collider2D>().enabled = true;
			}
			else
			{
				GetComponent<Collider2D>().enabled = false;	
			}
		}
		else if (_invinsibilityEffect == InvinsibilityEffect.turnOff)
		{
			if (GameManager.Instance._playerState.invinsible)
			{
				GetComponent<Collider2D>().enabled = false;
			}
			else
			{
				GetComponent<Collider2D>().enabled = true;	
			}
		}

		#region RespawnFix
		// While the player is dead, every platform that is not a treeWall becomes a trigger so the
		// body passes through. The flag makes the first frame with a living player restore
		// solidity once, not every frame.
		if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead && !treeWall)
		{
			myCol.isTrigger = true;
			dead = true;
		}

		if (dead && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
		{
			myCol.isTrigger = false;
			dead = false;
		}
		#endregion
	}

	#region Enter/Exit Functions
	protected virtual void OnGeorgeEnter(Collider2D col)
	{
		isGeorge = true;
		// The component is looked up by its type name string, so behaviorType must match the class
		// name exactly; the cast gives null if that component is not a CharacterBehavior.
		currentAgent = col.attachedRigidbody.GetComponent(behaviorType) as CharacterBehavior; 					
		currentGameObject = col.attachedRigidbody.gameObject; 
		currentAgent.currentTrigger = this; //let the 'George' object know who the trigger is
		
		// Platforms without a parent Platform leave the player's latch point unchanged.
		if (parent) {
			currentGameObject.GetComponent<PlayerData>().animHandler.latchPoint = parent.latchPoint.transform;
		}

		foreach (AnimBool anim in onEnterAnim)
		{
			currentGameObject.GetComponent<PlayerData>().animator.SetBool(anim.boolName, anim.value);
		}

		foreach (Trigger_Properties myProp in myProperties)
		{
			if (myProp.enabled)
				myProp.OnGeorgeEnter();
		}
		// This is switched to a trigger last, so the following OnTriggerStay2D and OnTriggerExit2D
		// calls reach this object.
		myCol.isTrigger = true;
	}

	protected virtual void OnGeorgeExit(Collider2D col)
	{
		foreach (Trigger_Properties myProp in myProperties)
		{
			if (myProp.enabled)
				myProp.OnGeorgeExit();
		}

		//Make sure you set onExitAnim after all trigger properties OnGeorgeExit() functions
		foreach (AnimBool anim in onExitAnim)
		{
			currentGameObject.GetComponent<PlayerData>().animator.SetBool(anim.boolName, anim.value);	
		}

		isGeorge = false;
		myCol.isTrigger = false;
	}

	public virtual void OnAnimatorExit(Collider2D col)
	{ 
	}

	protected virtual void OnGeorgeStay (Collider2D col)
	{
	}

	protected virtual void OnCollisionEnter2D(Collision2D col)
	{
		if (!isGeorge)
		{
			// isGeorge blocks a second enter while the player is already on, and the resetting
			// flag suppresses enters during a reset.
			if (!GameManager.Instance._playerState.resetting && col.collider.attachedRigidbody && col.collider.attachedRigidbody.GetComponent(behaviorType))
			{
				OnGeorgeBonk(col);
				OnGeorgeEnter(col.collider);
			}
		}
	}

	public virtual void OnTriggerExit2D (Collider2D col)
	{
		// Only the agent recorded on enter counts, so another object with the same component
		// leaving does not end the contact.
		if (col.attachedRigidbody && col.attachedRigidbody.GetComponent(behaviorType) && col.attachedRigidbody.GetComponent(behaviorType) == currentAgent)
		{
			OnGeorgeExit(col);
		}
	}

	protected virtual void OnGeorgeBonk(Collision2D col){}

	protected virtual void OnTriggerStay2D (Collider2D col)
	{
		if (col.attachedRigidbody && col.attachedRigidbody.GetComponent(behaviorType) && col.attachedRigidbody.GetComponent(behaviorType) == currentAgent)
			OnGeorgeStay(col); 
	}

	/// <summary>
	/// Runs the enter sequence without a collision and without OnGeorgeBonk.
	/// </summary>
	public void ForceEnter(Collider2D col)
	{
		OnGeorgeEnter (col);
	}
	#endregion
}
