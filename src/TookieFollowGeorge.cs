/*
 * Links its animator into the player's Tookie and activates it, then eases toward the target each
 * frame; a factor of 30 * 1/60 = 0.5 halves the gap per frame.
 */
using UnityEngine;

public class TookieFollowGeorge : MonoBehaviour {
    public Transform target;
	public Animator tookie_anim;
    public float lerpRate = 30;
    void Start() {
        if (target == null)
        {
            target = GameManager.Instance._playerState.transform;
        }
		target.GetComponent<Tookie>().tookie = tookie_anim.gameObject;
		target.GetComponent<Tookie>().tookieAnim = tookie_anim;
		target.GetComponent<Tookie>().active = true;
    }

    void Update()
    {
        this.transform.position = Vector3.Lerp(transform.position, target.position, lerpRate * Time.deltaTime);
    }
}
