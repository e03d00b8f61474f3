using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public static LevelManager Instance;
	public enum LevelArt { Sideways, Thicket, Waterfall, Mystery }
	public List<SpriteContainer> sprites;								// 3 entries, indexed by (int)gameArt
	public LevelArt currentArt;
	public int[] LevelCosts;											 // 4 entries
	public int LevelsUnlocked;										   // from saveData.LevelsUnlocked
}
