/*
 * Plays the looped sources in loopSources only while this object is within camSize vertically of
 * the main camera. The inside flag makes the code act only when that boundary is crossed. On
 * entering, each source is registered with SoundManager, started and muted to match
 * SoundManager.Mute. On leaving, each is silenced, stopped and removed from DynamicSources;
 * OnDestroy removes them too.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoopSoundCheck : MonoBehaviour {
	
	Transform cam;
	[HideInInspector]
	public float camSize;
	[HideInInspector]
	public List<AudioSource> loopSources = new List<AudioSource>();
	bool inside;
	
	void Start () {
		cam = Camera.main.transform;
		// An orthographic size is half the view's height, so the check below tests whether the
		// object lies within the visible vertical range.
		camSize = Camera.main.orthographicSize;
	}
	
	void LateUpdate () {
		if (Mathf.Abs(transform.position.y-cam.position.y)<camSize) {
			if(!inside) {
				inside = true;
				foreach(AudioSource source in loopSources) {
					SoundManager.Instance.AddDynamicSound(source);
					source.Play();
					if (SoundManager.Instance.Mute) {
						source.mute = true;
					}else{
						source.mute = false;
					}
				}
			}
		}else if(inside){
			inside = false;
			foreach(AudioSource source in loopSources) {
				source.volume = 0;
				source.Stop();
				SoundManager.Instance.DynamicSources.Remove(source);
			}
		}
	}
	
	void OnDestroy() {
		for(int i = 0;i<loopSources.Count; i++) {
			SoundManager.Instance.DynamicSources.Remove(loopSources[i]);
		}
	}
}
