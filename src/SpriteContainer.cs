/*
 * Serializable set of sprites and materials for one visual theme, identified by name. It holds
 * single sprites with highlight variants, lists of platform sprites for each sliding direction,
 * level background and wall pieces, transition pieces, and day and night materials. It holds only
 * data.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class SpriteContainer
{
	public string name;
	
	/// <summary>
	/// Header only groups fields in the Inspector; it does not affect serialization or code.
	/// </summary>
	[Header("Sprites")]
	public Sprite normal;
	public Sprite normalHighlight;
	public Sprite bounce;
	public Sprite bounceHighlight;
	public Sprite vine;
	public Sprite spikeRed;
	public Sprite spikeRedHighlight;
	public Sprite spikeYellow;
	public Sprite spikeYellowHighlight;
	public Sprite spikeGreen;
	public Sprite spikeGreenHighlight;
	
	[Header("Platform Sprites")]
	public List<Sprite> outerStationary;
	public List<Sprite> outerSlidingLeft;
	public List<Sprite> outerSlidingRight;
	public List<Sprite> innerStationary;
	public List<Sprite> innerSlidingLeft;
	public List<Sprite> innerSlidingRight;
	public Sprite vineBranch;

	[Header("Level Sprites")]
	public Sprite backgroundBottom;
	public Sprite backgroundTop;
	public Sprite backgroundBase;
	public Sprite wall;
	public Sprite leftWallBottom;
	public Sprite leftWallTop;
	public Sprite rightWallBottom;
	public Sprite rightWallTop;
	public Sprite lightStreak;
	public List<Sprite> parallaxing;
	

	[Header("Transition Sprites")]
	public Sprite leftWallTransition;
	public Sprite rightWallTransition;
	public Sprite backgroundTransition;
	public Sprite miscTransition;


	[Header("Materials")]
	public Material dayMaterial;
	public Material platformNightMat;
	public Material platformBackNightMat;
	public Material wallNightMat;
	public Material backgroundNightMat;
	public Material lightStreakNightMat;
	public Material parallaxNightMat;
	public Material infectedNightMat;
}
