/*
 * Orbits this object around target in the XY plane at radius, advancing theta by angularSpeed
 * radians per second.
 */
using UnityEngine;

public class RotateAroundObject : MonoBehaviour {

	private Animator anim;
	public Transform target;
	public float angularSpeed = 1f;
	public float radius = 1.0f;

	private float theta = 0.0f;

	// Use this for initialization
	void Start ()
	{
		transform.position = target.position + radius * Vector3.right;
		anim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {

		theta += angularSpeed * Time.deltaTime;

		float x = radius * Mathf.Cos(theta);
		float y = radius * Mathf.Sin(theta);

		transform.position = target.position + new Vector3(x, y, 0);

		// Wrapping by 2π keeps theta small; the position is unchanged because cosine and sine
		// repeat every 2π.
		if(theta > Mathf.PI*2f)
		{
			theta -= Mathf.PI*2f;
		}
	}
}
