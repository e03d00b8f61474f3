/*
 * Moves this object in a straight line toward the light-bug counter's UI position, with x jittered
 * by up to randRange. When it passes that height, it updates the status bar and destroys itself at
 * the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class MoveToUi : MonoBehaviour {

    private Vector3 movePos = Vector3.zero;
    private Vector3 dir = Vector3.zero;
    public float speed = 1f;
    public float randRange = .1f;
    public bool setPos = false;
    public Vector3 initTarget = Vector3.zero;
    public bool LastOne = false;

	// Use this for initialization
	void Start () {
        movePos = StatusBarManager.Instance.LightBugUIPos();
        movePos.x += Random.Range(-randRange, randRange);
        dir = movePos - transform.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // dir is the whole start-to-target offset, so at speed 1 the trip takes about one second
        // whatever the distance.
        transform.position += dir * speed * Time.deltaTime;

        if (transform.position.y > movePos.y)
        {
            StatusBarManager.Instance.CollectionIndication();
            StatusBarManager.Instance.UpdateCounters();
            StartCoroutine(SetToDestroy());
        }
    }

    IEnumerator SetToDestroy()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
}
