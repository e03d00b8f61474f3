/*
 * In Awake, registers this object's landable trigger, that trigger's parent platform and the
 * platform's latch transform with the game manager.
 */
using UnityEngine;

public class GroundLatchAssigner : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        GameManager.Instance.groundTrigger = GetComponent<Landable_Trigger>();
        GameManager.Instance.ground = GameManager.Instance.groundTrigger.parent;
        GameManager.Instance.groundLatch = GameManager.Instance.ground.latchPoint.transform;
	}
}
