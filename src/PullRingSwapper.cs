/*
 * Each frame tints this object's SpriteRenderer, cached in Start, with dayColor or nightColor
 * according to GameManager's time mode; any other mode keeps the last colour.
 */
using UnityEngine;

public class PullRingSwapper : MonoBehaviour {

    public Color dayColor;
    public Color nightColor;
    private SpriteRenderer myRendr;

	void Start ()
    {
        myRendr = GetComponent<SpriteRenderer>();
	}
	
	void Update ()
    {
        if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
        {
            myRendr.color = dayColor;
        }
        else if (GameManager.Instance.timeMode == GameManager.TimeMode.Night)
        {
            myRendr.color = nightColor;
        }
    }
}
