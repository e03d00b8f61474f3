using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class Obstacle

{ 
	[System.NonSerialized]
	public bool obsVisibility;

	// for lane specification in preset generator
	public bool onLane;
	public int laneNumber;

	// for the top and bottom are of each obstacle parent object, enum system is how George reacts to collision
	public enum Hazard{Bounce, Spike};
	public Vector2 normalizedPos;
	public Hazard topFace;
	public Hazard bottomFace;

	public float initialZRotation;

	// for the vertical moving property
	public bool isMoving;
	public bool isTargetOnLane;
	public int targetLane;
	public Vector2 normalizedTarget;
	public float speed;

	// for the angular velocity of spinning obstacle
	public bool isRotating;
	public float angularSpeed;

	/// <summary>
	///  Reverses the vertical axis about which this obstacle spawns. X position, Z rotation, lane assignment, etc are reversed. Effectively, up changes to down, vice versa.
	///  In terms of incline, staircase shapes are preserved, while A-frame shapes go upside-down 
	/// </summary>
	public void ReverseObstacle()
	{
		if (onLane) {
			laneNumber = 3 - laneNumber;
		}

		normalizedPos = new Vector2 (1.0f - normalizedPos.x, normalizedPos.y);

		if (initialZRotation > 0.0f) {
			initialZRotation = 360.0f - initialZRotation;
		}

		if (isTargetOnLane) {
			targetLane = 3 - targetLane;
		}

		normalizedTarget = new Vector2 (1.0f - normalizedTarget.x, normalizedTarget.y);
	}

}
