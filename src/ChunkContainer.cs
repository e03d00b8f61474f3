/*
 * Scene singleton holding the level chunks; the first instance to Awake keeps Instance, and later
 * ones destroy their GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunkContainer : MonoBehaviour
{
	public List<Chunk> levelChunks;

	static ChunkContainer instance = null;

	public static ChunkContainer Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		if (instance!=null && instance!=this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}
}
