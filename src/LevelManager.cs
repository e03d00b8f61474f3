/*
 * Holds the levels: the one being played or browsed (currentArt), the art of each level (one
 * SpriteContainer per art, indexed by (int)LevelArt; Mystery borrows the others' art), what each
 * level costs in bugs and how many levels are unlocked (levels 0 .. LevelsUnlocked-1 are open; the
 * next one is bought in order). It is a singleton kept across scene loads: the level picked in the
 * menu is the one the Game scene draws. LevelsUnlocked is read from the save in Awake; the level
 * purchase writes it back.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public class LevelManager : MonoBehaviour
{
	public enum LevelArt { Sideways, Thicket, Waterfall, Mystery }

	// The level being played or browsed
	public LevelArt currentArt;

	// The art of each real level, in LevelArt order (blank placeholders)
	public List<SpriteContainer> sprites = new List<SpriteContainer> { Art(LevelArt.Sideways), Art(LevelArt.Thicket), Art(LevelArt.Waterfall) };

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

	// A container whose every sprite, sprite list and material is a blank placeholder named after the art and the field
	private static SpriteContainer Art(LevelArt art)
	{
		SpriteContainer container = new SpriteContainer();
		container.name = art.ToString();
		foreach (FieldInfo field in typeof(SpriteContainer).GetFields())
		{
			string name = art + " " + field.Name;
			if (field.FieldType == typeof(Sprite))
				field.SetValue(container, Placeholder.Sprite(name));
			else if (field.FieldType == typeof(List<Sprite>))
				field.SetValue(container, new List<Sprite> { Placeholder.Sprite(name) });
			else if (field.FieldType == typeof(Material))
				field.SetValue(container, Placeholder.Material(name));
		}
		return container;
	}
}
