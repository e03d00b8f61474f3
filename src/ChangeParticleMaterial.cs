/*
 * On start, gives this particle system's renderer the waterfall material when the level art is
 * Thicket.
 */
using UnityEngine;

public class ChangeParticleMaterial : MonoBehaviour {
    public Material waterfallMat;

    void Start() {
        if (LevelManager.Instance.currentArt == LevelManager.LevelArt.Thicket) {
            GetComponent<ParticleSystem>().GetComponent<Renderer>().material = waterfallMat;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
