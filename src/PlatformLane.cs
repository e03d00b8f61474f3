/*
 * Serializable pair of a lane's x position and its relative probability weight.
 */
using UnityEngine;


[System.Serializable]
public class PlatformLane {
	public float xPosition;
	public int relativeProbability;
	
	public PlatformLane(float xPos, int relProb) {
		xPosition = xPos;
		relativeProbability = relProb;
	}
}
