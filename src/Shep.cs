/*
 * While shepAnim is linked and active, keeps shepSpit on; once inactive, clears both shep flags,
 * unregisters and destroys shepAnim's parent, and drops both links so this runs once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shep : FriendPowerUp {
	public Animator shepAnim;
	public GameObject trunk;
	public float height = 1000f;

	void Update(){
		if(shepAnim){
			if(active){
				george.animator.SetBool ("shepSpit",true);
				shepAnim.gameObject.SetActive(true);
			}
			else{
				george.animator.SetBool ("shepSpit",false);
				george.animator.SetBool ("shepThrow",false);
				GameManager.Instance._playerState.GetComponent<PlayerData>().buggyShep.Remove(shepAnim.gameObject.transform.parent.gameObject);
				Destroy(shepAnim.gameObject.transform.parent.gameObject);
				shepAnim = null;
				trunk = null;
			}
		}
	}
}
