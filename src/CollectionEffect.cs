using UnityEngine;

public class CollectionEffect : MonoBehaviour
{
    public int noOfParticles;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
