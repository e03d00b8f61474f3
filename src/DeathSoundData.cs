/*
 * Serializable entry that holds a list of sound names and one length value.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DeathSoundData
{
    public List<string> sound = new List<string>();
    public float soundLength;
}
