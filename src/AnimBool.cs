/*
 * Holds a string and a bool; it is serializable, so Unity stores and shows it in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class AnimBool  {

	public string boolName;
	public bool value;

}
