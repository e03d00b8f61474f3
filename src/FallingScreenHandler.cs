/*
 * Drives the end-of-fall results screen, kept as a single scene-wide instance. SetScores copies
 * run results from GameManager, AchievementMonitor and HUDManager into four text fields.
 * ShareButton freezes time while it checks the connection and builds a replay, and it logs a share
 * event. On the first share it also records a custom metric, sets the firstShare flag and copies
 * the achievement data into the save data. The RIPD methods show, hide and report a darkening
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingScreenHandler : MonoBehaviour
{
    [SerializeField]
    Text m_Height;
    [SerializeField]
    Text m_Bugs;
    [SerializeField]
    Text m_Powers;
    [SerializeField]
    Text m_Time;
    public GameObject SlowButton;

    [SerializeField]
    GameObject m_SlowDarkener;

    static FallingScreenHandler instance = null;

    public static FallingScreenHandler Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// A later copy destroys its own GameObject and returns, so Instance keeps pointing at the
    /// first handler that woke.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }

    public void SetScores()
    {
        m_Height.text = GameManager.Instance.BestHieghtAttained + "'";
        m_Bugs.text = GameManager.Instance.bugsCollected.ToString();
        m_Powers.text = AchievementMonitor.Instance.AParams.PowersThisRun.ToString();
        // Whole seconds are split into minutes and zero-padded seconds. For example, 125.7 becomes
        // 125, which shows as "2:05".
        m_Time.text = string.Format("{0}:{1:00}", ((int)HUDManager.Instance.TimeOfRun()) / 60, ((int)HUDManager.Instance.TimeOfRun()) % 60);
    }

    public void ShareButton()
    {
        // Time stays frozen during the connection test, the replay and the analytics call, and it
        // is set back to 1 afterwards whether or not the connection test passed.
        Time.timeScale = 0;
        if (GameManager.Instance.TestConnection(true))
        {
            ReplayManager.Instance.CreateReplay();

            // A full event with the minutes-played metric is sent only once. Setting firstShare
            // and storing the achievement data in saveData sends every later share down the short
            // LogEvent path.
            if (!AchievementMonitor.Instance.AParams.firstShare)
            {
                    GameManager.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
                       .SetEventCategory("Game")
                       .SetEventAction("Share")
                       .SetEventLabel(LevelManager.Instance.currentArt.ToString())
                       .SetEventValue(1)
                       .SetCustomMetric(1,AchievementMonitor.Instance.AParams.totalMinutesPlayed.ToString()));

                AchievementMonitor.Instance.AParams.firstShare = true;
                GameManager.saveData.AParams = AchievementMonitor.Instance.AParams;
            }
            else
            {
                GameManager.Instance.googleAnalytics.LogEvent("Game", "Share", LevelManager.Instance.currentArt.ToString(), 1);
            }
        }
        Time.timeScale = 1;
    }

    public void RIPDOn()
    {
        m_SlowDarkener.SetActive(true);
    }

    public void RIPDOff()
    {
        m_SlowDarkener.SetActive(false);
    }
    public bool RIPDStatus()
    {
        return m_SlowDarkener.activeSelf; 
    }
}
