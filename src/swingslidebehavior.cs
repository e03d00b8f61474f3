/*
 * Slides the player along the latch point's up axis. Entry makes him kinematic, locks landing and
 * snaps him onto that line. Updates flag moveToLatch and then reached as he closes in, and exit
 * clears all three flags.
 */
using UnityEngine;

public class swingslidebehavior : StateMachineBehaviour {
	
	public Transform latchPoint;
	Transform myTransform;
	Rigidbody2D myRB;
	public float speed=10;
	
	//OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>().isKinematic = true;
		animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().landingLock=true;
		latchPoint = animator.GetComponent<Player_FSM_Handler>().latchPoint;
		myTransform = animator.GetComponent<Player_FSM_Handler>()._playerData.transform;
		myRB = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>();
		// Projects the position onto the line through the latch point along its up vector: with
		// the latch at (0,0), up (0,1) and the player at (2,5), he moves to (0,5).
		myRB.position = Vector2.Dot(myTransform.position - latchPoint.position,latchPoint.up)*latchPoint.up + latchPoint.position;
	}
	
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Within 0.1 in x, moveToLatch is set; reached needs a full distance under 0.1.
		if (Mathf.Abs(myTransform.position.x - latchPoint.position.x)<0.1f){
			animator.GetComponent<Player_FSM_Handler>().moveToLatch = true;
		}
		if (Vector2.Distance(myTransform.position, latchPoint.position) < 0.1f) {
			animator.SetBool("reached",true);
		}
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().landingLock=false;
		animator.GetComponent<Player_FSM_Handler>().moveToLatch = false;
		// Reset here so the next entry starts with reached false.
		animator.SetBool("reached",false);
	}
}
