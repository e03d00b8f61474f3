/*
 * On each click of the sibling Button, picks a sound by the button's current normal color:
 * powerup_activate when it equals the pre-game shop's ActiveColor, otherwise undo.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendButtonSound : MonoBehaviour 
{
	private Button m_Btn;

	// Use this for initialization
	void Awake () 
	{
		m_Btn = GetComponent<Button>();
		m_Btn.onClick.AddListener(() => { PlayClickSound(); });
	}

	private void PlayClickSound()
	{
		if(m_Btn.colors.normalColor == PreGameShopHandler.Instance.ActiveColor)
		{
			SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "powerup_activate");
		}
		else
		{
			SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "undo");
		}
	}
}
