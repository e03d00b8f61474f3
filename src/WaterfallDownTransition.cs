/*
 * Starts and stops the shared WaterfallBubbleGenerator as the camera's CameraDown child passes
 * colliderPos moving downward. While the generator is idle, dropping below colliderPos - 0.3 sets
 * minPos and transitionHeight and starts it with direction -1. While it runs, rising above
 * colliderPos + 0.3 stops it. The 0.6 gap between the two thresholds keeps small camera movements
 * from toggling it.
 */
using UnityEngine;

public class WaterfallDownTransition : MonoBehaviour
{
	private float colliderHalfHeight = 0.3f;
	public float colliderPos;
	public float transitionHeight;
	public float minPos;
	private Transform cameraDown;
	private bool showCondition;
	private bool hideCondition;
	
	
	void Start()
	{
		cameraDown = Camera.main.transform.FindChild("CameraDown").transform;
	}

	void LateUpdate()
	{
		if(!WaterfallBubbleGenerator.Instance.isRunning) {
			// Example: with colliderPos 10, the generator starts once CameraDown is below 9.7 and
			// stops once it is above 10.3.
			if(cameraDown.transform.position.y < colliderPos+colliderHalfHeight) {
				showCondition = true;
				if(showCondition) {
					if(cameraDown.transform.position.y < colliderPos-colliderHalfHeight) {
						WaterfallBubbleGenerator.Instance.minimumPos = minPos;
						WaterfallBubbleGenerator.Instance.transitionHeight = transitionHeight;
						WaterfallBubbleGenerator.Instance.InitializeWaterfall(-1,transitionHeight,5);
						WaterfallBubbleGenerator.Instance.Move();
						showCondition = false;
					}
				}				
			} else {
				showCondition = false;				
			}
		} else {
			
			if(cameraDown.transform.position.y > colliderPos-colliderHalfHeight) {
				hideCondition = true;
				if(hideCondition) {
					if(cameraDown.transform.position.y > colliderPos+colliderHalfHeight) {
						WaterfallBubbleGenerator.Instance.Stop();
						hideCondition = false;
					}
				}				
			} else {
				hideCondition = false;	
			}
		}
	}
}
