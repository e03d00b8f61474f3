/*
 * Extends a vertical column of art as the camera moves down. Each LateUpdate it compares the
 * camera's "CameraDown" child with a band of colliderHalfHeight around this object. Once the
 * marker falls below the band's lower edge, the object clones itself one art height lower, under
 * the same parent, and gives the clone the next index. It then disables itself so it never spawns
 * a second clone.
 */
using UnityEngine;

public class AddInfectedArt : MonoBehaviour {

    bool downCondition = false;
    Transform camBottomPos;
    float artHeight;

    public float colliderHalfHeight = 1.5f;

    private void Start()
    {
        // Requires the main camera to have a direct child named "CameraDown"; its y is the bottom
        // edge tested each frame.
        camBottomPos = Camera.main.transform.FindChild("CameraDown").transform;
        artHeight = GetComponent<SpriteRenderer>().bounds.size.y;
    }

    private void LateUpdate()
    {
        if (camBottomPos.position.y < transform.position.y + colliderHalfHeight)
        {
            downCondition = true;

            if (downCondition)
            {
                // The marker must pass below the lower edge, for example y - 1.5 with the default
                // half height, before a new tile is spawned.
                if (camBottomPos.position.y < transform.position.y - colliderHalfHeight)
                {
                    downCondition = false;

                    float newY = transform.position.y - artHeight;
                    // X is forced to 0, so every tile in the column lines up at world x 0.
                    GameObject newArt = Instantiate(gameObject, new Vector3(0, newY, 0), Quaternion.identity);
                    newArt.transform.parent = transform.parent;
                    // The first 9 characters are the "OwieSolid" prefix, so the name must end in
                    // an integer; "OwieSolid3" yields 3, and its clone becomes "OwieSolid4".
                    int artIndex = int.Parse(name.Substring(9));
                    newArt.name = "OwieSolid" + (artIndex + 1);
                    // The clone was copied while this component was still enabled, so the clone
                    // carries the chain on.
                    this.enabled = false;
                }
            }
        }
        else
        {
            downCondition = false;
        }
    }
}
