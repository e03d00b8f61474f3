using UnityEngine;

public class RBVELTEST : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("RB VEL = " + GetComponent<Rigidbody2D>().velocity.magnitude);
    }
}
