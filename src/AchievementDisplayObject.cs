/*
 * Fills one achievement tile from AchievementMonitor's list entry at ItemIndex, which the menu
 * builder sets right after instantiating it and before Start runs. Earned entries get the achieved
 * button colour and show their icon area. Selecting the tile opens a notification overlay with the
 * stored texts and the current progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDisplayObject : MonoBehaviour
{
    [HideInInspector]
    public int ItemIndex;

    [SerializeField]
    private Button m_Achievement;
    [SerializeField]
    private Color m_AchievedColor;
    [HideInInspector]
    public string Title;
    [HideInInspector]
    public string Full_Desc;
    public Text Mini_Desc;
    public GameObject Icon_Area;
    [HideInInspector]
    public string Reward;
    [HideInInspector]
    public bool Achieved;

    // Use this for initialization
    void Start()
    {
        // Values are copied once in Start, so a later change to the achievement is not shown until
        // the tile is rebuilt.
        Title = AchievementMonitor.Instance.Achievements[ItemIndex].Title;
        Full_Desc = AchievementMonitor.Instance.Achievements[ItemIndex].Description;
        Mini_Desc.text = AchievementMonitor.Instance.Achievements[ItemIndex].MiniDescription.ToString();
        Reward = AchievementMonitor.Instance.Achievements[ItemIndex].Reward.ToString();
        Achieved = AchievementMonitor.Instance.Achievements[ItemIndex].Achieved;
        if (Achieved)
        {
            ColorBlock colBlk = m_Achievement.colors;
            colBlk.normalColor = m_AchievedColor;
            m_Achievement.colors = colBlk;
            Icon_Area.SetActive(true);
        }
    }

    public void SelectAchievement()
    {
        // ItemIndex is a list position cast to the Achieve enum, so the list order must line up
        // with the enum's numeric values.
        float progress = AchievementMonitor.Instance.CheckProgress((AchievementMonitor.Achieve)ItemIndex);
        NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.Achievement, NotificationManager.Instance.DefaultImage, ItemIndex, Title, Full_Desc, Reward, progress);
    }
}
