/*
 * Holds one serializable snapshot of the hero: position, velocity, air time, infection state, and
 * a count or flag for each power-up.
 */
using UnityEngine;

[System.Serializable]
public struct GeorgeReplayData 
{ 
	//Movement Data
	public float posx;
	public float posy;

	public float velx;
	public float vely;

	//All data related to powerups
	public float airTime;
	public float infectedX;
	public float infectedY;
	public bool isGeorgeInfected;
	public float infectedTime;


	//Ointment
	public float ointTimer;
	public bool ointBool;

	//Steel
	public int steelCount;
	public bool steelBool;

	//Sticky
	public int stickyCount;
	public bool stickyBool;

	//Tree
	public int treeCount;
	public bool treeBool;

	//Thickets
	public int thicketCount;
	public bool thicketBool;

	/// <summary>
	/// A single flag, kept apart from the per-power-up pairs.
	/// </summary>
	public bool isSuperBounce;

}
