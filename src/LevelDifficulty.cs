/*
 * DifficultyInfo pairs one difficulty with a height limit and a curve; LevelDifficulty gives a
 * named list of them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DifficultyInfo
{
	public LevelDifficulty.Difficulty levelDifficulty;
	public float maxLevelHeight;
	public AnimationCurve difficultyCurve;
}

[System.Serializable]
public class LevelDifficulty
{
	public string name;
	public enum Difficulty
	{
		Easy,
		Medium,
		Hard,
		Insanity,
		/// <summary>
		/// Count follows the four real levels, so its value is 4.
		/// </summary>
		Count
	};
	public List<DifficultyInfo> difficultyLevels;
}
