/*
 * Builds the main menu's row of four level selector icons once, on the first Update, and later
 * calls ChangeTime on each of them. One instance is kept through Instance. Start and the first
 * Update each flip NotificationManager's loading text, so the two calls pair up around the build.
 * Each icon gets its sprites by position, so the image lists and the LevelArt values line up by
 * index.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject in Awake.
    /// </summary>
    private static MainMenuHandler instance = null;
	public static MainMenuHandler Instance { get { return instance; } }

    // Variables
    [SerializeField] private RectTransform m_LevelScrollObject;
    /// <summary>
    /// Filled in build order, so index i holds the icon for LevelArt value i.
    /// </summary>
    private List<GameObject> m_LevelSelectors = new List<GameObject>();

    [SerializeField] private GameObject m_LevelChoicePrefab;
    /// <summary>
    /// Both image lists are read at indices 0 to 3, so a list with fewer than four entries throws
    /// during the build.
    /// </summary>
    [SerializeField] private List<Sprite> m_DLevelImages = new List<Sprite>();
    [SerializeField] private List<Sprite> m_NLevelImages = new List<Sprite>();
    public List<Sprite> PlayIcons = new List<Sprite>();

    public LevelSelectorObject SelectedLevel;
    /// <summary>
    /// Guards the one-time build; without it every Update would add four more icons and
    /// m_LevelSelectors[i] would no longer be the icon just made.
    /// </summary>
    private bool m_FirstLoad;

    public LevelManager.LevelArt OwieSortingLevel;

    // Functions
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }

	void Start ()
    {
        NotificationManager.Instance.LoadToggle();
	}

    // This function will create and position 4 level selector icons
	private void Update ()
    {

        if (gameObject.activeSelf == true && !m_FirstLoad)
        {
            BuildLevelSelectors();
            m_FirstLoad = true;
            NotificationManager.Instance.LoadToggle();
        }

    }

    /// <summary>
    /// The row is four prefab widths wide, so a 200-wide prefab gives 800. It is shifted so its
    /// left edge meets its parent's left edge: x = parent x − parent width/2 + row width/2.
    /// </summary>
    private void BuildLevelSelectors()
    {
        // Size the overhead parent to accomodate 4 level icons
        m_LevelScrollObject.sizeDelta = new Vector2(m_LevelChoicePrefab.GetComponent<RectTransform>().sizeDelta.x * 4, gameObject.GetComponent<RectTransform>().sizeDelta.y);

        // Position the overhead parent to the left of the menu screen
        m_LevelScrollObject.localPosition = new Vector2(m_LevelScrollObject.parent.position.x - m_LevelScrollObject.parent.GetComponent<RectTransform>().sizeDelta.x * 0.5f + m_LevelScrollObject.sizeDelta.x * 0.5f, m_LevelScrollObject.localPosition.y);

        // Create and position the four level selector icons
        for (int i = 0; i < 4; i++)
        {
            // Instantiate and name the level selector prefab
            GameObject c = Instantiate(m_LevelChoicePrefab);
            c.name = ((LevelManager.LevelArt)i).ToString() + "_" + m_LevelChoicePrefab.name;
            c.GetComponent<RectTransform>().sizeDelta = new Vector2(c.GetComponent<RectTransform>().sizeDelta.x, c.GetComponent<RectTransform>().sizeDelta.y);
            c.transform.SetParent(m_LevelScrollObject.transform.parent);
            c.transform.localScale = new Vector3(1f, 1f, 1f);

            // Position each level selector one after another horizontally
            if (i == 0)
            {
                // The first icon's left edge sits on the row's left edge: row x − 400 + 100 = row
                // x − 300 for widths 800 and 200. It is then moved under the row.
                c.GetComponent<RectTransform>().localPosition = new Vector2(m_LevelScrollObject.anchoredPosition.x - m_LevelScrollObject.sizeDelta.x * 0.5f + c.GetComponent<RectTransform>().sizeDelta.x * 0.5f, m_LevelScrollObject.localPosition.y);
                c.transform.SetParent(m_LevelScrollObject.transform);
            }
            else
            {
                c.transform.SetParent(m_LevelScrollObject.transform);
                // Each later icon is one icon width right of the previous one, so 200-wide centres
                // step by 200.
                c.GetComponent<RectTransform>().localPosition = new Vector2(m_LevelSelectors[i - 1].GetComponent<RectTransform>().localPosition.x + c.GetComponent<RectTransform>().sizeDelta.x, 
                                                                                                                            m_LevelSelectors[i - 1].GetComponent<RectTransform>().localPosition.y);
            }

            m_LevelSelectors.Add(c);
            m_LevelSelectors[i].GetComponent<LevelSelectorObject>().level = (LevelManager.LevelArt)i;
            m_LevelSelectors[i].GetComponent<LevelSelectorObject>()._DLevelArt = m_DLevelImages[i];
            m_LevelSelectors[i].GetComponent<LevelSelectorObject>()._NLevelArt = m_NLevelImages[i];
        }
    }

    /// <summary>
    /// Does nothing unless MenuManager is in Main; before the build the list is empty.
    /// </summary>
    public void ChangeLevelSelectors()
    {
        // Change the dynamic sprites
        if (MenuManager.Instance.GetState() == MenuManager.MenuState.Main)
        {
            for (int i = 0; i < m_LevelSelectors.Count; i++)
            {
                m_LevelSelectors[i].GetComponent<LevelSelectorObject>().ChangeTime();
            }
        }
    }

}
