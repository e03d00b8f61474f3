//Follows the main character
using UnityEngine;

public class followGeorge : MonoBehaviour
{
	Rigidbody2D myRB;

	void Start()
    {
		myRB = GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate()
    {
		// Copies the player's position into this body each physics step, overriding any other
		// motion.
		myRB.position = GameManager.Instance._playerState.transform.position;
	}
}
