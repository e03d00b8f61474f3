/*
 * Starts and stops the shared WaterfallBubbleGenerator as the camera's CameraUp child passes
 * colliderPos moving upward. While the generator is idle, rising above colliderPos + 0.3 sets
 * minPos and transitionHeight and starts it with direction 1. While it runs, dropping below
 * colliderPos - 0.3 stops it. The 0.6 gap between the two thresholds keeps small camera movements
 * from toggling it.
 */
using UnityEngine;

public class WaterfallUpTransition : MonoBehaviour
{
	private float colliderHalfHeight = 0.3f;
	public float colliderPos;
	public float transitionHeight;
	public float minPos;
	private Transform cameraUp;
	private bool showCondition;
	private bool hideCondition;
	
	
	void Start()
	{
		cameraUp = Camera.main.transform.FindChild("CameraUp").transform;
	}

	void LateUpdate()
	{
		if(!WaterfallBubbleGenerator.Instance.isRunning) {
			// Example: with colliderPos 10, the generator starts once CameraUp is above 10.3 and
			// stops once it is below 9.7.
			if(cameraUp.transform.position.y > colliderPos-colliderHalfHeight) {
				showCondition = true;
				if(showCondition) {
					if(cameraUp.transform.position.y > colliderPos+colliderHalfHeight) {	
						WaterfallBubbleGenerator.Instance.minimumPos = minPos;
						WaterfallBubbleGenerator.Instance.transitionHeight = transitionHeight;
						WaterfallBubbleGenerator.Instance.InitializeWaterfall(1,transitionHeight,5);
						WaterfallBubbleGenerator.Instance.Move();
						showCondition = false;
					}
				}				
			} else {
				showCondition = false;				
			}
		} else {			
			if(cameraUp.transform.position.y < colliderPos+colliderHalfHeight) {
				hideCondition = true;
				if(hideCondition) {
					if(cameraUp.transform.position.y < colliderPos-colliderHalfHeight) {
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
