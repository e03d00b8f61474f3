/*
 * Tracks downward travel past terrain block boundaries. Once this point drops colliderHalfHeight
 * below blockBelowPos, TerrainGeneration updates downward. This check and the paired CameraUpCheck
 * then each shift their boundary and index down by one block of 2 × cameraYSize.
 */
using UnityEngine;

public class CameraDownCheck : MonoBehaviour {
	public float blockBelowPos; // the terrain block below
	[HideInInspector]
	public int blockIndex;

	bool downCondition;
	CameraUpCheck camUp;
	public float colliderHalfHeight = 0.3f;
	void Start ()
	{
		camUp = transform.parent.FindChild ("CameraUp").GetComponent<CameraUpCheck> ();
	}

	void LateUpdate ()
	{
		if (transform.position.y < blockBelowPos + colliderHalfHeight)
		{
			downCondition = true;
			// With a boundary of 0 and a half height of 0.3, this fires below -0.3.
			if (transform.position.y < blockBelowPos - colliderHalfHeight && downCondition)
			{
				TerrainGeneration.Instance.UpdateBlocks (blockIndex, "Down");	// update
				TerrainGeneration.Instance.lastHitBlock = blockIndex;
				blockIndex--;	// current terrain
				downCondition = false;

				camUp.blockAbovePos -= 2 * TerrainGeneration.Instance.cameraYSize;
				camUp.blockIndex--;

				blockBelowPos -= 2 * TerrainGeneration.Instance.cameraYSize;  // the bottom pos of terrain block we're at/in
			}
		}
		else
		{
			downCondition = false;
		}
	}
}
