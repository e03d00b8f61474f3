/*
 * Drives the upward shot to the next platform. On entry it zeroes gravity, freezes the infected
 * zone, locks the camera and raises the solver iterations. Each update moves the player straight
 * up and sets jump once he nears the platform. On exit it computes a ballistic launch to the
 * platform's latch point, applies it to the body and every limb, then restores gravity, camera,
 * zone motion and iterations. Gravity is put back from realGrav, which only entry fills.
 */
using UnityEngine;

public class shepShootBehavior : StateMachineBehaviour {
	private Player_FSM_Handler _handler;
	public float speed=100;
	public float offset=3.5f;
	private Vector2 realGrav;
	private Transform zoneTop;
	private Transform cameraDown;
	private float camOffset;
	private bool parented;

	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Lock camera
		CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Attached);
		
		// Disable collider for collision adjustment
		_handler = animator.GetComponent<Player_FSM_Handler>();
		_handler._playerData.mainCol.enabled=false;
		
		// Make gravity zero
		realGrav = Physics2D.gravity;
		Physics2D.gravity = Vector2.zero;
		
		// Get the latchpoint
		_handler.latchPoint = TerrainGeneration.Instance.platTransform.GetComponent<Platform>().latchPoint.transform;
		
		// Freeze infected zone
		InfectedZone.Instance.Stop();

		// Attach the infected zone into the camera so it moves with the camera
		zoneTop = InfectedZone.Instance.transform.FindChild("BugLine").transform;
		cameraDown = Camera.main.transform.FindChild("CameraDown").transform;
		camOffset = Camera.main.orthographicSize-8.3f;

		// These raised counts hold only for this state; exit sets them to 8 and 3.
		Physics2D.velocityIterations = 320;
		Physics2D.positionIterations = 120;
		
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Change infected zone state so it stays in the camera
		if(!parented)
		{
			// When CameraDown, less camOffset, is above the BugLine, the zone is parented to the
			// camera; parented stops this repeating, and exit clears it.
			if(cameraDown.position.y-camOffset>zoneTop.position.y)
			{
				parented=true;
				InfectedZone.Instance.gameObject.transform.parent=cameraDown;
			}
		}

		// Move George upwards
		_handler._playerData.transform.position+=speed*Time.deltaTime*Vector3.up;
		
		// When he is near platform trigger landing state
		if(_handler._playerData.transform.position.y>TerrainGeneration.Instance.platTransform.position.y-offset){
			// For example, with the platform at y 20 and offset 3.5, this fires once he is above
			// 16.5.
			animator.SetBool("jump",true);
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		// Calculate launch velocity
		float t = Random.Range(1.8f,2.3f);
		// Time of flight comes from the height gap and gravityScale plus 0.6; a gap of 8 with
		// gravityScale magnitude 4 gives sqrt(4)+0.6 = 2.6.
		t = Mathf.Sqrt(Mathf.Abs(2*(TerrainGeneration.Instance.platTransform.GetComponent<Platform>().latchPoint.transform.position.y-_handler._playerData.transform.position.y)/_handler._playerData.gravityScale))+0.6f;
		Vector2 launchV = Vector2.zero;
		launchV.x = (TerrainGeneration.Instance.platTransform.GetComponent<Platform>().latchPoint.transform.position.x-_handler._playerData.transform.position.x)/t;
		// Solves dy = vy*t + 0.5*gravityScale*t*t for vy, so both axes reach the latch point at
		// the same time t; for example, dx 5.2 over t 2.6 gives vx 2.
		launchV.y =(TerrainGeneration.Instance.platTransform.GetComponent<Platform>().latchPoint.transform.position.y-_handler._playerData.transform.position.y-0.5f*_handler._playerData.gravityScale*t*t)/t;

		// Release limbs and add the velocity
		_handler._playerData.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		// Every body is zeroed and made dynamic before the impulses, so each starts from rest.
		foreach(Ragdoll_Limbs limb in _handler._playerData.limbs){
			limb.GetComponent<Rigidbody2D>().isKinematic = false;
			limb.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
		_handler._playerData.GetComponent<Rigidbody2D>().isKinematic = false;
		// The impulse reduces to launchV times this body's mass, so its velocity changes by
		// exactly launchV; the limbs below get the same, and the ragdoll moves as one.
		_handler._playerData.GetComponent<Rigidbody2D>().AddForce(launchV*_handler._playerData.totalMass*_handler._playerData.GetComponent<Rigidbody2D>().mass/_handler._playerData.totalMass,ForceMode2D.Impulse);
		
		foreach(Ragdoll_Limbs limb in _handler._playerData.limbs){
			limb.GetComponent<Rigidbody2D>().AddForce(launchV*_handler._playerData.totalMass*(limb.GetComponent<Rigidbody2D>().mass/_handler._playerData.totalMass),ForceMode2D.Impulse);
		}

		// Restart gravity
		Physics2D.gravity = realGrav;
		// Unlock camera
		CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Track);
		CameraSystem.Instance.fullyAtatched=false;

		// Unparent the zone and unfreeze it
		InfectedZone.Instance.transform.parent=null;
		parented=false;
		InfectedZone.Instance.Move();

		Physics2D.velocityIterations = 8;
		Physics2D.positionIterations = 3;

		// Restart invincibility
		GameManager.Instance._playerState.ResetInvincibility();
	}
}
