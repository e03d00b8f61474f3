using UnityEngine;
using System.Collections.Generic;

public class CanHandMagnet : MonoBehaviour {

	public List<Ragdoll_Limbs> rightHandRagdollParts = new List<Ragdoll_Limbs>();
	public List<Ragdoll_Limbs> leftHandRagdollParts = new List<Ragdoll_Limbs>();
	public List<GameObject> allOther = new List<GameObject> ();

	public GameObject pelvis;
	public GameObject rightHand;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
