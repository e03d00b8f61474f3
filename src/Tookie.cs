/*
 * Each frame, matches the tookie's collider and visibility to active, and fires flyAway while
 * active if the player is dead.
 */
using UnityEngine;

public class Tookie : FriendPowerUp {
	public GameObject tookie;
	public Animator tookieAnim;

	void Update () {
		if(tookie){
			tookie.GetComponent<Collider2D>().enabled = active;
			tookie.SetActive(active);
			if(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead && active){
				tookieAnim.SetTrigger("flyAway");
			}
		}
	}
}
