/*
 * Shows a float, such as a value passed to textUpdate, as plain text in sliderText.
 */
using UnityEngine;
using UnityEngine.UI;

public class sliderupdate : MonoBehaviour {
	private string sliderTextString = "0";
	public Text sliderText;
	/// <summary>
	/// Updates the slider text value.
	/// </summary>
	/// <param name="textUpdateNumber">Text update number.</param>
	public void textUpdate(float textUpdateNumber) {
		sliderTextString = textUpdateNumber.ToString();
		sliderText.text = sliderTextString;
	}
}
