/*
 * Holds the levels: the one being played or browsed (currentArt), the art of each level (one
 * SpriteContainer per art, indexed by (int)LevelArt; Mystery borrows the others' art), what each
 * level costs in bugs and how many levels are unlocked (levels 0 .. LevelsUnlocked-1 are open; the
 * next one is bought in order). It is a singleton kept across scene loads: the level picked in the
 * menu is the one the Game scene draws. LevelsUnlocked is read from the save in Awake; the level
 * purchase writes it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public enum LevelArt { Sideways, Thicket, Waterfall, Mystery }

	// The level being played or browsed
	public LevelArt currentArt;

	// The art of each real level, in LevelArt order (the sprites and materials are set in the inspector)
	public List<SpriteContainer> sprites = new List<SpriteContainer> { new SpriteContainer { name = "Sideways" }, new SpriteContainer { name = "Thicket" }, new SpriteContainer { name = "Waterfall" } };

	// Bugs needed to unlock each level, in LevelArt order
	public int[] LevelCosts = { 0, 1000, 2500, 5000 };

	// Number of unlocked levels, mirrors GameManager.saveData.LevelsUnlocked
	public int LevelsUnlocked = 1;

	//this is the singleton
	private static LevelManager instance = null;
	public static LevelManager Instance { get { return instance; } }

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		LevelsUnlocked = GameManager.saveData.LevelsUnlocked;
	}
}
