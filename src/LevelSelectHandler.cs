/*
 * Singleton controller for the level-select screen that holds the chosen level, the shared button
 * colors and the list of buttons it refreshes. Start seeds SelectedLevel from LevelManager's
 * current art and fills every button's progress, and UnlelectOthers re-evaluates each button after
 * a selection. GoButton closes the screen and, only when the choice differs from the current art,
 * applies it and resets theme, game state, pre-game screen, sound sources and terrain. While
 * enabled it listens for Chartboost interstitial dismiss and close events, and both lower the
 * curtain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelectHandler : MonoBehaviour {
		
	private static LevelSelectHandler instance = null;
	public static LevelSelectHandler Instance{get{return instance;}}
	
	public LevelManager.LevelArt SelectedLevel;
	
    [HideInInspector]
    public LevelSelectButton SelectedLevelButton;

	public List<LevelSelectButton> LevelButtons = new List<LevelSelectButton>();

	[SerializeField]
	public Color ActiveColor;
	[SerializeField]
	public Color LockedColor;
	[SerializeField]
	public Color NormalColor;

	[SerializeField]
	private GameObject m_Curtain;
	[SerializeField]
	private GameObject m_NoAdsButton;
	[SerializeField]
	private GameObject m_ConfirmButton;
	
	void Awake()
	{
		// A second instance destroys its own GameObject and returns, so Instance keeps pointing at
		// the first.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;	
		}
		instance = this;
	}
	
	void Start ()
	{
		SelectedLevel = LevelManager.Instance.currentArt;
		SetFills();
	}

	public void SetFills()
	{
		foreach(LevelSelectButton button in LevelButtons)
			button.SetFill();
	}
	
	public void UnlelectOthers()
	{
		foreach(LevelSelectButton button in LevelButtons)
			button.StateCheck();
	}
	
	public void GoButton()
	{
		PreGameScreenHandler.Instance.LevelSelectScreenToggle();
		// Picking the level already in play only toggles the screen; none of the reset steps run.
		if(SelectedLevel != LevelManager.Instance.currentArt)
		{
			LevelManager.Instance.currentArt = SelectedLevel;
			SoundManager.Instance.ChangeTheme();
			GameManager.Instance.SetState(GameManager.GameState.PreGame);
			PreGameScreenHandler.Instance.Init();
			SoundManager.Instance.DynamicSources.Clear();
			TerrainGeneration.Instance.Reset();
		}
	}
	void OnEnable()
	{
		// With ads off, the curtain and no-ads button are hidden and the confirm button is moved
		// to x = 0 while keeping its y.
		if(!GameManager.Instance.GetShouldPlayAds())
		{
			m_Curtain.SetActive(false);
			m_NoAdsButton.SetActive(false);
			m_ConfirmButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,m_ConfirmButton.GetComponent<RectTransform>().anchoredPosition.y, 0);
		}
		ShopAdManager.Instance.GenerateAd();
		// Subscribed here and unsubscribed in OnDisable, so each enable period holds exactly one
		// subscription per event.
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
	}
	
	void OnDisable()
	{
		ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
	}
	
	void didDismissInterstitial(ChartboostSDK.CBLocation location)
	{
		
		m_Curtain.SetActive(false);
	}
	
	void didCloseInterstitial(ChartboostSDK.CBLocation location)
	{
		
		m_Curtain.SetActive(false);
	}

	public void ToggleCurtain(bool t_on)
	{
		m_Curtain.SetActive(t_on);
	}
	
}
