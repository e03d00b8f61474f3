/*
 * Holds the UI parts of one queued notification and runs its slide-in, idle countdown and button
 * action. Each frame it eases its y toward 75 and, when not static, sets Confirmed after
 * SelectedTime seconds.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class NotificationObject : MonoBehaviour
{
    public Text Title;
    public Text Message;
    public TextUnicode Art;
    public Image ArtSprite;
    public GameObject RewardArea;
    public Text Reward;

    public GameObject Button;
    [HideInInspector] public bool Static;
    [HideInInspector] public bool Confirmed;
    [SerializeField] private float m_Speed = 1;
    [SerializeField] private float SelectedTime = 5;
    private float m_Timer;
    [HideInInspector] public bool Buy;
    [HideInInspector] public bool BugPush;
    public Text ButtonText;

    void Start ()
    {
        m_Timer = SelectedTime;
	}

    void Update ()
    {
        TransitionIn();
        IdleTimer();
    }

    /// <summary>
    /// Uses scaled time, so it stops when Time.timeScale is zero. It restarts after firing, so the
    /// default of 5 sets Confirmed every five seconds.
    /// </summary>
    private void IdleTimer()
    {
        if (Static == false)
        {
            m_Timer -= Time.deltaTime;
            if (m_Timer <= 0)
            {
                Confirmed = true;
                m_Timer = SelectedTime;
            }
        }
    }

    /// <summary>
    /// Purchase buttons go to the menu or pre-game shop by game state, then set Confirmed so a
    /// static head is removed. The bug button only opens the bug shop.
    /// </summary>
    public void ConfirmButton()
    {
        if (BugPush == false)
        {
            if (GameManager.Instance.GetState() == GameManager.GameState.Menu)
            {
                ShopMenuHandler.Instance.PurchaseOrUndo(Buy);
            }
            else
            {
                PreGameShopHandler.Instance.PurchaseOrUndo(Buy);
            }
            Confirmed = true;
        }
        else
        {
            if (GameManager.Instance.GetState() == GameManager.GameState.Menu)
            {
                StatusBarHandler.Instance.BugsButton();
            }
            else
            {
                HUDManager.Instance.NavBugShopButton();
            }
        }
    }

    public void TransitionIn()
    {
        // Lerp clamps m_Speed to 0..1 and runs every frame. The default of 1 snaps straight to 75,
        // while 0.1 covers a tenth of the remaining distance each frame. x is forced to 0.
        float y = Mathf.Lerp(gameObject.GetComponent<RectTransform>().anchoredPosition.y, 75, m_Speed);
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
    }

    public void TransitionOut()
    {
        float y = Mathf.Lerp(gameObject.GetComponent<RectTransform>().anchoredPosition.y, -75, m_Speed);
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
    }
}
