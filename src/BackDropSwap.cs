/*
 * Keeps one scene-wide BackDropSwap and, at Start, sets its backdrop image to the day or night
 * sprite that matches GameManager's time mode. Swap can be called again later to follow a change
 * of mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackDropSwap : MonoBehaviour 
{
	[SerializeField]
	private Image m_BackDrop;

	[SerializeField]
	private Sprite m_DayBack;

	[SerializeField]
	private Sprite m_NightBack;

	//this is the singleton
	private static BackDropSwap instance = null;
	public static BackDropSwap Instance
	{
		get
		{
			return instance;
		}
	}

	//Sets the instance of the manager to be this object
	void Awake ()
	{
		// A second copy destroys its whole GameObject, so the first instance keeps control of the
		// backdrop.
		if(instance != null && instance !=this)
		{
			// Destroy this object if the instance of this manager doesnt correlate to this script
			Destroy(this.gameObject);
			return;
		}
		else
		{
			// Set the instance of this script to be this object
			instance = this;
		}
	}

	// Use this for initialization
	void Start () 
	{
		Swap(GameManager.Instance.timeMode);
	}

	public void Swap(GameManager.TimeMode time)
	{
		// Any time mode other than Day or Night leaves the sprite as it is.
		if(time == GameManager.TimeMode.Day)
		{
			m_BackDrop.sprite = m_DayBack;
		}
		else if(time == GameManager.TimeMode.Night)
		{
			m_BackDrop.sprite = m_NightBack;
		}
	}
}
