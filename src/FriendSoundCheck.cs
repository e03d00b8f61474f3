/*
 * Once the camera's "CameraUp" child rises above this object, this plays a one-time cry-for-help
 * sound for the chosen buddy and then disables itself, so Update stops running.
 */
using UnityEngine;

public class FriendSoundCheck : MonoBehaviour 
{
    public Friend_Platform_Property.Buddy buddy;
    private Transform cameraUp;
	// Use this for initialization
	void Start () 
	{
        cameraUp = Camera.main.transform.FindChild("CameraUp").transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // A Buddy value without a case, such as COUNT, plays no sound but still disables the
        // component.
        if (cameraUp.transform.position.y > transform.position.y)
        {
            switch (buddy)
            {
                case Friend_Platform_Property.Buddy.Ape:
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "ape_cry_for_help");
                    break;
                case Friend_Platform_Property.Buddy.Shep:
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "shep_cry_for_help");
                    break;
                case Friend_Platform_Property.Buddy.Tookie:
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "tookie_cry_for_help");
                    break;
                case Friend_Platform_Property.Buddy.Magnolia:
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "magnolia_cry_for_help");
                    break;

            }
            enabled = false;
        }
	}
}
