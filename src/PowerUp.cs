using UnityEngine;

[System.Serializable]
public class PowerUp
{
	public LevelPowerUpTrigger.PowerUps powerUpType;
	//is the pickup enabled or not?
	[System.NonSerialized]
	public bool powerUpVisibility;
	public Vector2 normalizedPos = Vector2.zero;
}
