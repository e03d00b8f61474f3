/*
 * Each frame, eases this object's z rotation toward a target, which is the player's torso unless
 * one is set. The angle is measured from straight down: a target directly below gives 0°, and one
 * level to either side gives −90°.
 */
using UnityEngine;

public class LookAtGeorge : MonoBehaviour {

    public Transform lookAtObject;

    public float lerpRate = 30;

	// Use this for initialization
	void Start () {
        if (!lookAtObject)
            lookAtObject = GameManager.Instance._playerState.GetComponent<PlayerData>().torso.gameObject.transform;
    }
	
	// Update is called once per frame
	void Update () {
        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.AngleAxis(-Vector3.Angle(lookAtObject.position - transform.position, Vector3.down),Vector3.forward), lerpRate * Time.deltaTime);
    }
}
