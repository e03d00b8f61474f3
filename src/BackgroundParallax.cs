/*
 * Moves a background layer against camera motion, but only while the layer is within 5 units of
 * the camera vertically. When the layer first comes into range, the current camera y is recorded
 * as the baseline, so the layer does not jump. While in range, each camera change of delta shifts
 * the layer's local y by -delta * speed.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour {

    Vector3 newPos = Vector3.zero;

    public float minSpeed;
    public float maxSpeed;
    public float speed;

	// Use this for initialization
	void Start () {

        gameCam = Camera.main.transform;
			
	}
	
	// Update is called once per frame
	void Update () {

        if (Mathf.Abs(transform.position.y - gameCam.position.y) < 5)
        {
            if (!inRange)
            {
                // Resets the baseline only on the frame the layer comes into range.
                oldPos = gameCam.position.y;
            }

            inRange = true;
        }
        else
        {
            inRange = false;
        }

        if (inRange)
        {
            if (gameCam.position.y != oldPos)
            {
                delta = gameCam.position.y - oldPos;
                newPos = transform.localPosition;
                // With speed 0.5, a camera rise of 2 lowers the layer by 1, so the layer appears
                // to scroll slower than the foreground.
                newPos.y -= delta * speed;
                transform.localPosition = newPos;
                oldPos = gameCam.position.y;
            }
        }

    }

    Transform gameCam;

    float oldPos;

    bool inRange = false;
    float delta;
}
