/*
 * Trigger zone that snaps the player's hand to a magnet point. When a body with CanHandMagnet
 * enters, it points the player's Player_FSM_Handler at magnetIk and sets the magnetDir animator
 * bool. It also hides the chosen hand's limb sprites, enables the pelvis and disables allOther.
 * All of this is undone on trigger exit while the player is InAir, or by Update once the player is
 * no longer InAir while still inside. myLimbs and _george keep what was captured on entry, so the
 * release undoes the same objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandMagnet : MonoBehaviour {

	public Transform magnetIk;

	public bool right;
	public bool inside = false;
	public string magnetDir;
	private List<Ragdoll_Limbs> myLimbs = new List<Ragdoll_Limbs>();
	private PlayerData _george;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Handles leaving the magnet by changing state while still inside the zone, a case that
		// OnTriggerExit2D skips because it acts only while InAir.
		if (inside && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.InAir) {
			_george.animator.SetBool (magnetDir, false);
			_george.GetComponent<CanHandMagnet>().pelvis.SetActive(false);
			foreach(GameObject go in _george.GetComponent<CanHandMagnet>().allOther){
				go.SetActive(true);
			}
			foreach(Ragdoll_Limbs rd in myLimbs){
				foreach(SpriteRenderer sp in rd.limbSprite){
					sp.enabled = true;
				}
			}
			inside = false;
		}
	}

	void OnTriggerEnter2D(Collider2D george){
		if (george.attachedRigidbody.GetComponent<CanHandMagnet>()) {
			_george = george.attachedRigidbody.GetComponent<PlayerData> ();
			inside = true;
			george.attachedRigidbody.GetComponent<PlayerData> ().animator.GetComponent<Player_FSM_Handler> ().magnetPos = magnetIk;
			george.attachedRigidbody.GetComponent<PlayerData> ().animator.SetBool (magnetDir, true);
			if (right) {
				// right selects which hand's list; myLimbs refers to that same list object, so the
				// release later walks the same limbs.
				myLimbs = george.attachedRigidbody.GetComponent<CanHandMagnet> ().rightHandRagdollParts;
			}
			else {
				myLimbs = george.attachedRigidbody.GetComponent<CanHandMagnet> ().leftHandRagdollParts;
			}
			foreach(Ragdoll_Limbs rd in myLimbs){
				foreach(SpriteRenderer sp in rd.limbSprite){
					sp.enabled = false;
				}
			}
			george.attachedRigidbody.GetComponent<CanHandMagnet>().pelvis.SetActive(true);
			foreach(GameObject go in george.attachedRigidbody.GetComponent<CanHandMagnet>().allOther){
				go.SetActive(false);
			}
		}
	}

	void OnTriggerExit2D(Collider2D george){
		if (george.attachedRigidbody.GetComponent<CanHandMagnet>() && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir) {
			george.attachedRigidbody.GetComponent<PlayerData> ().animator.SetBool (magnetDir, false);
			george.attachedRigidbody.GetComponent<CanHandMagnet>().pelvis.SetActive(false);
			foreach(GameObject go in george.attachedRigidbody.GetComponent<CanHandMagnet>().allOther){
				go.SetActive(true);
			}
			foreach(Ragdoll_Limbs rd in myLimbs){
				foreach(SpriteRenderer sp in rd.limbSprite){
					sp.enabled = true;
				}
			}
			inside = false;
		}
	}
}
