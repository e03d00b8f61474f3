using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;				 // persistent singleton
	public static UserData saveData;					// static: always GameManager.saveData

	public enum GameState { Menu, PreGame, Playing, Replay }
	public enum TimeMode { Day, Night }

	public PlayerStateData _playerState;				// set by PlayerStateData.Awake
	public Transform bugLineIndicator;				  // set by BugLineSetter.Awake
	public Landable_Trigger groundTrigger;			  // set by GroundLatchAssigner.Awake
	public Platform ground;							 //   "
	public Transform groundLatch;					   //   "
	public GoogleAnalyticsV4 googleAnalytics;		   // third-party analytics object

	public float TotalBugs;							 // balance (float: += float in IsCollectible)
	public float bugsCollected;						 // this run (see H2: HUDManager.cs:668 wants long)
	public float heightAttained;						// computed here every frame
	public float BestHieghtAttained;					// sic
	public float heightPerWorldUnit;					// feet = worldY * heightPerWorldUnit / 30
	public TimeMode timeMode;
	public float TimeScale;
	public string HudstateToBe;						 // must parse as HUDManager.HUDState
	public MenuManager.MenuState _MenuStateFallBack;	// default Splash
	public bool StartAnimPlay;
	public bool replayCoroutineDone;
	public bool WebVersion;
	public bool ReplayTest;
	public bool ShamReplay;

	public void SetState(GameState newState) { }
	public GameState GetState() { return default(GameState); }
	public bool isReplay() { return false; }
	public void EarnBugs(int amount) { }
	public void SpendBugs(int amount) { }
	public bool GetShouldPlayAds() { return false; }
	public bool TestConnection(bool showMessage) { return false; }
	public void TimeModeChange() { }
	public Color GetCurrentColor() { return default(Color); }
	public void ResetGame() { }
	public void InitGeorgeReplay() { }
	public void InitWebGeorgeReplay() { }
	public void InitShopItems() { }
	public void FriendSaved(Friend_Platform_Property.Buddy buddy) { }
}
