/*
 * Base class for flag-driven power-ups. While activated is set and Condition holds, each Update
 * shows the graphics and runs Execute. On the first Update after activated turns false,
 * lastActiveState makes Exit run once. Remove asks PowerUpManager to drop the temporary power by
 * this class's name.
 */
using UnityEngine;

public class PowerUpBehavior : MonoBehaviour {
	
	public bool activated = false;

	protected PlayerData _data;
	
	public GameObject graphics;
	bool lastActiveState;
	
	protected virtual void Start () {
		_data = GetComponent<PlayerData>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Condition() && activated) {
			if(graphics) {
				graphics.SetActive(true);
			}
			Execute();
            
		}
		if(!activated && lastActiveState) {
			Exit();
		}
		lastActiveState = activated;
	}
	
	protected virtual bool Condition() {
		return true;
	}
	protected virtual void Enter() {
	}
	
	protected virtual void Execute() {
	}

	protected virtual void Remove() {
		PowerUpManager.Instance.RemoveTempPower(GetType().Name);
	}
	
	protected virtual void Exit() {
	}
}
