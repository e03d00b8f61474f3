/*
 * A bug pickup. When a collector with CanCollectBugs touches it, it adds score, updates
 * achievements and destroys itself. While the collector stays in contact without Ointment running,
 * the bug bites back every biteTime seconds and removes score.
 */
using UnityEngine;

public class IsCollectible : MonoBehaviour 
{
	float timer = 0;
	[HideInInspector]
	public PlayerStateData georgeState;

    private bool playBite;
    public float scoreToAdd = 1.0f;

    private float biteTime = 2.0f;
	// Use this for initialization
	void Start () 
	{
		georgeState = GameManager.Instance._playerState;
	}

	void OnTriggerEnter2D (Collider2D col) 
	{
        // A pickup needs a rigidbody carrying CanCollectBugs, a player who is not dead, and this
        // component enabled.
        if(col.attachedRigidbody && georgeState != null && col.attachedRigidbody.GetComponent<CanCollectBugs>() && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead && enabled)
        {
			if (col.attachedRigidbody.gameObject.name == "Global_CTRL_Tookie")
			{
				col.attachedRigidbody.GetComponent<Animator>().SetTrigger("chomp");
				SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "tookie_powerup");
			}
		    
			SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "collect");

	        if(GetComponent<BugBehaviour>())
	        	Instantiate(GetComponent<BugBehaviour>().collectedBug, transform.position, Quaternion.identity);

           
            // Without ads each pickup is worth one more, and since the object is destroyed right
            // after, the increment happens once. Example: scoreToAdd 1 becomes 2, and with
            // multiPlier 3 this adds 6 to bugsCollected, TotalBugs and the achievement total.
            if (!(GameManager.saveData.ShowAds))
            {
                scoreToAdd+=1.0f;
            }

	        GameManager.Instance.bugsCollected += scoreToAdd * col.attachedRigidbody.GetComponent<CanCollectBugs>().multiPlier;
	        GameManager.Instance.TotalBugs += scoreToAdd * col.attachedRigidbody.GetComponent<CanCollectBugs>().multiPlier;
          
			AchievementMonitor.Instance.AParams.TotalBugs += scoreToAdd * col.attachedRigidbody.GetComponent<CanCollectBugs>().multiPlier;
			AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.BugCollector1);
			AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.BugCollector2);
			AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.BugCollector3);
			AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.TotalBugs);

			Destroy(gameObject);
	    }
	        
	}

	void OnTriggerStay2D(Collider2D col)
	{
		if(col.attachedRigidbody && georgeState != null  && col.attachedRigidbody.GetComponent<CanCollectBugs>() && georgeState.currentState != PlayerStateData.PlayerState.Dead && !georgeState.gameObject.GetComponent<Ointment>().isExecuting)
		{
            // Every 2 seconds of contact (biteTime), one bite fires and the timer restarts. The
            // deduction is scoreToAdd without the multiplier. In Replay the score is left alone,
            // but the sounds still play.
            timer += Time.deltaTime;
            if (timer > biteTime)
            {
                // No bite sound plays when bugsCollected is already zero or less.
                if (GameManager.Instance.bugsCollected > 0)
                {
                    if (GameManager.Instance.GetState() != GameManager.GameState.Replay)
                    {
                        GameManager.Instance.bugsCollected -= scoreToAdd;
                        GameManager.Instance.TotalBugs -= scoreToAdd;
                    }
                    playBite = true;
                }

                if(playBite)
                {
                    SoundManager.Instance.PlaySoundRandom(SoundManager.SoundType.SFX, "bug_bite");
                    GameManager.Instance._playerState.GetComponent<PlayerData>().PlayBiteSound();
                    StatusBarManager.Instance.UpdateCounters();
                }

                playBite = false;
                timer = 0.0f;
            }
		}
	}
}
