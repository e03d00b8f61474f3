using UnityEngine;

public class GroundDisable : MonoBehaviour {
	
    private Collider2D myCol;
	// Use this for initialization
	void Start () {
        myCol = GetComponent<Collider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	          
	}
}
