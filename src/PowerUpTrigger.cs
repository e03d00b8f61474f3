using UnityEngine;

public class PowerUpTrigger : MonoBehaviour {
	public string targetBehavior;
	bool activated;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(activated) {
			Execute();
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if(col.GetComponent(targetBehavior)) {
			(col.GetComponent(targetBehavior) as PowerUpBehavior).activated = true;
			activated = true;
		}
	}
	
	public virtual void Execute() {
		Destroy(gameObject);
	}
}
