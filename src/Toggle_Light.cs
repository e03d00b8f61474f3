/*
 * In day mode, hides this object on start and sets ambient light to dayAmbientColor.
 */
using UnityEngine;

public class Toggle_Light : MonoBehaviour {
	public Color dayAmbientColor;

	void Start () {
		if(GameManager.Instance.timeMode == GameManager.TimeMode.Day){
			gameObject.SetActive(false);
			RenderSettings.ambientLight = dayAmbientColor;
		}
	}

	void Update () {

	}
}
