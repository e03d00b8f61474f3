using System;
using System.Collections.Generic;
using UnityEngine;

public class InfectedZone : MonoBehaviour
{
	public static InfectedZone Instance;
	public int infectedDuration;
	public float infectedTimer;
	public bool isGeorgeInfected;
	public GameObject blueLine;										  // only .gameObject is used
	public void Move() { }
	public void Stop() { }
	public void ToPause(bool pause) { }
	public void StopInfection() { }
	public void ResumeInfection() { }
	public void SetBugsToFollow() { }
	public void SetInfectionMaterial(Material material) { }
	public void InfectBug(BugBehaviour bug) { }
	public void Reset() { }
	public void Initialize() { }
	public void RemoveCountdown() { }
	System.Collections.IEnumerator MoveRedLineBack(int amount) { yield break; }   // started by name
}
