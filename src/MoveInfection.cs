using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveInfection : MonoBehaviour
{
	public static MoveInfection Instance;
	public bool isGeorgeInside;
	public void Move() { }
}
