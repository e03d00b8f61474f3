/*
 * Starts the drone and fly animations on two sibling graphics found by name under the parent, and
 * replays them each time the object is enabled again.
 */
using UnityEngine;

public class PropelBug : MonoBehaviour {

	public Animator propelAnim;
	Animator bugAnim;
	// Use this for initialization
	void Start () {
	
		propelAnim = transform.parent.FindChild("BackGraphic").GetComponent<Animator>();
		bugAnim = transform.parent.FindChild("BugGraphic").GetComponent<Animator>();
		propelAnim.SetBool("drone", true);
		bugAnim.SetBool("fly", true);
		InitializeBug();
	}

	void OnEnable()
	{
		if (bugAnim != null)
			InitializeBug();
	}

	public void InitializeBug()
	{
		propelAnim.Play("Drone");
		bugAnim.Play("Drone_Fly");
	}
}
