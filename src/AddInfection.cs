/*
 * Grows or reveals art below the camera with trigger events instead of polling. Entering the
 * "CameraDown" collider arms downCondition, but only when this art's centre is below the marker's
 * centre. The later exit counts only once the marker's centre has passed below this art. A
 * completed pass either clones a new tile beneath and registers it with TerrainGeneration.AddArt,
 * or re-activates the next existing sibling.
 */
using UnityEngine;

public class AddInfection : MonoBehaviour {

    bool upCondition;
    bool downCondition;

    int artIndex;

    TerrainGeneration terGen;

    BoxCollider2D checkCollider;

    // Use this for initialization
    void Start () {
        terGen = TerrainGeneration.Instance;
        checkCollider = GetComponent<BoxCollider2D>();

        // Reads the index after the 9-character "OwieSolid" prefix; child order under the parent
        // must match these indices.
        artIndex = int.Parse(name.Substring(9));
	}

    private void OnTriggerEnter2D(Collider2D col)
    {

        Vector3 colCentre = col.bounds.center;
        if (col.name == "CameraDown")
        {
            if (checkCollider.bounds.center.y < colCentre.y)
            {
                downCondition = true;
            }
        }

    }
	

    private void OnTriggerExit2D(Collider2D col)
    {
        Vector3 colCentre = col.bounds.center;

        if (downCondition && col.name == "CameraDown")
        {
            if (checkCollider.bounds.center.y > colCentre.y)
            {
  
                    // This art is the last child when index plus one equals childCount (index 2
                    // with 3 children), so a new tile is created; otherwise the next tile already
                    // exists.
                    if ((artIndex + 1) == transform.parent.transform.childCount)
                    {
                        float newY = transform.position.y - GetComponent<SpriteRenderer>().bounds.size.y;
                        GameObject newArt = Instantiate(gameObject, new Vector3(0, newY, 0), Quaternion.identity);
                    newArt.transform.parent = transform.parent;
                        newArt.name = "OwieSolid" + (artIndex + 1);

                    
                        // Sets the clone's index directly to this index plus one, the same number
                        // that its name carries.
                        newArt.GetComponent<AddInfection>().artIndex = artIndex + 1;

                        terGen.AddArt(newArt);


                }
                    else
                    {
                        // Relies on child artIndex + 1 being the tile directly below.
                        transform.parent.transform.GetChild(artIndex + 1).gameObject.SetActive(true);
                    }

                    // Disarms the flag, so a new pass needs a fresh qualifying enter.
                    downCondition = false;

                
                   

            }
        }
    }
}
