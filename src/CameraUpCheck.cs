/*
 * Tracks upward travel past terrain block boundaries. Once this point rises colliderHalfHeight
 * above blockAbovePos, TerrainGeneration updates upward. This check and the paired CameraDownCheck
 * then each shift their boundary and index up by one block of 2 × cameraYSize.
 */
using UnityEngine;

public class CameraUpCheck : MonoBehaviour {
	public float blockAbovePos;	// the terrain block above us
	[HideInInspector]
	public int blockIndex;

	bool upCondition;
	CameraDownCheck camDown;
	public float colliderHalfHeight = 0.3f;
	void Start ()
	{
		camDown = transform.parent.FindChild ("CameraDown").GetComponent<CameraDownCheck> ();
	}

	void LateUpdate ()
	{
		if (transform.position.y > blockAbovePos - colliderHalfHeight)
		{
			upCondition = true;
			if (transform.position.y > blockAbovePos + colliderHalfHeight && upCondition)
			{
				TerrainGeneration.Instance.UpdateBlocks (blockIndex, "Up");
				TerrainGeneration.Instance.lastHitBlock = blockIndex;
				blockIndex = blockIndex + 1;
				upCondition = false;

				camDown.blockBelowPos += 2 * TerrainGeneration.Instance.cameraYSize;
				camDown.blockIndex++;

				blockAbovePos += 2 * TerrainGeneration.Instance.cameraYSize;
			}
		}
		else
		{
			upCondition = false;
		}
	}
}
