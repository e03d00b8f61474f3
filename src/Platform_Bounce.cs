/*
 * While execute is set, plays this object's Animation on every frame the player's animator reports
 * landed; StopExecuting clears the flag.
 */
using UnityEngine;

public class Platform_Bounce : MonoBehaviour {
    
    public AnimationCurve boompCurve;
    public bool execute = false;

	void Update ()
    {
	    if(execute && GameManager.Instance._playerState.GetComponent<PlayerData>().animator.GetBool("landed"))
        {
            GetComponent<Animation>().Play();
        }
	}

    public void StopExecuting()
    {
        execute = false;
    }
}
