/*
 * Plays a random button_press system sound each time the Button on the same GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		GetComponent<Button>().onClick.AddListener(() => { PlayClickSound(); });
	}

	private void PlayClickSound()
	{
		SoundManager.Instance.PlaySoundRandom(SoundManager.SoundType.System, "button_press");
	}
}
