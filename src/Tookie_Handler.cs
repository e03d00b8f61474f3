/*
 * On Awake, falls back to the player's Tookie component when none is assigned.
 */
using UnityEngine;

public class Tookie_Handler : MonoBehaviour {
	public Tookie tookieCtrl;

	void Awake(){
		if(!tookieCtrl){
			tookieCtrl = GameManager.Instance._playerState.GetComponent<Tookie>();
		}
	}
}
