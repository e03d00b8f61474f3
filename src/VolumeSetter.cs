/*
 * Registers this object's AudioSource with SoundManager as a dynamic sound on start; Update does
 * nothing.
 */
using UnityEngine;

public class VolumeSetter : MonoBehaviour {
	AudioSource mySrc;
	// Use this for initialization
	void Start () {
		mySrc = GetComponent<AudioSource>();
		SoundManager.Instance.AddDynamicSound(mySrc);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
