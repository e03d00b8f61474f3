using UnityEngine;

public class CanCollectBugs : MonoBehaviour {


	public float multiPlier = 1f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
