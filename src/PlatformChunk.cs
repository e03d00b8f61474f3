using UnityEngine;
using System;
using UnityEngine.EventSystems;

[System.Serializable]
public class PlatformChunk
{
	[System.NonSerialized]
	public bool visibility = false;

	// returns the bugs from this platform
	public bool drawBugsFromThis;

	[Tooltip("If toggled, terrain generation will use this platform as the chunk start point")]
	public bool isOnLane = false;

	[Tooltip("Choose from 0 to (# of lanes - 1). Starting platform will start at Y of 0")]
	public int lane = 0;

	[Tooltip("Keep values from 0 to 1")]
	public Vector2 normalizedStart = Vector2.zero;

	public bool isFriendPlatform = false;
	public Vector2 friendNormPos = Vector2.zero;


	public bool isVine = false;
	public float vineLength = 1.0f;

	public enum SlideDirection{Left, Right};

	[Tooltip("If toggled, platform will push George off")]
	public bool isSliding = false;

	[Tooltip("Dictates what direction George will slide towards")]
	public SlideDirection slideDirection;

	public float slideSpeed;

	[Tooltip("If toggled, platform will oscillate from normalizedStart to NormalizedTarget")]
	public bool isMoving = false; 
	public bool isTargetOnLane = false; // decide whether to overshoot or not - if not set, then the normalized target will exactly travel to first point

	public int targetLane = 0;

	[Tooltip("Destination for moving property")]
	public Vector2 normalizedTarget = Vector2.zero;

	public float moveSpeed = 0.0f; // this is in seconds. this determines how fast the platform oscillates

	public bool startAtTarget;

	[Tooltip("If toggled, platform will make George bounce from this platform to the next")]
	public bool isBouncy = false; // make object actually bouncy!

	public bool launchToNextPlatform = false; // without this, George will just bounce to 0,0 of the chunk

	public float bounceDuration = 0.0f; // when 0, George will use default platform duration which can be played around with

	[Tooltip("Direction of bounce trajectory")]
	public Vector2 bounceDirection;

	[Tooltip("Impulse force of bounce")]
	public float impulseForce = 0.0f;

	public bool isFlipping = false;
	public float flipDuration = 0.0f;
	public float flipOffset = 0.0f;

	public bool isPowerUp;
	
	[HideInInspector] public Vector3 bugFrom = Vector3.zero;
	[HideInInspector] public Vector3 bugTo = Vector3.zero;

	public void ReversePlatform()
	{
		if (isOnLane) {
			lane = 3 - lane;
		}

		normalizedStart = new Vector2 (1.0f - normalizedStart.x, normalizedStart.y);

		friendNormPos = new Vector2 (1.0f - friendNormPos.x, friendNormPos.y);

		if (isSliding) {
			SlideDirection nextDirection = SlideDirection.Left;
			if (slideDirection == SlideDirection.Left) {
				nextDirection = SlideDirection.Right;
			} 

			slideDirection = nextDirection;
		}

		if (isTargetOnLane) {
			targetLane = 3 - targetLane;
		}

		normalizedTarget = new Vector2 (1.0f - normalizedTarget.x, normalizedTarget.y);

		if (isBouncy) {
			bounceDirection = new Vector2 (-bounceDirection.x, bounceDirection.y);
		}


	}
}
