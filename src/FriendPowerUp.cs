/*
 * Holds buddy power-up settings and caches the PlayerData on the same GameObject at Start, for use
 * by subclasses.
 */
using UnityEngine;

public class FriendPowerUp : MonoBehaviour {
	public bool active;
	
	[HideInInspector]
	protected PlayerData george;
	public Friend_Platform_Property.Buddy myType;
	public GameObject buddyPrefab;
	public bool friendInstantiated;
	// Use this for initialization
	protected virtual void Start () {
		george = GetComponent<PlayerData>();
	}
}
