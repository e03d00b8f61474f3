using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraSystem : MonoBehaviour
{
	public static CameraSystem Instance;
	public enum CameraMode { Attached, Cinematic, Track }
	public float m_CinematicSpeed;
	public bool fullyAtatched;										   // sic
	public void SetMode(CameraMode mode) { }
	public CameraMode GetState() { return default(CameraMode); }
}
