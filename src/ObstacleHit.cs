/*
 * Reacts to the object named Global_CTRL_New entering this trigger by either playing a death voice
 * line and setting the player's dead flag, or playing a plain hit sound.
 */
using UnityEngine;

public class ObstacleHit : MonoBehaviour {

    public bool killGeorge = false;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Global_CTRL_New")
        {
            // Once dead is set, later contacts with a kill obstacle play the hit sound instead of
            // replaying the death line.
            if (killGeorge && !col.attachedRigidbody.GetComponent<PlayerData>().animator.GetBool("dead") ) {
                SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "spike_death");
                col.attachedRigidbody.GetComponent<PlayerData> ().animator.SetBool ("dead", true);
			} else { 
				SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "obstacle_hit");
			}
        }
    }
}
