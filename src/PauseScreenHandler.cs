/*
 * Resume handlers for the pause screen. Each one restores the character controller's unlock flag
 * from unlockBeforePause and then returns the HUD to a state. In normal play that state is
 * Playing, or Falling if the player is dead; in a replay it is always Replay. Leaving Paused
 * through HUDManager.SetState restores the time scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PauseScreenHandler : MonoBehaviour
{

    private static PauseScreenHandler instance = null;
    /// <summary>
    /// The controller's unlock value to restore on resume. This class only reads it, so it must be
    /// filled in before the pause.
    /// </summary>
    [HideInInspector]
    public bool unlockBeforePause;



    void Awake()
    {

        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;

    }
    public static PauseScreenHandler Instance
    {
        get
        {

            return instance;
        }
    }
    public void ResumeButton()
    {

        GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock = unlockBeforePause;

        // A dead player goes back to Falling rather than Playing.
        if (GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
        {
            HUDManager.Instance.SetState(HUDManager.HUDState.Playing);
        }
        else
        {
            HUDManager.Instance.SetState(HUDManager.HUDState.Falling);
        }
    }
    public void ReplayResumeButton()
    {

        GameManager.Instance._playerState.GetComponent<PlayerData>().characterController.unlock = unlockBeforePause;

        HUDManager.Instance.SetState(HUDManager.HUDState.Replay);

    }
}
