/*
 * Shows queued notification pop-ups one at a time and keeps one separate overlay, all as children
 * of this object. The Add methods build a notification from the prefab, skip it when the same
 * message text is already queued, and append it. If the head is static they also mark it Confirmed
 * so it gives way. Each Update looks only at the head: a static head stays until Confirmed, while
 * any other head is removed after m_ScreenTime seconds of unscaled time and the next is shown at
 * once.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour
{
    private static NotificationManager instance = null;
    public static NotificationManager Instance { get { return instance; } }

    /// <summary>
    /// Index 0 is the notification being shown and the rest wait in insertion order. Every item
    /// needs a NotificationObject.
    /// </summary>
    public List<GameObject> Que = new List<GameObject>();
    /// <summary>
    /// Counts down only while a non-static head is active and is reset to m_ScreenTime each time
    /// one expires.
    /// </summary>
    private float m_Timer;
    [SerializeField] private GameObject m_NoticicationPrefab;
    [SerializeField] private GameObject m_OverlayPrefab;
    [HideInInspector] public GameObject CurrentOverlay;

    public Sprite DefaultImage;
    public string LockedImage;
    public string PowerImage;
    public string AchievementImege;

    [SerializeField] private GameObject m_LoadingText;

    [SerializeField] private float m_ScreenTime = 2;
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }

    private void Start()
    {
        m_Timer = m_ScreenTime;
    }

    private void Update()
    {
        UpdateNotifications();
    }

    private void UpdateNotifications()
    {
        if (Que.Count > 0)
        {
            // Is it a priority static notification
            if (Que[0].GetComponent<NotificationObject>().Static == true)
            {
                // A static head leaves only once Confirmed, which its button or a newer Add call
                // sets; the next head is shown on a later frame.
                if (Que[0].GetComponent<NotificationObject>().Confirmed == false)
                {
                    // Activating only when inactive plays the sound once per notification rather
                    // than every frame.
                    if (!Que[0].activeSelf)
                    {
                        PlayPopUpSound();
                        Que[0].SetActive(true);
                    }
                }
                else
                {
                    Que[0].SetActive(false);
                    Destroy(Que[0]);
                    Que.RemoveAt(0);
                }
            }
            else
            {
                if (!Que[0].activeSelf)
                {
                    Que[0].SetActive(true);
                    PlayPopUpSound();
                }
                else
                {
                    // Unscaled time keeps this running while Time.timeScale is zero. With the
                    // default of 2, a head is removed about two seconds after it is first seen
                    // active.
                    m_Timer -= Time.unscaledDeltaTime;
                    if (m_Timer <= 0)
                    {
                        Que[0].SetActive(false);
                        Destroy(Que[0]);
                        Que.RemoveAt(0);
                        m_Timer = m_ScreenTime;

                        // The next head is shown in the same frame. If it is static, the static
                        // branch later finds it already active and does not play the sound again.
                        if (Que.Count > 0)
                        {
                            Que[0].SetActive(true);
                            PlayPopUpSound();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns without adding when any queued item has this exact message text, so a repeated
    /// message shows once while it is still queued. The art string goes into the Art text, and the
    /// reward gets a plus sign, so "5" becomes "+5".
    /// </summary>
    public void AddNotification(bool rewardOn, bool buttonOn, bool artOn, bool uptimePerma, string art = "¬", bool buyOrUndo = false, string title = "Title", string message = "Message", string rewardAmount = "0")
    {
        foreach (GameObject g in Que)
        {
            if (g.GetComponent<NotificationObject>().Message.text == message)
            {
                // Don't add a notification
                return;
            }
        }

        GameObject c = Instantiate(m_NoticicationPrefab);

        // Reward off / on
        c.GetComponent<NotificationObject>().RewardArea.gameObject.SetActive(rewardOn);

        // Button off / on
        c.GetComponent<NotificationObject>().Button.gameObject.SetActive(buttonOn);

        // Art area off / on
        c.GetComponent<NotificationObject>().Art.transform.parent.gameObject.SetActive(artOn);
        c.GetComponent<NotificationObject>().Art.gameObject.SetActive(artOn);
        c.GetComponent<NotificationObject>().Static = uptimePerma;
        c.GetComponent<NotificationObject>().Art.gameObject.SetActive(artOn);
        c.GetComponent<NotificationObject>().ArtSprite.gameObject.SetActive(artOn);
        c.GetComponent<NotificationObject>().Art.text = art;
        c.GetComponent<NotificationObject>().Buy = buyOrUndo;
        c.GetComponent<NotificationObject>().Title.text = title;
        c.GetComponent<NotificationObject>().Message.text = message;
        c.GetComponent<NotificationObject>().Reward.text = "+" + rewardAmount;
        // Scale is reset after reparenting, because keeping the world position can change local
        // scale.
        c.transform.SetParent(gameObject.transform);
        c.transform.localScale = new Vector3(1, 1, 1);

        // A static head still waiting on its button is marked Confirmed so the new item is not
        // stuck behind it; a non-static head keeps its timer.
        if (Que.Count > 0)
            if (Que[0].GetComponent<NotificationObject>().Static == true)
                Que[0].GetComponent<NotificationObject>().Confirmed = true;

        Que.Add(c);
    }

    /// <summary>
    /// Works like AddNotification except that the art is a Sprite put into ArtSprite, and the Art
    /// text is left as the prefab has it.
    /// </summary>
    public void AddNotificationSprite(bool rewardOn, bool buttonOn, bool artOn, bool uptimePerma, Sprite art, bool buyOrUndo = false, string title = "Title", string message = "Message", string rewardAmount = "0")
    {
        foreach (GameObject g in Que)
        {
            if (g.GetComponent<NotificationObject>().Message.text == message)
            {
                // Don't add a notification
                return;
            }
        }

        GameObject c = Instantiate(m_NoticicationPrefab);

        // Reward off / on
        c.GetComponent<NotificationObject>().RewardArea.gameObject.SetActive(rewardOn);

        // Button off / on
        c.GetComponent<NotificationObject>().Button.gameObject.SetActive(buttonOn);

        // Art area off / on
        c.GetComponent<NotificationObject>().Art.transform.parent.gameObject.SetActive(artOn);
        c.GetComponent<NotificationObject>().Static = uptimePerma;
        c.GetComponent<NotificationObject>().ArtSprite.gameObject.SetActive(artOn);
        c.GetComponent<NotificationObject>().ArtSprite.sprite = art;
        c.GetComponent<NotificationObject>().Buy = buyOrUndo;
        c.GetComponent<NotificationObject>().Title.text = title;
        c.GetComponent<NotificationObject>().Message.text = message;
        c.GetComponent<NotificationObject>().Reward.text = "+" + rewardAmount;
        c.transform.SetParent(gameObject.transform);
        c.transform.localScale = new Vector3(1, 1, 1);

        if (Que.Count > 0)
            if (Que[0].GetComponent<NotificationObject>().Static == true)
                Que[0].GetComponent<NotificationObject>().Confirmed = true;

        Que.Add(c);
    }

    /// <summary>
    /// Never static, so the manager's timer removes it. BugPush makes its button open the bug shop
    /// instead of buying, and the reward area is hidden.
    /// </summary>
    public void AddBugNotification(string title = "Title", string message = "Message")
    {
        foreach (GameObject g in Que)
        {
            if (g.GetComponent<NotificationObject>().Message.text == message)
            {
                // Don't add a notification
                return;
            }
        }

        GameObject c = Instantiate(m_NoticicationPrefab);

        c.GetComponent<NotificationObject>().BugPush = true;

        // Reward off / on
        c.GetComponent<NotificationObject>().RewardArea.gameObject.SetActive(false);

        // Button off / on
        c.GetComponent<NotificationObject>().Button.gameObject.SetActive(true);
        c.GetComponent<NotificationObject>().ButtonText.text = "Shop!";

        // Art area off / on
        c.GetComponent<NotificationObject>().Art.transform.parent.gameObject.SetActive(false);
        c.GetComponent<NotificationObject>().Static = false;
        c.GetComponent<NotificationObject>().ArtSprite.gameObject.SetActive(false);
        c.GetComponent<NotificationObject>().Title.text = title;
        c.GetComponent<NotificationObject>().Message.text = message;
        c.transform.SetParent(gameObject.transform);
        c.transform.localScale = new Vector3(1, 1, 1);

        if (Que.Count > 0)
            if (Que[0].GetComponent<NotificationObject>().Static == true)
                Que[0].GetComponent<NotificationObject>().Confirmed = true;

        Que.Add(c);
    }

    /// <summary>
    /// Overlays bypass the queue, and the new one replaces CurrentOverlay. The completion image
    /// uses the achievement at achievementIndex for every type, so that index must be valid.
    /// Percent text is capped at 100 and floored, so 0.456 gives "45%" and 1.3 gives "100%".
    /// </summary>
    public void AddOverlay(OverlayObject.OverlayType type, Sprite art, int achievementIndex = 0, string title = "Title", string message = "Message", string rewardAmount = "0", float completionAmount = 1)
    {
        GameObject c = Instantiate(m_OverlayPrefab);
        c.GetComponent<OverlayObject>().Type = type;
        c.GetComponent<OverlayObject>().Title.text = title;
        c.GetComponent<OverlayObject>().Message.text = message;
        c.GetComponent<OverlayObject>().RewardCost.text = rewardAmount;
        c.GetComponent<OverlayObject>().ListingIndex = achievementIndex;
        c.GetComponent<OverlayObject>().MiniArt.sprite = art;
        c.GetComponent<OverlayObject>().CompletionImage.sprite = AchievementMonitor.Instance.Achievements[achievementIndex].MiniArt;
        c.GetComponent<OverlayObject>().CompletionImage.fillAmount = completionAmount;
        c.GetComponent<OverlayObject>().CompletionPercent.text = Mathf.Floor(completionAmount * 100 <= 100 ? completionAmount * 100 : 100) + "%";
        c.transform.SetParent(gameObject.transform);
        c.transform.localPosition = new Vector3(0, 30, 0);
        c.transform.localScale = new Vector3(1, 1, 1);

        if (CurrentOverlay != null)
        {
            Destroy(CurrentOverlay);
        }

        CurrentOverlay = c;
    }

    public void ClearNotifications()
    {
        if (CurrentOverlay != null)
        {
            Destroy(CurrentOverlay);
        }

        if (Que.Count > 0)
        {
            // The count is read once because RemoveAt(0) shrinks the list; each pass removes the
            // front entry.
            int queueLength = Que.Count;

            for (int i = 0; i < queueLength; i++)
            {
                Destroy(Que[0]);
                Que.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Reads Que[0], so the queue must not be empty and the head must be the item being shown. The
    /// sound is picked by exact title match, with "buy" otherwise.
    /// </summary>
    private void PlayPopUpSound()
    {
        if (Que[0].GetComponent<NotificationObject>().Title.text == "Pull and Release")
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "go");
        }
        else if (Que[0].GetComponent<NotificationObject>().Title.text == "OOps!")
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "oops");
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "buy");
        }
    }

    /// <summary>
    /// Flips the current state, so two calls cancel out.
    /// </summary>
    public void LoadToggle()
    {
        m_LoadingText.SetActive(!m_LoadingText.activeSelf);
    }

    public void SetLoadingText(bool on)
    {
        m_LoadingText.SetActive(on);
    }

    public bool LoadingOn()
    {
        return m_LoadingText.activeSelf;
    }
}
