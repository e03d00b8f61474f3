using UnityEngine;

public class MatchAngle : MonoBehaviour {

    public Transform objectToMatch;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (objectToMatch)
        {
            transform.rotation = objectToMatch.rotation;
        }
    }
}
