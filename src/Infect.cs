/*
 * A singleton infection zone that tracks whether the player is inside it, counts down
 * infectedTimer while they are, and kills the player when it runs out. Trigger callbacks sort
 * colliders by object name. Bugs are adopted as children up to maxBugCount. The player's
 * "Global_CTRL_New" collider infects or cures depending on whether its centre is above this zone's
 * centre. "CameraUp" crossings set MoveInfection.isGeorgeInside on the parent. Child bugs are
 * switched to Attack while the player is infected and to Follow otherwise.
 */
using UnityEngine;

public class Infect : MonoBehaviour
{

    private static Infect instance = null;

    public static Infect Instance
    {
        get { return instance; }
    }
	public int infectedDuration = 10;
	public int maxBugCount = 10;
	private BoxCollider2D infectedCol;
	public bool isGeorgeInfected;
    public bool isGeorgeDead;
	public float infectedTimer;
    private bool stopCondition, moveCondition;
    
    // Achievement data
    private float m_AchievementsTick = 0.0f;
    private float m_TickTime = 1.0f;

    private GameObject George;
    public GameObject blueLine;

    void Awake()
    {
        // A second instance destroys its whole GameObject and returns before taking the static
        // slot, so the first instance stays as Instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

	void Start () {
		infectedCol = GetComponent<BoxCollider2D>();
		// The float timer is seeded from the int duration, so a duration of 10 gives ten seconds
		// of infection before death.
		infectedTimer = infectedDuration;
        George = GameManager.Instance._playerState.gameObject;
	}
	
	void Update () {
	    // Nothing counts down while the player's CanBeInfected component is disabled; the timer
	    // simply pauses.
	    if(isGeorgeInfected && George.GetComponent<CanBeInfected>().enabled)
        {
            if (infectedTimer > 0.0f)
            {
                infectedTimer -= Time.deltaTime;
                m_AchievementsTick += Time.deltaTime;
                // While the player is alive, each frame's elapsed time is added to TotalInfection
                // and the tick is reset, so the total grows in seconds of infection.
                if(!George.GetComponent<PlayerData>().animator.GetBool("dead") && m_AchievementsTick < m_TickTime)
                {
                    AchievementMonitor.Instance.AParams.TotalInfection += m_AchievementsTick;
                    AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Infected1);
                    AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Infected2);
                    AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Infected3);
                    m_AchievementsTick = 0.0f;
                }
            }
            else if (!isGeorgeDead && !George.GetComponent<PlayerData>().animator.GetBool("dead") && !GameManager.Instance._playerState.GetComponent<Magnolia>().active)
            {	
				George.GetComponent<PlayerData>().animator.SetBool("dead", true);
				SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "infect_death");
		        AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.Repellant);				
				isGeorgeDead = true;
            }
        }
	}

    public void OnTriggerEnter2D(Collider2D col)
    {
        Vector3 colCentre = col.bounds.center;
        switch (col.name)
        {
            case "Bug(Clone)":
                // Below the cap, a bug becomes a child and takes Attack or Follow from the current
                // infection state. At the cap, only Idle bugs are sent off screen and detached,
                // and other bugs are left as they are.
                if (transform.childCount < maxBugCount)
                {
                    if (isGeorgeInfected)
                        col.gameObject.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.Attack);
                    else
                        col.gameObject.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.Follow);
                        
                    col.transform.parent = transform;
                }
                else if (col.gameObject.GetComponent<BugBehaviour>().GetState() == BugBehaviour.EnemyState.Idle)
                {
                    col.gameObject.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.OffScreen);
                    col.transform.parent = null;
                }
                break;

            case "Global_CTRL_New":
                // The player counts as inside only when its collider centre is above this zone's
                // collider centre.
                if (infectedCol.bounds.center.y < colCentre.y)
                {
	                isGeorgeInfected = true;
	                PowerTimerManager.Instance.AddInfectTimer();
					
	                // Every child is expected to carry a BugBehaviour, since only bugs are
	                // parented here.
	                foreach (Transform child in transform)
	                {
                            child.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.Attack);
	                }
                }
                break;
            case "CameraUp":
                // This records which side the camera entered from: above sets stopCondition, and
                // below sets moveCondition.
                if (infectedCol.bounds.center.y < colCentre.y)
                    stopCondition = true;
                else
                    moveCondition = true;
                break;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        Vector3 colCentre = col.bounds.center;
        switch (col.name)
        {
            case "Global_CTRL_New":
                // Leaving with the centre still above this zone cures the player and refills
                // infectedTimer; leaving below it changes nothing.
                if (infectedCol.bounds.center.y < colCentre.y)
                {
                    PowerTimerManager.Instance.RemoveInfectTimer();
                    isGeorgeInfected = false;
                    infectedTimer = infectedDuration;
                    foreach (Transform child in transform)
                    {
                        child.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.Follow);
                    }
                    if (GameManager.Instance._playerState.GetComponent<Magnolia>().georgeInside == true)
                    {
                        GameManager.Instance._playerState.GetComponent<Magnolia>().georgeInside = false;
                    }
                }
                break;
            case "CameraUp":
                // A camera that entered from above and leaves below marks the player as inside for
                // MoveInfection, and one that entered below and leaves above clears that mark.
                // Each flag is cleared only when its pair completes.
                if (stopCondition)
                {
                    if (infectedCol.bounds.center.y > colCentre.y)
                    {
                        transform.parent.GetComponent<MoveInfection>().isGeorgeInside = true;
                        stopCondition = false;
                    }
                }
                if (moveCondition)
                {
                    if (infectedCol.bounds.center.y < colCentre.y)
                    {
                        transform.parent.GetComponent<MoveInfection>().isGeorgeInside = false;
                        moveCondition = false;
                    }
                }
                break;  
        }
        
    }
    /// <summary>
    /// Runs the same infect step as the player's trigger enter, for a centre supplied by the
    /// caller.
    /// </summary>
    public void GeorgeInfectCheck(Vector3 colCentre)
    {
        if (infectedCol.bounds.center.y < colCentre.y)
        {
            isGeorgeInfected = true;
            PowerTimerManager.Instance.AddInfectTimer();

            foreach (Transform child in transform)
            {
                child.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.Attack);
            }
        }
    }
}
