/*
 * Extends the hazard zone downward one tile at a time as the camera's bottom marker descends.
 * LateUpdate watches the tracked tile. Once the marker passes below that tile's centre minus
 * colliderHalfHeight, it spawns a prefab copy directly under the tile and tracks the copy instead.
 * Reset cuts the list back to its first tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class RedZoneGenerator : MonoBehaviour
{
    public GameObject redZonePrefab;
    public float colliderHalfHeight = 1.5f;
    public List<GameObject> redZoneSprites;

    /// <summary>
    /// Index in redZoneSprites of the tile being watched; each spawn moves it to the new tile.
    /// </summary>
    public int spriteToTrack;
    bool downCondition;

    Transform camBottomPos;
    float artHeight;
	// Use this for initialization
	void Start ()
    {
        redZoneSprites.Add(transform.GetChild(0).gameObject);
        camBottomPos = Camera.main.transform.FindChild("CameraDown").transform;
        artHeight = redZoneSprites[0].GetComponent<SpriteRenderer>().bounds.size.y;

    }

	// Update is called once per frame
	void LateUpdate () {
        if (camBottomPos.position.y < redZoneSprites[spriteToTrack].transform.position.y + colliderHalfHeight)
        {
            downCondition = true;
            if (downCondition)
            {
                if (camBottomPos.position.y < redZoneSprites[spriteToTrack].transform.position.y - colliderHalfHeight)
                {
                    downCondition = false;
                   
                    // At most one tile spawns per frame.
                    GameObject instance = Instantiate(redZonePrefab, Vector3.zero, Quaternion.identity);
                    instance.transform.localScale = redZoneSprites[spriteToTrack].transform.localScale;
                    // Places the new tile's top edge on the tracked tile's bottom edge: with the
                    // tracked tile at y 0 and both half-heights 5, the new tile goes to y -10.
                    float refBottomBoundsY = redZoneSprites[spriteToTrack].transform.position.y - redZoneSprites[spriteToTrack].GetComponent<SpriteRenderer>().bounds.extents.y;
                    float finalY = refBottomBoundsY - instance.GetComponent<SpriteRenderer>().bounds.extents.y;
                    instance.transform.position = new Vector3(0f, finalY, 0);
                    instance.transform.parent = this.transform;
                    redZoneSprites.Add(instance);
                    spriteToTrack++;
                    instance.name = "OwieSolid" + spriteToTrack;                 
                }
            }
        }
        else
        {
            downCondition = false;
        }
        
	}
    public void Reset()
    {

        // The list needs at least one entry; the first tile stays and the index returns to it.
        redZoneSprites.RemoveRange(1, redZoneSprites.Count - 1);
        spriteToTrack = 0;
    }
}
