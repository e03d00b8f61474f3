/*
 * Per-limb ragdoll component that switches joints and drag with the player's state. In FixedUpdate
 * the normal hinge and distance joints are on while alive, and the dead pair is on while dead.
 * Dead limbs get drag only when the time scale is above 0.9. A dead limb that hits a
 * Platform-layer object moves to the Default layer, and after 0.3 seconds moves to the Ragdoll
 * layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ragdoll_Limbs : MonoBehaviour {

	public List<SpriteRenderer> limbSprite = new List<SpriteRenderer>();
	public Rigidbody2D limbRB;
	public Collider2D mycol;

	public HingeJoint2D myHinge;
	public DistanceJoint2D myDistanceJoint;
	public HingeJoint2D myDeadHinge;
	public DistanceJoint2D myDeadDistJoint;

	public List<SpriteRenderer> flippedLimbs = new List<SpriteRenderer>(); 

	public float deathDrag;
	public float deathAngularDrag;

	private bool lastDeathHitState = false;
	public bool ragdollHit = false;
	public float ragdollTimer = 0;

	// Use this for initialization
	void Start () {
		limbRB = GetComponent<Rigidbody2D> ();
		mycol = GetComponent<Collider2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (ragdollHit) {
			ragdollTimer+=Time.deltaTime;
			// Resetting ragdollTimer makes a later platform hit restart the 0.3 second wait.
			if(ragdollTimer>0.3f){
				gameObject.layer = LayerMask.NameToLayer("Ragdoll");
				ragdollHit = false;
				ragdollTimer=0f;
			}
		}
	}

	void FixedUpdate () {
		myHinge.enabled = !(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead);
		myDistanceJoint.enabled = !(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead);
		myDeadHinge.enabled = (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead);
		myDeadDistJoint.enabled = (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead);

		// Below a time scale of 0.9, as in slow motion, both drags are set to zero even while
		// dead.
		if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead && Time.timeScale>0.9f) {
			limbRB.drag = deathDrag;
			// Angular drag scales with speed: deathAngularDrag 0.5 at speed 4 gives 2, so faster
			// limbs spin down harder.
			limbRB.angularDrag = deathAngularDrag*limbRB.velocity.magnitude;
		} else {
			limbRB.drag = 0;
			limbRB.angularDrag = 0;
		}

	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.layer == LayerMask.NameToLayer ("Platform")) {
			if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead) {
				ragdollHit = true;
				gameObject.layer = LayerMask.NameToLayer ("Default");
			}
		}
	}
}
