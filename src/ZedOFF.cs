/*
 * Sets the _ZWrite shader property to 1 on the shared material at start.
 */
using UnityEngine;

public class ZedOFF : MonoBehaviour
{
    public SpriteRenderer theMaterial;
	void Start ()
    {
        theMaterial.sharedMaterial.SetInt("_ZWrite", 1);
	}
	
}
