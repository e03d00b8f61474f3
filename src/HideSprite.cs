/*
 * Hides this object's sprite while the player is more than 40 units away and shows it again on
 * return. Start judges by the vertical gap to the sprite's position plus its half-height, while
 * Update uses full distance. The inRange flag makes Update touch the renderer only when the state
 * changes.
 */
using UnityEngine;

public class HideSprite : MonoBehaviour 
{
    public bool inRange;
    private float yOffset;
    private Transform georgePos;

    private float maximumRange = 40;
	// Use this for initialization
	void Start () 
    {
        georgePos = GameManager.Instance._playerState.transform;
        yOffset = GetComponent<SpriteRenderer>().bounds.extents.y;
        if (Mathf.Abs(georgePos.position.y - (transform.position.y + yOffset)) > maximumRange)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            inRange = false;
        }
        else inRange = true;
    }

    void Update()
    {
        if (Vector3.Distance(georgePos.position, transform.position) > maximumRange)
        {
            if (inRange)
                GetComponent<SpriteRenderer>().enabled = false;
            inRange = false;
        }
        else
        {
            if (!inRange)
                GetComponent<SpriteRenderer>().enabled = true;
            inRange = true;
        }
    }
}
