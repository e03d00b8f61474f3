/*
 * Drifts a pooled background object downward and returns it to WaterfallBubbleGenerator when it
 * finishes. The Move coroutine lowers the object by speed units per second until it reaches endPos
 * (georgeStartYPos - maxOffset) or minimumPos. It is recycled early if the player climbs above
 * georgeStartYPos + maxOffset while not dead. VaryOrientation and VaryPosition randomise each
 * reuse, and SetToMove restarts the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundScroll : MonoBehaviour {



	public float speed;
	private Transform georgeTrans;
	public float georgeStartYPos;
	public float maxOffset;
	public float endPos;
	public float minimumPos;
	private IEnumerator cor;

	public uint seed;

	private float camYSize;

	[HideInInspector]
	public RandomNumber rand = new RandomNumber();


	void Start () {
		georgeTrans = GameManager.Instance._playerState.transform;
		// Overwrites any endPos set in the inspector, so endPos is always derived from the
		// player's start height and maxOffset.
		endPos = georgeStartYPos - maxOffset;
        camYSize = Camera.main.orthographicSize;

        cor = Move();
		SetToMove();
	}

	public void VaryOrientation()
	{
		Vector3 localScale = this.transform.localScale;

		// Each axis is flipped independently; the x change stays in localScale, so the y branch
		// writes both flips together.
		if (rand.RandomFloat(0.01f, 0.99f) > 0.5f)
		{
			localScale.x *= -1;
			this.transform.localScale = localScale;
		}

		if (rand.RandomFloat(0.01f, 0.99f) > 0.5f)
		{
			localScale.y *= -1;
			this.transform.localScale = localScale;
		}
	}

	public void VaryPosition()
	{
		Vector3 localPosition = this.transform.position;
		// Shifts RandomFloat(0.01, 6.99) down by 3.495, so those bounds map to x values of -3.485
		// and 3.495, around the centre.
		localPosition.x = rand.RandomFloat(0.01f, 6.99f) - 3.495f;
		this.transform.position = localPosition;
	}

	public void Stop()
	{
		GetComponent<SpriteRenderer>().enabled = false;

		StopAllCoroutines();
	}

	public IEnumerator Move()
	{

		while (transform.position.y > endPos && transform.position.y > minimumPos)
		{
			

            if (georgeTrans.position.y > (georgeStartYPos + maxOffset) && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
            {
                GetComponent<SpriteRenderer>().enabled = false;
                WaterfallBubbleGenerator.Instance.SendToQueue(gameObject);
                yield break;
            }

            // 2 * orthographicSize is one full camera height, so this case applies once the player
            // is more than one screen below the start height.
            if (georgeTrans.position.y < (georgeStartYPos - 2 * camYSize))
            {


                // Objects above the start height are wrapped; those at or below it have their
                // movement extended.
                if (transform.position.y > georgeStartYPos)
                {
                    WaterfallBubbleGenerator.Instance.Wrap(gameObject);
                }
                else
                {
                    WaterfallBubbleGenerator.Instance.ExtendMovement(gameObject);
                }
            }

			transform.position -= speed * Time.deltaTime * Vector3.up;
			yield return null;
		}

		// Reached after the loop ends normally, so a finished object is always hidden before it
		// returns to the pool.
		GetComponent<SpriteRenderer>().enabled = false;
        WaterfallBubbleGenerator.Instance.SendToQueue(gameObject);
	}

	public void SetToMove()
	{
		// Stops any running Move first, so two loops never lower the object at the same time.
		StopAllCoroutines();
		cor = Move();
		StartCoroutine(cor);
	}
}
