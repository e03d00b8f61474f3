/*
 * Drives one level-select button through three display states (selected, not selected, locked) by
 * switching the lock/price panel, the percent text and the button's normal color. Start and
 * StateCheck work out the state from the handler's SelectedLevel and LevelManager's
 * LevelsUnlocked. Select either raises a locked-level overlay, or marks this level selected and
 * then has the handler recheck every button, so only buttons whose Level matches stay selected.
 * SetState runs ExitState on the old state before EnterState on the new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {

	public enum State {Selected = 0, NotSelected = 1, Locked = 2};
	
	public LevelManager.LevelArt Level;
	/// <summary>
	/// Starts as Locked until Start's StateCheck assigns the real state; EnterState is not run for
	/// this initial value.
	/// </summary>
	State m_CurState = State.Locked;
	[SerializeField]
	private Button m_Button;
	[SerializeField]
	private Image m_FillerImage;
	[SerializeField]
	private Text m_PercentText;

	[SerializeField]
	private GameObject m_LockNPrice;
	[SerializeField]
	private Text m_PriceText;
	
	void Start () 
	{
		StateCheck();
	}
	
	void Update () 
	{
		HandleState();	
	}
	
	public void Select()
	{
		LevelSelectHandler.Instance.SelectedLevelButton = this;
		// EnterState shows the lock panel only for Locked, so its visibility decides whether the
		// press becomes a purchase prompt or a selection.
		if(m_LockNPrice.activeSelf)
		{
			NotificationManager.Instance.AddOverlay(OverlayObject.OverlayType.LevelLocked, 
			                                        NotificationManager.Instance.DefaultImage,
			                                        0,
			                                        Level.ToString(),
			                                        "Help George conquer the " + Level.ToString(),
			                                        LevelManager.Instance.LevelCosts[(int)Level].ToString(),
			                                        1.0f);
		}
		else
		{
			// Entering Selected writes SelectedLevel first, so the recheck of all buttons that
			// follows keeps this one Selected and moves the others off it.
			SetState (State.Selected);
			LevelSelectHandler.Instance.UnlelectOthers();
		}
		
	}
	
	public void SetFill()
	{
		m_FillerImage.fillAmount = (AchievementMonitor.Instance.AParams.LevelCompletions[(int)Level] / PreGameScreenHandler.Instance.LevelHeightGoals[(int)Level]) ;
		// Percent is fillAmount times 100, capped at 100 and truncated to an int, e.g. 0.456 shows
		// "45%".
		m_PercentText.text = ((int)((m_FillerImage.fillAmount*100) <= 100 ? m_FillerImage.fillAmount*100 : 100)).ToString() + "%";
	}
	
	public void StateCheck()
	{
		// Selection wins over unlock status; a level counts as unlocked when LevelsUnlocked
		// exceeds its enum index, e.g. LevelsUnlocked 2 unlocks indices 0 and 1.
		if( LevelSelectHandler.Instance.SelectedLevel == Level)
			SetState(State.Selected);
		else if(LevelManager.Instance.LevelsUnlocked > (int)Level)
			SetState(State.NotSelected);
		else
			SetState(State.Locked);
	}

	public void Unlock()
	{
		// Passes through NotSelected first, then StateCheck may replace it with Selected or Locked
		// based on current data.
		SetState(State.NotSelected);
		StateCheck();
	}
	
	//STATE MACHINE
	public void SetState(State newState)
	{
		ExitState();
		m_CurState = newState;
		EnterState();		
	}
	void HandleState()
	{
		switch(m_CurState)
		{
		case State.Selected :
			break;
		case State.NotSelected :
			break;
		case State.Locked :
			break;
		}
	}
	void EnterState()
	{
		switch(m_CurState)
		{
		case State.Selected :
			m_LockNPrice.SetActive(false);
			m_PercentText.gameObject.SetActive(true);
			// ColorBlock is a struct, so it must be copied, edited and assigned back for the
			// button to see the change.
			ColorBlock cb = m_Button.colors;
			cb.normalColor = LevelSelectHandler.Instance.ActiveColor;
			m_Button.colors = cb;
			LevelSelectHandler.Instance.SelectedLevel = Level;
			HUDManager.Instance.ResetFirstPlay ();
			break;
		case State.NotSelected :
			m_LockNPrice.SetActive(false);
			m_PercentText.gameObject.SetActive(true);
			cb = m_Button.colors;
			cb.normalColor = LevelSelectHandler.Instance.NormalColor;
			m_Button.colors = cb;
			break;
		case State.Locked :
			m_LockNPrice.SetActive(true);
			m_PercentText.gameObject.SetActive(false);
			cb = m_Button.colors;
			cb.normalColor = LevelSelectHandler.Instance.LockedColor;
			m_Button.colors = cb;
			break;
		}
	}
	void ExitState()
	{
		switch(m_CurState)
		{
		case State.Selected :
			break;
		case State.NotSelected :
			break;
		case State.Locked :
			break;
		}
	}
}
