/*
 * Turns a released swipe into a jump request. The swipe must end while the HUD is Playing, the
 * flick force must exceed its threshold, and PullAndRelease must be enabled. The flick is then
 * recorded on the animator's Player_FSM_Handler and in the input replay, and jumpReady is set. The
 * JumpTrigger coroutine clears jumpReady after jumpLeniency seconds, so the request stays open
 * only for that window.
 */
using UnityEngine;
using System.Collections;

public class CanJump : MonoBehaviour {

	private Animator anim;
	public PlayerData _data;

	public float jumpLeniency = 0.2f;
	public bool landingLock = false;
	public bool lastSwipeState;
	public bool currentSwipeState;
	public bool reset = true;
	// Use this for initialization
	void Start () {

		lastSwipeState = InputManager.Instance.isSwipe;
		_data = GetComponent<PlayerData>();
		anim = GetComponent<PlayerData>().animator;
		StartCoroutine ("JumpTrigger");
	}
	
	// Update is called once per frame
	void Update () {
		if(HUDManager.Instance.GetState()== HUDManager.HUDState.Playing){
			currentSwipeState = InputManager.Instance.isSwipe;

			// A release is the frame on which the swipe goes from true to false; comparing the
			// last and current state catches it exactly once.
			if (lastSwipeState && !currentSwipeState && _data.flickForce.magnitude>_data.flickForceThreshold && GetComponent<PullAndRelease> ().enabled) {

				_data.animator.GetComponent<Player_FSM_Handler>().lastForceTime = Time.timeSinceLevelLoad - _data.animator.GetComponent<Player_FSM_Handler>().lastGlobalTime;
				_data.animator.GetComponent<Player_FSM_Handler>().lastForce = _data.flickForce;
				_data.animator.GetComponent<Player_FSM_Handler>().lastFlicked = true;
				_data.inputReplay.flickx = _data.flickForce.x;
				_data.inputReplay.flicky = _data.flickForce.y;
				_data.inputReplay.flickTime = Time.timeSinceLevelLoad;
				anim.SetBool("jumpReady", true);
			}
			lastSwipeState = InputManager.Instance.isSwipe;
		} else {
			// Forcing false here means a swipe interrupted by leaving play is not read as a
			// release when play resumes.
			lastSwipeState = false;
		}
	}

	IEnumerator JumpTrigger()
	{
		while(true){
			// While reset is false, jumpReady is never cleared here, so other code can hold the
			// request open past the leniency window.
			if(anim.GetBool("jumpReady") && reset)
			{
				yield return new WaitForSeconds(jumpLeniency);
				anim.SetBool("jumpReady", false);
			}
			yield return null;
		}
	}
}
