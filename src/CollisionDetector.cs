/*
 * Plays ragdoll impact feedback while the player is dead. A collision counts only if no other
 * contact is held; if the body is also moving faster than 3 units per second, it plays a random
 * crash sound. It also plays a random voice line once firstSoundPlayed is set, and shows a random
 * jaw sprite. The value each PlaySoundRandom call returns is stored as a cooldown that Update
 * counts down. noOfHits counts collisions while dead and is reset every frame the player is alive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CollisionDetector : MonoBehaviour {


	public Collider2D currentCol;
	public float impactForceDelta = 5000f;

	public Ragdoll_Limbs torso;
	public Ragdoll_Limbs R_Arm, L_Arm;

	public Transform R_Squeeze, L_Squeeze;

	private Vector3 R_init_Anchor_Pos, L_init_Anchor_Pos;
	private float R_Init_Rad;
	private float L_Init_Rad;
	public float R_Rad, L_Rad;
	public bool squeeze = false;

	private Vector3 initialTorsoScale;
	public float squeezeFactor = 0.5f;
	public float squeezeRate = 30f;
	public float hugtimer = 0;
	public float hugTime = 0.5f;
	private bool hug = false;

	private Rigidbody2D myRb;


	private PlayerStateData _state;
	private float impactTimer = 0;
	public int noOfHits = 0;

	private Vector2 colNormal;

	public SpriteRenderer jawRenderer;

	public List<Sprite> jawSpriteList = new List<Sprite>();

	public bool firstSoundPlayed = false;

	private float crashTimer = 0;
	private float wallaTimer = 0;

	// Use this for initialization
	void Start () {
		_state = GetComponent<PlayerStateData>();
		myRb = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (_state.currentState != PlayerStateData.PlayerState.Dead) {
			noOfHits = 0;
		}

		// Each timer counts down until it drops just below zero and then stops; a hit plays that
		// sound only when its timer is at or below zero.
		if(crashTimer >= 0){
			crashTimer-=Time.deltaTime;
		}

		if(wallaTimer >= 0){
			wallaTimer-=Time.deltaTime;
		}
	}

	void FixedUpdate() {

	}
	void OnCollisionEnter2D(Collision2D coll){
		// currentCol works as a one-contact latch: further hits are ignored until
		// OnCollisionExit2D clears it.
		if (_state.currentState == PlayerStateData.PlayerState.Dead && currentCol == null) {
			noOfHits++;
			
			if (myRb.velocity.magnitude > 3) {
				if(crashTimer <= 0){
					crashTimer = SoundManager.Instance.PlaySoundRandom(SoundManager.SoundType.SFX,"ragdoll_crash");
				}
				if(firstSoundPlayed){
					if(wallaTimer <= 0){
						wallaTimer = SoundManager.Instance.PlaySoundRandom(SoundManager.SoundType.Voice,"ragdoll_walla");
					}
				}
				// Integer Random.Range excludes its upper bound, so the index runs from 0 to
				// Count-1; the list must hold at least one sprite.
				jawRenderer.sprite = jawSpriteList[UnityEngine.Random.Range(0,jawSpriteList.Count)];
			}
	
			currentCol = coll.collider;
		}
	}

	void OnCollisionExit2D(Collision2D coll){
		currentCol = null;
	}

	/// <summary>
	/// Takes a point's offset from _space and projects it onto _space's right and up axes, then
	/// rebuilds it from those axes. For a transform rotated only about z this equals the plain
	/// offset: at (1,1), the point (3,2) gives (2,1).
	/// </summary>
	Vector2 localVect(Vector2 vect, Transform _space)
	{
		Vector2 result = Vector2.zero; 
		
		result = vect - (Vector2)_space.position;
		
		float localCompX = Vector2.Dot(result, _space.right);
		
		float localCompY = Vector2.Dot(result, _space.up);
		
		result = localCompX * _space.right + localCompY * _space.up;
		
		return result;
	}

	void OnDrawGizmos(){

	}
}
