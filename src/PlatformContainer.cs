/*
 * Saves a platform's transform, its Platform counters and the settings of four optional behaviour
 * components on its first child into plain serializable fields, then writes them back onto a
 * platform object later. StoreValues reads from a live object and Initialize applies the saved
 * values to a target object, so both must agree on which child and which components hold the data.
 * Vectors are kept as float arrays. Each behaviour's block is saved only when that component is
 * enabled, together with a bool flag that decides whether Initialize re-enables and fills it.
 */
using UnityEngine;

[System.Serializable]
public class PlatformContainer : LevelObjectContainer {
	
	uint randomCounter;
	int destinationLane;
	/// <summary>
	/// Each flag records whether the matching component on child 0 was enabled when StoreValues
	/// ran; Initialize only touches components whose flag is set and leaves the others as the
	/// target object already has them.
	/// </summary>
	bool isMoving = false;
	bool isSliding = false;
	bool isBouncing = false;
	bool isFlipping = false;
	float impulseForce;
	int bounceDestinationLane;

	/// <summary>
	/// Moving-platform vectors, with x, y and z in indices 0 to 2.
	/// </summary>
	float[] targetPtVector = new float[3];
	float[] startPt = new float[3];
	float[] moveDir = new float[3];

	/// <summary>
	/// Sliding-platform vectors in the same x, y, z layout, filled only when the sliding component
	/// is enabled.
	/// </summary>
	float[] slideDirVec = new float[3];
	float[] slideDir = new float[3];
	float[] latchPtOffset = new float[3];
	float[] latchPtLocalOffset = new float[3];

	/// <summary>
	/// The bounce direction is 2D, so only two components are stored.
	/// </summary>
	float[] dir = new float[2];

	/// <summary>
	/// Reads position, rotation and scale, then checks child 0 for each behaviour component. Each
	/// GetComponent result is used directly, so child 0 must carry all four component types even
	/// when they are disabled.
	/// </summary>
	public override void StoreValues(GameObject platform)
	{
		// Only x and y of position are stored; Initialize puts z back at 0.
		pos[0] = platform.transform.position.x;
		pos[1] = platform.transform.position.y;
		// Euler angles as Unity reports them, in the 0 to 360 range, are reapplied unchanged in
		// Initialize.
		rot[0] = platform.transform.eulerAngles.x;
		rot[1] = platform.transform.eulerAngles.y;
		rot[2] = platform.transform.eulerAngles.z;
		// Local scale is saved, so a parented platform keeps its scale relative to its parent.
		scale[0] = platform.transform.localScale.x;
		scale[1] = platform.transform.localScale.y;
		scale[2] = platform.transform.localScale.z;
		randomCounter = platform.GetComponent<Platform>().randCounter;
		destinationLane = platform.GetComponent<Platform>().destinationLane;

		// A disabled component leaves isMoving and its vectors at whatever values they already
		// hold.
		if (platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
		{
			isMoving = true;
			targetPtVector[0] = platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector.x;
			targetPtVector[1] = platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector.y;
			targetPtVector[2] = platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector.z;
			startPt[0] = platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().startPoint.x;
			startPt[1] = platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().startPoint.y;
			startPt[2] = platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().startPoint.z;
		}

		if (platform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
		{
			isSliding = true;
			slideDirVec[0] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDirIndicatorVector.x;
			slideDirVec[1] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDirIndicatorVector.y;
			slideDirVec[2] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDirIndicatorVector.z;
			slideDir[0] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDir.x;
			slideDir[1] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDir.y;
			slideDir[2] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDir.z;
			latchPtOffset[0] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointOffset.x;
			latchPtOffset[1] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointOffset.y;
			latchPtOffset[2] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointOffset.z;
			latchPtLocalOffset[0] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointLocalOffset.x;
			latchPtLocalOffset[1] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointLocalOffset.y;
			latchPtLocalOffset[2] = platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointLocalOffset.z;
		}

		if (platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled) 
		{
			isBouncing = true;
			dir[0] = platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction.x;
			dir[1] = platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction.y;
			impulseForce = platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce;
			bounceDestinationLane = platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().bounceDestinationLane;
		}

		// The flip behaviour has no stored settings; only its enabled state is kept.
		if (platform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled) 
		{
			isFlipping = true;
		}
		
	}
	
	public override void Initialize(GameObject platform)
	{
		// z is forced to 0, so every restored platform sits on the same depth plane.
		platform.transform.position = new Vector3 (pos [0], pos [1], 0.0f);
		platform.transform.eulerAngles = new Vector3 (rot [0], rot [1], rot [2]);
		platform.transform.localScale = new Vector3 (scale [0], scale [1], scale [2]);
		platform.GetComponent<Platform> ().randCounter = randomCounter;
		platform.GetComponent<Platform> ().destinationLane = destinationLane;

		if (isMoving)
		{
			platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled = true;
			platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector = new Vector3(targetPtVector[0], targetPtVector[1], targetPtVector[2]);
			platform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().startPoint = new Vector3(startPt[0], startPt[1], startPt[2]);
		}

		if (isSliding)
		{
			platform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled = true;
			platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDirIndicatorVector = new Vector3(slideDirVec[0], slideDirVec[1], slideDirVec[2]);
			platform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDir = new Vector3(slideDir[0], slideDir[1], slideDir[2]);
			platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointOffset = new Vector3(latchPtOffset[0], latchPtOffset[1], latchPtOffset[2]);
			platform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointLocalOffset = new Vector3(latchPtLocalOffset[0], latchPtLocalOffset[1], latchPtLocalOffset[2]);
		}

		if (isBouncing)
		{
			platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled = true;
			// The saved direction is rebuilt as a Vector2; impulse force and destination lane are
			// copied as stored.
			platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction = new Vector2(dir[0], dir[1]);
			platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce = impulseForce;
			platform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().bounceDestinationLane = bounceDestinationLane;
		}

		if (isFlipping)
		{
			platform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled = true;
		}
	}
}
