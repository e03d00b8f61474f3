/*
 * Singleton that reads mouse button 0 as a swipe while the HUD is Playing. Holding the button sets
 * isSwipe and touchPos. One coroutine samples the mouse position into touchPositions every
 * detectionError seconds while swiping. Another clears isSwipe detectionError seconds after the
 * button is released. When isSwipe drops, Update divides the shift from the first to the last
 * sample by the swipe's duration to get swipeDir, then clears the samples.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputManager : MonoBehaviour {

	protected InputManager() {}

	private static InputManager instance = null;

	public static InputManager Instance
	{
		get {return instance;}
	}
	
	void Awake()
	{
		// A second instance destroys its whole GameObject, and the first one stays as Instance.
		if(instance!=null && instance!=this)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}

	public float detectionError = 0.2f;
	public Vector2 swipeDir;
	public List<Vector2> touchPositions = new List<Vector2>();

	private Vector2 fingerStartPos = Vector2.zero;
	private float fingerStartTime = 0;
	private float minSwipeDist     = 50f; //valor mínimo para o swipe ser válido
	private float maxSwipeTime     = 0.5f; //tempo máximo pro swipe
	public bool isSwipe     = false;
	public Vector2 touchPos;
	float timer;

	// Use this for initialization
	void Start () {
		StartCoroutine ("TouchPositionsAccumulator");
		StartCoroutine ("SwipeDisable");
	}
	
	// Update is called once per frame
	void Update () {
		if(HUDManager.Instance.GetState()==HUDManager.HUDState.Playing){
			if(Input.GetMouseButton(0)){
				isSwipe = true;
				touchPos = (Vector2)Input.mousePosition;
			}
			if(isSwipe){
				timer+=Time.deltaTime;
			}
			if(!isSwipe){
				if (touchPositions.Count > 0) {
					
					Vector2 shift = touchPositions [touchPositions.Count - 1] - touchPositions [0];
					// Example: samples going from (100,100) to (400,250) over 0.5 s give a
					// swipeDir of (600,300) pixels per second; timer only accumulates while
					// isSwipe is true.
					swipeDir = shift/timer;
				
					timer=0;
					touchPositions.Clear();
				
				}
			}
		}else{
			isSwipe = false;
		}
	
	}

	IEnumerator TouchPositionsAccumulator(){
		while (true) {
			if (isSwipe) {
				touchPositions.Add(Input.mousePosition);
				
				yield return new WaitForSeconds(detectionError);
			}
			yield return null;
		}
	}

	IEnumerator SwipeDisable(){
		while (true) {
			if(!Input.GetMouseButton(0) && isSwipe) {
				yield return new WaitForSeconds(detectionError);
				isSwipe = false;
			}
			yield return null;
		}
	}

}
