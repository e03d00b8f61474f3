/*
 * Raises the saved obstacle difficulty one step when the player first climbs above this object,
 * but only if the saved level still matches this object's own level.
 */
using UnityEngine;

public class ObstacleChunkCheck : MonoBehaviour {

    private Transform george;

    public LevelDifficulty.Difficulty obstacleDifficulty;

	// Use this for initialization
	void Start () {
        george = GameManager.Instance._playerState.transform;	
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
        if (george.transform.position.y > transform.position.y)
        {
            if (GameManager.saveData.obstacleDifficulty == obstacleDifficulty)
            {
                GameManager.saveData.obstacleDifficulty++;
                // Disabling the component stops further LateUpdate calls, so the step cannot
                // repeat while it stays off.
                this.enabled = false;
            }
        }
	}
}
