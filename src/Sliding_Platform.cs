/*
 * Carries the player along a platform by moving the parent's latch point each frame, and throws
 * the player off when they reach the collider's edge. Start derives the slide direction from the
 * parent's z rotation and caches the original speed and collider width. OnGeorgeEnter resets the
 * latch point and starts the slide sound, OnUpdate moves the latch point and shrinks the collider,
 * and OnColliderExit decides whether to launch the player. Sliding stops while SuperBounce or
 * StickyBoots run, or while the player stands on another trigger.
 */
using UnityEngine;

public class Sliding_Platform : Trigger_Properties {
	
	public Transform slideDirIndicator;
	public Vector3 slideDirIndicatorVector; //points to the side to which platform slides
	public Vector3 slideDir; //the unit vector pointing in the direction of the sliding
	
	private Vector3 relativeLatchPos;
	
	public float slideSpeed = 3f;
	public float minSlideSpeed = 0.1f;
	public float maxSlideSpeed = 0.7f;
	
	public Vector3 latchPointOffset;
	public Vector3 latchPointLocalOffset;
	bool locked;
	float originalSpeed;
	bool entered;
	float origXScale;
	// Use this for initialization
	void Start()
	{
		relativeLatchPos = myTrigger.parent.latchPoint.transform.position - myTrigger.transform.position;
		// Mathf.Sign returns 1 for 0. For example, z = 30° gives -right, z = 330° (where sin is
		// negative) gives +right, and z = 0 gives -right.
		slideDir = -Mathf.Sign(Mathf.Sin(Mathf.Deg2Rad * myTrigger.parent.transform.rotation.eulerAngles.z))*myTrigger.parent.transform.right;
		// Keeps only the part of slideDirIndicatorVector along the trigger's up axis, then adds
		// the trigger's offset from the parent.
		latchPointOffset = Vector3.Dot(slideDirIndicatorVector, myTrigger.transform.up) * myTrigger.transform.up;
		latchPointOffset += myTrigger.transform.position - myTrigger.parent.transform.position;
		latchPointLocalOffset = new Vector3(0f, Vector3.Dot(slideDirIndicatorVector, myTrigger.transform.up) + myTrigger.transform.position.y - myTrigger.parent.transform.position.y);
		// Saved so OnUpdate can restore the speed after setting it to zero.
		originalSpeed = slideSpeed;
		origXScale = GetComponent<BoxCollider2D>().size.x;
	}
	
	public override void OnGeorgeEnter()
	{
		// While SuperBounce is running, or when the parent carries a SuperBounce power-up,
		// entering does nothing.
		if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting) {
			if (!myTrigger.parent.myPowerUp) {
				myTrigger.parent.latchPoint.transform.position = slideDirIndicatorVector +  myTrigger.parent.transform.position;
				if (!GameManager.Instance._playerState.GetComponent<StickyBoots>().isExecuting && !SoundManager.Instance.Mute)
				{
					GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.Play();
					GameManager.Instance._playerState.GetComponent<PlayerData>().slideSoundOn = true;
				}
				// entered stops a second StickyBoots decrement while the player stays on.
				if (GameManager.Instance._playerState.GetComponent<StickyBoots>().isExecuting && !entered) {
					GameManager.Instance._playerState.GetComponent<StickyBoots>().DecreaseCount();
				}
				entered = true;
			}else {
				if (myTrigger.parent.myPowerUp.targetBehavior != "SuperBounce") {
					myTrigger.parent.latchPoint.transform.position = slideDirIndicatorVector +  myTrigger.parent.transform.position;
					if (!GameManager.Instance._playerState.GetComponent<StickyBoots>().isExecuting && !SoundManager.Instance.Mute)
					{
						GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.Play();
						GameManager.Instance._playerState.GetComponent<PlayerData>().slideSoundOn = true;
					}
					if (GameManager.Instance._playerState.GetComponent<StickyBoots>().isExecuting && !entered) {
						GameManager.Instance._playerState.GetComponent<StickyBoots>().DecreaseCount();
					}
					entered = true;
				}
			}	
		}
	}
	
	public override void OnUpdate()
	{
		base.OnUpdate();
		if (GameManager.Instance._playerState.GetComponent<StickyBoots>().isExecuting ||
		     GameManager.Instance._playerState.GetComponent<CanLand>().currentTrigger != myTrigger ||
			GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting) 
		{
			// A speed of zero holds the latch point still and makes the launch force in
			// OnColliderExit zero.
			slideSpeed = 0;		
		}
		else if (myTrigger.parent.myPowerUp) 
		{
			if (myTrigger.parent.myPowerUp.targetBehavior == "SuperBounce") {
				slideSpeed = 0;
			}
			else {
				slideSpeed = originalSpeed;
			}
		}
		else {
			slideSpeed = originalSpeed;
		}
		
		// Moves slideSpeed units per second along slideDir; at the default of 3 that is 3 units in
		// one second.
		myTrigger.parent.latchPoint.transform.position += slideSpeed * slideDir * Time.deltaTime;

		if (entered && !GameManager.Instance._playerState.GetComponent<StickyBoots>().isExecuting) {
			// Eases the width toward half its original size. With origXScale 4 at 60 fps, the
			// first frame moves 1/60 of the way from 4 to 2, to about 3.97.
			GetComponent<BoxCollider2D>().size = Vector2.Lerp(GetComponent<BoxCollider2D>().size, new Vector2(.5f*origXScale,GetComponent<BoxCollider2D>().size.y),1f*Time.deltaTime);
		}else {
			GetComponent<BoxCollider2D>().size = new Vector2(origXScale,GetComponent<BoxCollider2D>().size.y);			
		}
	}
	
	public override void OnGeorgeExit()
	{
		entered = false;
		myTrigger.parent.latchPoint.transform.position =  slideDirIndicatorVector +  myTrigger.parent.transform.position;

		if (GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.isPlaying)
		{
			GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.Stop();
			GameManager.Instance._playerState.GetComponent<PlayerData>().slideSoundOn = false;
		}
	}

	public override void OnColliderExit()
	{
		// The player counts as at the edge when their distance along the trigger's right axis,
		// plus 0.1, reaches half the collider width; with a width of 4 that happens at a distance
		// of 1.9 or more.
		if (( Mathf.Abs(Vector3.Dot(GameManager.Instance._playerState.GetComponent<PlayerData>().transform.position - myTrigger.transform.position, myTrigger.transform.right))+.1f  >= GetComponent<BoxCollider2D>().size.x/2)) {
			if (GameManager.Instance._playerState.GetComponent<PlayerData>().flickForce.magnitude < GameManager.Instance._playerState.GetComponent<PlayerData>().flickForceThreshold)
			{
				GameManager.Instance._playerState.GetComponent<PlayerData>().animator.SetBool("falling",true);
				// The launch scales with mass and speed. Mass 1 at speed 3 gives 120 along
				// slideDir plus 75 along the trigger's up axis.
				GameManager.Instance._playerState.GetComponent<PlayerData>().flickForce = (40f*GameManager.Instance._playerState.GetComponent<PlayerData>().rb.mass*slideSpeed)*slideDir+(25*GameManager.Instance._playerState.GetComponent<PlayerData>().rb.mass*slideSpeed)*transform.up;
			}
			GameManager.Instance._playerState.GetComponent<PlayerData>().animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;
			GameManager.Instance._playerState.GetComponent<PlayerData>().animator.SetBool("jump", true);
		}
		
		if (GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.isPlaying)
		{
			GameManager.Instance._playerState.GetComponent<PlayerData>().myAudioSource.Stop();
			GameManager.Instance._playerState.GetComponent<PlayerData>().slideSoundOn = false;
		}
	
		base.OnColliderExit();
	}
}
