/*
 * RotateBug sets the scale back to a positive 1.1, undoing a mirrored x.
 */
using UnityEngine;

public class Magnolia_Bug_Handler : MonoBehaviour {

    public void RotateBug()
    {
        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }
}
