/*
 * Pulses a Button's normal color between its starting color and a glow color while glowing is on.
 * Awake records the starting color and aims at the glow color. Each frame, GlowingBehaviour moves
 * toward the current target and flips the target once it is close. Unscaled time keeps the pulse
 * running when timeScale is slowed or zero. GlowOn and GlowOff first restore the starting color if
 * a glow was already running.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowThis : MonoBehaviour 
{
	// The script will flag when to turn the glow effect on and off
	[SerializeField]
	private bool m_Glowing;

	// Reference to the button that this object will affect
	[SerializeField]
	private Button m_Button;

	// Normal color
	[SerializeField]
	private Color m_NormalColor;

	// The color which it fades to and from
	[SerializeField]
	private Color m_GlowColor;

	// The destination color it is glowing towards
	[SerializeField]
	private Color m_DestinationColor;

	// The speed of the glow between the colors when changing
	private int m_GlowSpeed = 5;


	void Awake () 
	{
		// The serialized button is always replaced by the one on this GameObject.
		m_Button = this.gameObject.GetComponent<Button>();

		m_NormalColor = m_Button.colors.normalColor;
		m_DestinationColor = m_GlowColor;
	}
	
	// Update is called once per frame
	void Update () 
	{
		GlowingBehaviour();
	}

	// Turns the glow effect on and off so we can control this object
	public void GlowOn()
	{
        if(m_Glowing)
        {
            Reset();
        }
        m_Glowing = true;
	}
	public void GlowOff()
	{
        if(m_Glowing)
        {
            Reset();
        }
		m_Glowing = false;
	}

	// Modifies the button properties if its set to glowing
	void GlowingBehaviour()
	{
		if(m_Glowing)
		{
			// The final color to be applied
			Color finalColor;

			//lerp the colour between the current and destination values
			finalColor = Color.Lerp(m_Button.colors.normalColor, m_DestinationColor, Time.unscaledDeltaTime * m_GlowSpeed); 

			// Check the distance between colors to see if we need to swap them
			if(m_DestinationColor == m_GlowColor)
			{
				// The target flips once the color is within 1% of the full normal-to-glow
				// distance; if the two colors are equal that distance is zero and the target never
				// flips.
				if(Vector4.Distance(finalColor, m_GlowColor) < Vector4.Distance(m_NormalColor, m_GlowColor) * 0.01f)
				{
					m_DestinationColor = m_NormalColor;
				}
			}
			else if(m_DestinationColor == m_NormalColor)
			{
				if(Vector4.Distance(finalColor, m_NormalColor) < Vector4.Distance(m_NormalColor, m_GlowColor) * 0.01f)
				{
					m_DestinationColor = m_GlowColor;
				}
			}

			// Create a new block to set properties
			ColorBlock colorBlock = m_Button.colors;

			// Set the normal color to be our modified color values
			colorBlock.normalColor = finalColor;

			// Set the buttons properties to use our color block
			m_Button.colors = colorBlock;


		}
	}

    /// <summary>
    /// Puts the starting color back and aims the next pulse at the glow color again.
    /// </summary>
    void Reset()
    {
        ColorBlock finalBlock = m_Button.colors;

        finalBlock.normalColor = m_NormalColor;

        m_Button.colors = finalBlock;

        m_DestinationColor = m_GlowColor;
    }
}
