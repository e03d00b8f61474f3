using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSaveSystem : MonoBehaviour
{
	public static GameSaveSystem Instance;
	public void SaveGame() { }
}
