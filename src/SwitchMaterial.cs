/*
 * Picks the night or day material for the sprite once at start, based on GameManager's time mode;
 * changes to the mode after that are not applied.
 */
using UnityEngine;

public class SwitchMaterial : MonoBehaviour
{
    private SpriteRenderer _rndr;

    public Material dayMat;
    public Material nightMat;
	// Use this for initialization
	void Start ()
    {
        _rndr = GetComponent<SpriteRenderer>();

        if(GameManager.Instance.timeMode == GameManager.TimeMode.Night)
        {
            _rndr.material = nightMat;
        }
        else
        {
            _rndr.material = dayMat;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
