/*
 * On start, registers this object as the player's Magnolia parent and marks that power-up active.
 */
using UnityEngine;

public class Magnolia_Reference_Setter : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameManager.Instance._playerState.GetComponent<Magnolia>().MagnoliaParent = this.gameObject;
        GameManager.Instance._playerState.GetComponent<Magnolia>().active = true;
	}
}
