/*
 * Reports to TerrainGeneration.UpdateBlocks when the camera edge markers pass fully through this
 * block's trigger. Entering arms a direction only when the marker comes from the expected side:
 * "CameraUp" from below, or "CameraDown" from above. The matching exit counts once the marker's
 * centre has crossed to the other side of the block's centre. It then reports "Up" or "Down",
 * records lastHitBlock and disarms the flag.
 */
using UnityEngine;


public class BlockCollisionCheck : MonoBehaviour {

	BoxCollider2D checkCollider;

	public int blockIndex;

	bool upCondition;
	bool downCondition;

	// Use this for initialization
	void Start () {
		checkCollider = GetComponent<BoxCollider2D> ();
	}

	void OnTriggerEnter2D(Collider2D col) {

        Vector3 colCentre = col.bounds.center;
        if (col.name == "CameraUp")
        {
            // The block's centre is above the marker, so the marker is entering from below.
            if (checkCollider.bounds.center.y > colCentre.y)
            {
                upCondition = true;
            }
        }
        if (col.name == "CameraDown")
        {
            if (checkCollider.bounds.center.y < colCentre.y)
            {
                downCondition = true;
            }
        }
	}
		

    void OnTriggerExit2D(Collider2D col)
    {
        Vector3 colCentre = col.bounds.center;

        if(upCondition)
        {
            if (checkCollider.bounds.center.y < colCentre.y)
            {
                // The marker's centre ended above the block, so the upward pass is complete.
                TerrainGeneration.Instance.UpdateBlocks(blockIndex, "Up");

                upCondition = false;
                TerrainGeneration.Instance.lastHitBlock = blockIndex;
            }
        }
        if(downCondition)
        {
            if (checkCollider.bounds.center.y > colCentre.y)
            {
                // The mirror case: the marker entered from above and left below.
                TerrainGeneration.Instance.UpdateBlocks(blockIndex, "Down");

                downCondition = false;
                TerrainGeneration.Instance.lastHitBlock = blockIndex;
            }
        }
    }
}
