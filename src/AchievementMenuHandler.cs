/*
 * Builds the scrollable three-column grid of achievement tiles the first time the menu object is
 * active in Update, placing each tile by hand inside m_ScrollObject. Only achievements for the
 * current time mode or for Day are listed, and the tiles are kept in m_AchievmentObjects so a
 * rebuild can destroy them first. ResetFirstLoad clears the grid and lets the next Update rebuild
 * it. Each frame it also shows or hides the status bar's scroll indicator from the scroll tab's
 * height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementMenuHandler : MonoBehaviour
{
    /// <summary>
    /// Single live instance; Awake destroys any later duplicate's whole GameObject.
    /// </summary>
    private static AchievementMenuHandler instance = null;
    private const int c_ColumnCount = 3;

    public static AchievementMenuHandler Instance
    {
        get
        {
            return instance;
        }
    }
    [SerializeField]
    private RectTransform m_ScrollObject;
    [SerializeField]
    private GameObject m_SelectionPrefab;
    private float m_Offset;
    /// <summary>
    /// False until the grid is built; ResetFirstLoad sets it back so Update rebuilds.
    /// </summary>
    private bool m_FirstLoad = false;
    [SerializeField]
    private GameObject m_ScrollTab;

    List<GameObject> m_AchievmentObjects = new List<GameObject>();

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        NotificationManager.Instance.LoadToggle();
    }

    void Update()
    {
        ScrollCheck();
        // Runs once per load: building sets m_FirstLoad, so later frames skip this until
        // ResetFirstLoad.
        if (gameObject.activeSelf && !m_FirstLoad)
        {
            BuildAchievementList();
            m_FirstLoad = true;
            ResetScroll();
            // Only calls LoadToggle when LoadingOn reports true, pairing with the LoadToggle made
            // in Start or ResetFirstLoad.
            if (NotificationManager.Instance.LoadingOn())
            {
                NotificationManager.Instance.LoadToggle();
            }
        }

    }

    public void BuildAchievementList()
    {
        //If there are already objects in the list, clear them out to make way for the new ones
        if (m_AchievmentObjects.Count > 0)
        {
            ClearList();
        }

        int objAmount = 0;

        // First pass only counts matching achievements so the content height can be set before any
        // tile is placed.
        for (int i = 0; i < AchievementMonitor.Instance.Achievements.Count; i++)
        {
            if (AchievementMonitor.Instance.Achievements[i].timeToAchieve == GameManager.Instance.timeMode ||
                AchievementMonitor.Instance.Achievements[i].timeToAchieve == GameManager.TimeMode.Day)
            {
                objAmount++;
            }
        }

        //Sets the scroll area based on number of columns needed
        objAmount += (objAmount % c_ColumnCount) == 0 ? 1 : c_ColumnCount;

        bool first = true;

        for (int i = 0; i < AchievementMonitor.Instance.Achievements.Count; i++)
        {
            if (AchievementMonitor.Instance.Achievements[i].timeToAchieve == GameManager.Instance.timeMode ||
                AchievementMonitor.Instance.Achievements[i].timeToAchieve == GameManager.TimeMode.Day)
            {
                // Gap equals parent width times 0.025: a 600-wide parent gives 15.
                m_Offset = (m_ScrollObject.parent.GetComponent<RectTransform>().sizeDelta.x / c_ColumnCount) * 0.1f * 3f / 4f;

                //Setting the amount of things in the list and setting their size
                GameObject go = Instantiate(m_SelectionPrefab);
                go.name = AchievementMonitor.Instance.Achievements[i].Title + "_" + m_SelectionPrefab.name;

                //Gets the full scroll area size, then divide by how many things we want horizontally
                float sizeDifference = (m_ScrollObject.GetComponent<RectTransform>().sizeDelta.x - 4f * m_Offset) / c_ColumnCount;

                go.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDifference, sizeDifference * 0.8f);

                go.transform.SetParent(m_ScrollObject.transform.parent);
                go.transform.localScale = new Vector3(1f, 1f, 1f);

                // On the first tile, sets the content height to one gap plus rows of tile height
                // and gap; with objAmount 7, 7 / 3 is 2, plus 1 gives 3 rows.
                if (first)
                {
                    m_ScrollObject.sizeDelta = new Vector2(m_ScrollObject.sizeDelta.x,
                        m_Offset + (go.GetComponent<RectTransform>().sizeDelta.y + m_Offset) *
                        ((objAmount % c_ColumnCount) == 0 ? objAmount / c_ColumnCount : Mathf.Floor(objAmount / c_ColumnCount) + 1));

                    // Moves the content so its top lines up with the viewport top, using the
                    // height just set.
                    m_ScrollObject.localPosition = new Vector2(m_ScrollObject.localPosition.x,
                        m_ScrollObject.parent.position.y -
                        m_ScrollObject.parent.GetComponent<RectTransform>().sizeDelta.y * .5f -
                        m_ScrollObject.sizeDelta.y * .5f + m_Offset);
                    first = false;
                }
                // The first tile is positioned while parented to the viewport and then reparented,
                // so SetParent keeps its world position at the grid's top-left cell.
                if (m_AchievmentObjects.Count == 0)
                {
                    go.GetComponent<RectTransform>().localPosition = new Vector2(m_ScrollObject.localPosition.x - m_ScrollObject.sizeDelta.x * .5f + go.GetComponent<RectTransform>().sizeDelta.x * .5f + m_Offset,
                       m_ScrollObject.anchoredPosition.y + m_ScrollObject.sizeDelta.y * .5f - go.GetComponent<RectTransform>().sizeDelta.y * .5f - m_Offset * c_ColumnCount);

                    go.transform.SetParent(m_ScrollObject.transform);

                }
                else if (m_AchievmentObjects.Count < c_ColumnCount)
                {
                    go.transform.SetParent(m_ScrollObject.transform);

                    go.GetComponent<RectTransform>().localPosition = new Vector2(m_AchievmentObjects[m_AchievmentObjects.Count - 1].GetComponent<RectTransform>().localPosition.x + go.GetComponent<RectTransform>().sizeDelta.x + m_Offset,
                        m_AchievmentObjects[0].GetComponent<RectTransform>().localPosition.y);

                }
                else
                {
                    // Later tiles go one tile height plus a gap below the tile three places
                    // earlier, which keeps them in the same column.
                    go.transform.SetParent(m_ScrollObject.transform);
                    go.GetComponent<RectTransform>().localPosition = new Vector2(m_AchievmentObjects[m_AchievmentObjects.Count - c_ColumnCount].GetComponent<RectTransform>().localPosition.x,
                    m_AchievmentObjects[m_AchievmentObjects.Count - c_ColumnCount].GetComponent<RectTransform>().localPosition.y - go.GetComponent<RectTransform>().sizeDelta.y - m_Offset);


                }
                // Stores the index into the full achievement list, not the tile's position in the
                // grid, so filtered-out entries leave gaps in the numbering.
                go.GetComponent<AchievementDisplayObject>().ItemIndex = i;
                m_AchievmentObjects.Add(go);
            }
        }
        ResetScroll();
    }

    /// <summary>
    /// Removes from the front count times; the count is read first because RemoveAt shrinks the
    /// list each step.
    /// </summary>
    void ClearList()
    {
        int count = m_AchievmentObjects.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(m_AchievmentObjects[0]);
            m_AchievmentObjects.RemoveAt(0);
        }
    }

    public void ResetScroll()
    {
        // A normalized position of 1 scrolls the ScrollRect to its top.
        m_ScrollObject.gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
    }

    public void ResetFirstLoad()
    {
        if (m_FirstLoad)
        {
            ClearList();
            NotificationManager.Instance.LoadToggle();
            m_FirstLoad = false;
        }
    }

    void ScrollCheck()
    {
        // SetActive is only called when the state must change; at exactly equal heights neither
        // branch runs.
        if (m_ScrollTab.transform.position.y > StatusBarHandler.Instance.ScrollIndicator.transform.position.y &&
            StatusBarHandler.Instance.ScrollIndicator.activeSelf)
        {
            StatusBarHandler.Instance.ScrollIndicator.SetActive(false);
        }
        else if (m_ScrollTab.transform.position.y < StatusBarHandler.Instance.ScrollIndicator.transform.position.y &&
            !StatusBarHandler.Instance.ScrollIndicator.activeSelf)
        {
            StatusBarHandler.Instance.ScrollIndicator.SetActive(true);
        }
    }
}
