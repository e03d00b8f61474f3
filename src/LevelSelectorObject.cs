/*
 * Fills one entry of a level-selection list and routes its buttons. ConstructSelector, run from
 * Start, writes the title, the completion percentage, the day or night art with its best height,
 * and then applies the web-build and lock layouts. Lock runs last, so its choices for the top
 * panels override the ones WebCheck just made. The Locked flag that Lock sets decides whether
 * PlayButton starts the level or opens the locked-level overlay, and Unlock clears it later
 * without rebuilding the widget.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorObject : MonoBehaviour {
	/// <summary>
	/// Set from outside before Start runs. Its integer value indexes the completion, save-data and
	/// cost arrays, so the enum order has to line up with those arrays.
	/// </summary>
	[HideInInspector] public LevelManager.LevelArt level;
	[SerializeField] Text m_The;
	[SerializeField] Text m_Title;
	[SerializeField] Text m_Completion;
	[SerializeField] int m_TargetHeight;
	[SerializeField] Text m_OwieButtonText;
	[SerializeField] Text m_BestHeight;
	[SerializeField] Image m_LevelArt;
	[HideInInspector] public Sprite _DLevelArt;
	[HideInInspector] public Sprite _NLevelArt;
	GameManager.TimeMode TimeMode;
	bool Locked;

	[SerializeField] GameObject m_PlayIcon;
	[SerializeField] GameObject m_LockIcon;

	[SerializeField] GameObject m_RegTop;
	[SerializeField] GameObject m_RegCenter;
	[SerializeField] GameObject m_RegBottom;
	[SerializeField] GameObject m_PromoTop;
	[SerializeField] Image m_PromoCenter;
	[SerializeField] GameObject m_PromoBottom;

	[SerializeField] string m_IOSLink;
	[SerializeField] string m_AndroidLink;

	void Start () {
		ConstructSelector();
	}

	public void ConstructSelector() {

		m_Title.text = level.ToString ();

		m_OwieButtonText.text = level.ToString () + " Owie Owies";

		// The percentage is capped at 100 before it is truncated: a ratio of 0.426 shows 42%,
		// while a ratio of 1.5 would give 150 and shows 100%.
		float Percent = (AchievementMonitor.Instance.AParams.LevelCompletions[(int)level]/m_TargetHeight);
		m_Completion.text = ((int)(Percent*100 <= 100 ? Percent*100 : 100)).ToString () + "%";
		ChangeTime ();
		WebCheck ();
		Lock ();
	}

	/// <summary>
	/// Only Day and Night are handled, and any other mode leaves the sprite and the best-height
	/// text as they are. Each mode reads its own height field from the save entry at this level's
	/// index.
	/// </summary>
	public void ChangeTime() {
		switch(GameManager.Instance.timeMode) {
		case GameManager.TimeMode.Day:
			m_LevelArt.sprite = _DLevelArt;
			m_BestHeight.text = GameManager.saveData.LevelData[(int)level].dHeight + "'";
			break;
		case GameManager.TimeMode.Night:
			m_LevelArt.sprite = _NLevelArt;
			m_BestHeight.text = GameManager.saveData.LevelData[(int)level].nHeight + "'";
			break;
		}
	}

	public void Lock() {
		// A level is open once LevelsUnlocked is greater than its index, so the level at index 2
		// needs at least 3 unlocked.
		Locked = (LevelManager.Instance.LevelsUnlocked >= ((int)level)+1) ? false : true;

		// The locked layout also hides the regular bottom panel, while the unlocked branch leaves
		// that panel as it was.
		if(Locked) {
			m_PlayIcon.SetActive(false);
			m_LockIcon.SetActive(true);
			m_RegTop.SetActive(false);
			m_PromoTop.SetActive(true);
			m_RegBottom.SetActive(false);
		}
		else {
			m_PlayIcon.SetActive(true);
			m_LockIcon.SetActive(false);
			m_RegTop.SetActive(true);
			m_PromoTop.SetActive(false);
		}
	}

	void WebCheck() {
		// Only web builds change the layout here. The Sideways level keeps the regular panels and
		// shows the bottom promo, and every other level swaps to the top promo.
		if(GameManager.Instance.WebVersion) {
			if(level == LevelManager.LevelArt.Sideways) {
				m_RegTop.SetActive(true);
				m_RegCenter.SetActive(true);
				m_RegBottom.SetActive(false);
				m_PromoTop.SetActive(false);
				m_PromoBottom.SetActive(true);
			}
			else {
				m_RegTop.SetActive(false);
				m_RegBottom.SetActive(false);
				m_PromoTop.SetActive(true);
				m_PromoBottom.SetActive(false);
			}
		}
	}

	public void PlayButton() {
		// An open level becomes the current art and the game moves to PreGame. A locked one
		// registers this widget as MainMenuHandler's selected level and shows the locked overlay
		// with this level's cost from LevelCosts.
		if(!Locked) {
			LevelManager.Instance.currentArt = level;
			GameManager.Instance.SetState(GameManager.GameState.PreGame);
		}
		else {
			MainMenuHandler.Instance.SelectedLevel = this;
			NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.LevelLocked,
			                                        m_LevelArt.sprite, 0, m_Title.text,
			                                        "Help George conquer the " + level.ToString (),
			                                        LevelManager.Instance.LevelCosts[(int)level].ToString (),
			                                        1f);
		}
	}

	public void CostumeShopButton() {
		StatusBarHandler.Instance.ShopButton();
		ShopMenuHandler.Instance.ChangeListing ("Vanity");
	}

	public void OwieButton() {
		// Nothing happens unless the connection test passes. The replay manager is reset before
		// its container is set to this level's index.
		if(GameManager.Instance.TestConnection(true)) {
			LevelManager.Instance.currentArt = level;
			ReplayManager.Instance.Reset();
			StatusBarHandler.Instance.OwieButton();
			ReplayManager.Instance.SetCurrentContainer((int)level);
			MenuManager.Instance.SetState(MenuManager.MenuState.Owie);
		}
	}

	public void IOSPromoButton() {
		// The link opens only on or after a fixed calendar date, through a JavaScript function in
		// the page that hosts the build.
		if(System.DateTime.Now.Date >= new System.DateTime(2016, 8, 18))
		{
			Application.ExternalCall("openLink", m_IOSLink);
		}
	}

	public void AndroidPromoButton() {
		if(System.DateTime.Now.Date >= new System.DateTime(2016, 8, 18))
		{
			Application.ExternalCall("openLink", m_AndroidLink);
		}
	}

	/// <summary>
	/// Switches to the unlocked layout without rereading LevelsUnlocked. The regular bottom panel
	/// comes back only outside the web build.
	/// </summary>
	public void Unlock() {
		Locked = false;

		m_PlayIcon.SetActive(true);
		m_LockIcon.SetActive(false);
		m_RegTop.SetActive(true);
		m_PromoTop.SetActive(false);
		m_PromoBottom.SetActive(false);
		if(!GameManager.Instance.WebVersion) {
			m_RegBottom.SetActive(true);
		}
	}
}
