/*
 * Base for behaviours attached to a platform trigger. Awake registers the component in the
 * trigger's myProperties so it receives enter and exit calls, and Update and FixedUpdate forward
 * to hooks that subclasses can override.
 */
using UnityEngine;

public abstract class Trigger_Properties : MonoBehaviour {

	[HideInInspector]
	public Platform_Triggers myTrigger;
	[HideInInspector]
	public bool georgeWasHere;
	public int difficulty = 0;
	
	// Use this for initialization
	void Awake () {
	
		// When no trigger is assigned, one must be on the same GameObject.
		if (!myTrigger)
			myTrigger = GetComponent<Platform_Triggers>();

		myTrigger.myProperties.Add(this);

	}
	
	// Update is called once per frame
	void Update () {

		OnUpdate();
	
	}

	void FixedUpdate()
	{
		OnFixedUpdate();
	}

	public virtual void OnGeorgeEnter(){}
	public virtual void OnGeorgeExit(){}
	public virtual void OnColliderExit(){}

	public virtual void OnUpdate(){}
	public virtual void OnFixedUpdate(){}
}
