/*
 * Kills the player when the collider named Global_CTRL_New enters, playing a bite sound and
 * animation. When anything enters from the snake's right, it sets the snake graphic's x scale
 * negative.
 */
using UnityEngine;

public class SnakeKill : MonoBehaviour {

	public Animator snakeAnim;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.name == "Global_CTRL_New" && col.attachedRigidbody.GetComponent<PlayerStateData>().currentState != PlayerStateData.PlayerState.Dead)
		{
			SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "snake_bite");
			snakeAnim.SetTrigger("bite");
			col.attachedRigidbody.GetComponent<PlayerData>().animator.SetBool("dead", true);
		}

		// This runs for any entering collider, not only the player, and the scale is never set
		// back to positive here.
		if(col.attachedRigidbody.transform.position.x > transform.position.x)
		{
			snakeAnim.transform.localScale =new Vector3 (-Mathf.Abs(snakeAnim.transform.localScale.x),snakeAnim.transform.localScale.y,snakeAnim.transform.localScale.z);
		}
	}
}
