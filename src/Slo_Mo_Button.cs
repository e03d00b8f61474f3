/*
 * Slows game time and sound when SloMo is called and restores them in UnSloMo, keeping the physics
 * step in proportion.
 */
using UnityEngine;

public class Slo_Mo_Button : MonoBehaviour {
	 private bool pressed;

	public float _scale = 0.2f;
	public float _SoundScale = 0.5f;



	public void SloMo()
	{

		Time.timeScale = _scale;
		// The physics step scales with time, e.g. 0.2 × 0.02 = 0.004 s, so a fixed update still
		// comes every 0.02 s of real time.
		Time.fixedDeltaTime= _scale*0.02f;
		SoundManager.Instance.SlowMoOn(_SoundScale);


        GameManager.Instance.googleAnalytics.LogEvent("Game", "Slomo", LevelManager.Instance.currentArt.ToString(), 0);

		pressed = true;
	}

	public void UnSloMo()
	{
        // If we are not out of time..
        if(HUDManager.Instance.GetState() != HUDManager.HUDState.RIPD)
        {
            Time.timeScale = 1.0f;
        }

		// The physics step and sound are reset even in RIPD, where timeScale is left as it was.
		Time.fixedDeltaTime= 0.02f;

		SoundManager.Instance.SlowMoOn(1.0f);
		pressed = false;
	}


}
