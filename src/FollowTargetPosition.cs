/*
 * Each frame this eases the object's x toward the player's x, closing a share of the gap scaled by
 * followSpeed and frame time.
 */
using UnityEngine;

public class FollowTargetPosition : MonoBehaviour 
{
	private Transform georgeTrans;
	public float followSpeed = 0.5f;

	void Start () 
	{
		georgeTrans = GameManager.Instance._playerState.transform;
	}
	
	void Update () 
	{
			FollowGeorgeXPosition();

	}

	private void FollowGeorgeXPosition()
	{
		transform.localPosition += Vector3.right * (georgeTrans.position.x - transform.position.x) * Time.deltaTime *  followSpeed;
	}
}
