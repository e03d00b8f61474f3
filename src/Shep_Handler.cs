/*
 * Start links this animator and trunk into the player's Shep component and adds its parent to
 * buggyShep, which Shep removes and destroys later. Throw sets shepThrow and attaches the camera.
 */
using UnityEngine;

public class Shep_Handler : MonoBehaviour {
	public Animator george;
	public GameObject trunk;

	void Start(){
		george = GameManager.Instance._playerState.GetComponent<PlayerData>().animator;
		GameManager.Instance._playerState.GetComponent<Shep>().shepAnim = GetComponent<Animator>();
		GameManager.Instance._playerState.GetComponent<Shep>().trunk = trunk;
		GameManager.Instance._playerState.GetComponent<PlayerData>().buggyShep.Add(transform.parent.gameObject);
	}

	public void Throw(){
		george.SetBool("shepThrow",true);
		CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Attached);
	}
	public void ShepSound(){
		SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "shep_powerup");
	}
}
