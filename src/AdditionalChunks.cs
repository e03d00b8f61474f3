/*
 * Runs in edit mode too: ticking combine merges levelChunks into the scene's ChunkContainer on the
 * next update, records the new total in numChunks, then clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AdditionalChunks : MonoBehaviour {

    public bool combine = false;
    public int numChunks;

    public List<Chunk> levelChunks;

	// Update is called once per frame
	void Update () {
	    if(combine)
        {
            ChunkContainer containerRef = FindObjectOfType<ChunkContainer>();
            // Keeps only the first 50 entries, so a container holding 70 chunks loses 20 before
            // this list is appended.
            if (containerRef.levelChunks.Count > 50)
                containerRef.levelChunks.RemoveRange(50, containerRef.levelChunks.Count - 50);
            containerRef.levelChunks.AddRange(levelChunks);
            numChunks = containerRef.levelChunks.Count;
            combine = false;
        }
	}
}
