/*
 * Builds a scrollable list of replay entries from ReplayManager and rebuilds it on demand, one
 * instance at a time through Instance. Update does the work once per reset. It fetches replays
 * (all of them, or only the next range when paging), sorts them by the chosen mode and spawns one
 * prefab per ReplaysFull entry inside the scroll content. It then sets the scroll position, the
 * title and the loading state. ResetFirstLoad, SetSorting and reaching the bottom marker clear the
 * list so that the next frame rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class OwieMenuHandler : MonoBehaviour
{
	/// <summary>
	/// Gap in UI units above the first entry and between consecutive entries, used both when sizing
	/// the content and when stacking entries.
	/// </summary>
	private const float c_Offset = 20.0f;


	[SerializeField]
	private GameObject m_DateTimeButton;
	[SerializeField]
	private GameObject m_HeightButton;
	[SerializeField]
	private Text m_TitleText;
	[SerializeField]
	private Text m_FlavourText;
	[SerializeField]
	private RectTransform m_OwieScrollObject;
	[SerializeField]
	private GameObject m_OwiePrefab;
	[SerializeField]
	private GameObject m_ScrollTab;
	[SerializeField]
	private GameObject m_BottomMarker;

	[HideInInspector]
	public List<GameObject> Owies;

	private static OwieMenuHandler instance = null;
	private Sorting m_CurrentSorting = Sorting.DateTime;
	private bool m_FirstLoad;
	private bool m_Sorting;
	private bool m_Paging;
	[SerializeField]
	private GameObject m_ScrollIndicatorTab;

	public enum Sorting
	{
		Dirty,
		DateTime,
		Height,
		Likes
	}

	public static OwieMenuHandler Instance
	{
		get { return instance; }
	}
		
	/// <summary>
	/// Keeps a single instance: a later copy destroys its own GameObject and leaves the existing
	/// Instance in place.
	/// </summary>
	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;
		}
	}

	// Use this for initialization
	void Start()
	{
		NotificationManager.Instance.LoadToggle();
	}

	// Update is called once per frame
	void Update()
	{
		ScrollCheck();
		if (gameObject.activeSelf && !m_FirstLoad)
		{
			// && binds tighter than ||, so a full fetch happens when neither sorting nor paging
			// was requested, or whenever no replays are held yet; a page request alone fetches
			// only the next range.
			if (!m_Sorting && !m_Paging || ReplayManager.Instance.Replays.Count < 1)
			{
				ReplayManager.Instance.RetrieveReplays();
				ReplayManager.Instance.RetrieveRangeOfReplays();
			}
			else if (m_Paging)
			{
				ReplayManager.Instance.RetrieveRangeOfReplays();
			}
				
			// Dirty and Likes have no case here, so their entries are listed in the order fetched.
			switch (m_CurrentSorting)
			{
			case Sorting.DateTime:
				{
					ReplayManager.Instance.DateSort();
					break;
				}
			case Sorting.Height:
				{
					ReplayManager.Instance.HeightSort();
					break;
				}
			}

			// Listing Owies
			ListReplays();

			// verticalNormalizedPosition treats 1 as the top, so the value ScrollTo reports is
			// subtracted from 1; any other rebuild returns to the top.
			if (m_Paging)
			{
				m_OwieScrollObject.gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f - ReplayManager.Instance.ScrollTo();
			}
			else if (!m_Paging)
			{
				ResetScroll();
			}

			UpdateTitle();

			if (NotificationManager.Instance.LoadingOn())
				NotificationManager.Instance.LoadToggle();
			
			m_FirstLoad = true;
			m_Sorting = false;
			m_Paging = false;
		}

		// Reaching the bottom marker while fewer entries are shown than replays are held clears
		// the list and flags paging, so the next frame fetches another range instead of resetting
		// the scroll.
		if (m_ScrollTab.transform.position.y >= m_BottomMarker.transform.position.y && Owies.Count < ReplayManager.Instance.Replays.Count)
		{
			ResetFirstLoad();
			m_Paging = true;
		}
	}

	private void ListReplays()
	{
		int count = 0;
		for (int i = 0; i < ReplayManager.Instance.ReplaysFull.Count; i++)
		{
			count++;
		}

		// Content height fits every entry plus its gaps: with a 100-unit prefab and 5 replays it
		// is 20 + (100 + 20) * 5 + 80 = 700.
		m_OwieScrollObject.sizeDelta = new Vector2(m_OwieScrollObject.sizeDelta.x, c_Offset + (m_OwiePrefab.GetComponent<RectTransform>().sizeDelta.y + c_Offset) * count + 80);
		m_OwieScrollObject.localPosition = new Vector2(m_OwieScrollObject.localPosition.x,
			m_OwieScrollObject.parent.position.y - m_OwieScrollObject.parent.GetComponent<RectTransform>().sizeDelta.y * 0.5f
			- m_OwieScrollObject.sizeDelta.y * 0.5f + c_Offset);

		for (int i = 0; i < ReplayManager.Instance.ReplaysFull.Count; i++)
		{
			GameObject owie = Instantiate(m_OwiePrefab);
			owie.name = ReplayManager.Instance.ReplaysFull[i].Replay_ID + "_" + m_OwiePrefab.name;
			owie.GetComponent<RectTransform>().sizeDelta =
				new Vector2(m_OwieScrollObject.GetComponent<RectTransform>().sizeDelta.x - 40, owie.GetComponent<RectTransform>().sizeDelta.y);
			owie.transform.SetParent(m_OwieScrollObject.transform.parent);
			owie.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


			// The first entry is placed from the content's top edge, 80 units down, and only then
			// parented; each later entry is parented first and set one prefab height plus c_Offset
			// below the previous one, e.g. 120 units lower for a 100-unit prefab.
			if (Owies.Count == 0)
			{
				owie.GetComponent<RectTransform>().localPosition = new Vector2(m_OwieScrollObject.localPosition.x,
					m_OwieScrollObject.anchoredPosition.y + m_OwieScrollObject.sizeDelta.y * 0.5f
					- owie.GetComponent<RectTransform>().sizeDelta.y * 0.5f - 80);
				owie.transform.SetParent(m_OwieScrollObject.transform);
			}
			else
			{
				owie.transform.SetParent(m_OwieScrollObject.transform);
				owie.GetComponent<RectTransform>().localPosition = new Vector2(m_OwieScrollObject.localPosition.x,
					Owies[Owies.Count - 1].GetComponent<RectTransform>().localPosition.y
					- owie.GetComponent<RectTransform>().sizeDelta.y - c_Offset);
			}

			owie.GetComponent<OwieListObject>().Index = i;
			Owies.Add(owie);
		}
	}

	private void ClearList()
	{
		int count = Owies.Count;
		for (int i = 0; i < count; i++)
		{
			Destroy(Owies[0]);
			Owies.RemoveAt(0);
		}
	}

	public void ResetScroll()
	{
		m_OwieScrollObject.gameObject.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
	}

	public void ResetFirstLoad()
	{
		// Acts only when a list is built, so repeated calls before the next rebuild neither clear
		// twice nor flip the loading state again.
		if (m_FirstLoad)
		{
			ClearList();
			NotificationManager.Instance.LoadToggle();
			m_FirstLoad = false;
		}
	}

	public void HardResetFirstLoad()
	{
		if (m_FirstLoad)
		{
			ClearList();
			m_FirstLoad = false;
		}
	}

	public void SetSorting(string method)
	{
		// Enum.Parse is case-sensitive and throws ArgumentException when method is not a Sorting
		// name; the flag makes the rebuild skip the full fetch unless no replays are held.
		m_CurrentSorting = (Sorting)System.Enum.Parse(typeof(Sorting), method);
		m_Sorting = true;
		ResetFirstLoad();
		SanitizeToggles();
	}

	private void SanitizeToggles()
	{
		m_DateTimeButton.GetComponent<Button>().interactable = true;
		m_HeightButton.GetComponent<Button>().interactable = true;

		// Disables the button of the active sort so it can't be picked again; Dirty or Likes leave
		// both buttons enabled.
		switch (m_CurrentSorting)
		{
		case Sorting.DateTime:
			m_DateTimeButton.GetComponent<Button>().interactable = false;
			break;
		case Sorting.Height:
			m_HeightButton.GetComponent<Button>().interactable = false;
			break;
		}
	}


	public void UpdateTitle()
	{
		m_TitleText.text = LevelManager.Instance.currentArt.ToString() + " " + GameManager.Instance.timeMode.ToString() + " Owie Owies";
	}


	private void ScrollCheck()
	{
		// Hides the status bar scroll indicator once the tab rises above it and shows it again
		// when the tab drops below; the activeSelf checks skip redundant SetActive calls, and
		// equal heights change nothing.
		if (m_ScrollTab.transform.position.y > StatusBarHandler.Instance.ScrollIndicator.transform.position.y
			&& StatusBarHandler.Instance.ScrollIndicator.activeSelf == true)
		{
			StatusBarHandler.Instance.ScrollIndicator.SetActive(false);
		}
		else if (m_ScrollTab.transform.position.y < StatusBarHandler.Instance.ScrollIndicator.transform.position.y
			&& StatusBarHandler.Instance.ScrollIndicator.activeSelf == false)
		{
			StatusBarHandler.Instance.ScrollIndicator.SetActive(true);
		}




	}


}
