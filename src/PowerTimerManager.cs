/*
 * Singleton that spawns, positions and retires the PowerTimer badges under its own transform.
 * AddTimer creates a badge at the left spawn point, shifts every existing badge along TimerSlots,
 * sends the new one to slot 0 and appends it to PowerTimers; AddGoTimer does the same without
 * shifting. The infection badge is kept apart in InfectTimer, spawns on the right and goes to slot
 * 4. Badges drop themselves from PowerTimers when their slide-out ends, and AddTimer and
 * AddGoTimer keep no badge during Replay or while the player is dead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class PowerTimerManager : MonoBehaviour {

	/// <summary>
	/// Order sets the integer values (BugBonus 0 … ThicketShield 8, COUNT 9, Infect 10) that index
	/// PowerupTimerSprites; COUNT doubles as the Go badge type, and values after it fall into
	/// PowerTimer's infection branch.
	/// </summary>
	public enum PowerUps
	{
		//POWERUPS FIRST!
		BugBonus,
		SuperBounce,
		Ointment,
		Trampoline,
		JungleLottery,
		TreeHugger,
		StickyBoots,
		SteelBoots,
		ThicketShield,

		//DO NOY CHANGE COUNT
		COUNT,

		Infect
	};


	private static PowerTimerManager instance = null;
	public static PowerTimerManager Instance{get{return instance;}}

	[SerializeField]
	private GameObject m_Prefab;

	[HideInInspector]
	public GameObject InfectTimer;
	
	public Material	NormMat;
	public Material FillMat;

	public Material	RedMat;
	public Material	RedFillMat;
	
	public List<Sprite> PowerupTimerSprites = new List<Sprite>();
	public List<GameObject> PowerTimers = new List<GameObject>();
	/// <summary>
	/// Target x positions: slot 0 for a newly added badge, slot i+1 for list index i after a shift,
	/// slot 4 for the infection badge.
	/// </summary>
	public List<float>		TimerSlots 	= new List<float>();
	
	public float m_LeftSpawn  = -485;
	public float m_RightSpawn = 485;
	public float m_SpawnLine = -525;
	public float m_DespawnLine = -730;	


	void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;	
		}
		instance = this;
	}
	
	public void ShiftTimers(int timerCount)
	{
		// Moves by list index, not current position: with [A, B] existing, A goes to slot 1 and B
		// to slot 2. TimerSlots needs at least timerCount + 1 entries.
		for(int ii = 0; ii < timerCount; ii++)
		{	
			PowerTimers[ii].GetComponent<PowerTimer>().MoveOver(TimerSlots[ii+1]);
		}
	}

	public void AddInfectTimer()
	{
		// Creates a badge only when none exists, the player is alive and the game is not in
		// Replay.
		if(InfectTimer == null && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead && GameManager.Instance.GetState() != GameManager.GameState.Replay)
		{
			InfectTimer = Instantiate(m_Prefab);
			InfectTimer.GetComponent<PowerTimer>().PowerType =  PowerUps.Infect;
			(InfectTimer.gameObject.transform as RectTransform).SetParent(this.gameObject.transform);
			InfectTimer.GetComponent<PowerTimer>().transform.localScale = new Vector3(1,1,1);
			(InfectTimer.transform as RectTransform).anchoredPosition = new Vector3(m_RightSpawn,m_SpawnLine ,(InfectTimer.transform as RectTransform).position.z);
			InfectTimer.GetComponent<PowerTimer>().MoveOver(TimerSlots[4]);
		}
		else if (GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead && 
		         InfectTimer != null && InfectTimer.GetComponent<PowerTimer>().Dieing())
		{
			// A badge that is already sliding out is destroyed and replaced at once with a fresh
			// one.
			Destroy(InfectTimer);
			InfectTimer = Instantiate(m_Prefab);
			InfectTimer.GetComponent<PowerTimer>().PowerType =  PowerUps.Infect;
			(InfectTimer.gameObject.transform as RectTransform).SetParent(this.gameObject.transform);
			InfectTimer.GetComponent<PowerTimer>().transform.localScale = new Vector3(1,1,1);
			(InfectTimer.transform as RectTransform).anchoredPosition = new Vector3(m_RightSpawn,m_SpawnLine ,(InfectTimer.transform as RectTransform).position.z);
			InfectTimer.GetComponent<PowerTimer>().MoveOver(TimerSlots[4]);
		}
	}
	
	public void RemoveInfectTimer()
	{
		bool killed = false;
		if(InfectTimer != null)
		{
			// Ending the infection with between 0 and 2 seconds left while alive counts as a close
			// call.
			if(InfectedZone.Instance.infectedTimer < 2 && InfectedZone.Instance.infectedTimer > 0 &&
			   GameManager.Instance._playerState.GetComponent<PlayerData>()._state.currentState != PlayerStateData.PlayerState.Dead)
			{
				AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.CloseCall);
			}
			
			// The killed flag lets only the first matching case act; a shielded badge is kept
			// unless the player is dead.
			if(!killed &&  !InfectTimer.GetComponent<PowerTimer>().GetBugShield())
			{
				InfectTimer.GetComponent<PowerTimer>().KillTimer();
				killed = true;
			}

			if(!killed && GameManager.Instance._playerState.GetComponent<PlayerData>()._state.currentState == PlayerStateData.PlayerState.Dead)
			{
				InfectTimer.GetComponent<PowerTimer>().KillTimer();
				killed = true;
			}
		}
	}
	public void KillInfectTimer()
	{
		if(Application.loadedLevelName == "Game" && InfectedZone.Instance.infectedTimer < 2 && InfectedZone.Instance.infectedTimer > 0 &&
		   GameManager.Instance._playerState.GetComponent<PlayerData>()._state.currentState != PlayerStateData.PlayerState.Dead)
		{
			AchievementMonitor.Instance.UpdateAchievement(AchievementMonitor.Achieve.CloseCall);
		}
		
		// Destroys at once with no slide-out; InfectTimer is never in PowerTimers, so no list
		// entry is left behind.
		Destroy(InfectTimer);
	}

	public PowerTimer AddTimer(PowerUps power)
	{
		GameObject obj = Instantiate(m_Prefab);
		bool valid  = false;
		// The object is instantiated before the check; on Replay or a dead player it is destroyed,
		// and a PowerTimer made with new is returned instead.
		if(GameManager.Instance.GetState() != GameManager.GameState.Replay && GameManager.Instance._playerState.GetComponent<PlayerData>()._state.currentState != PlayerStateData.PlayerState.Dead)
		{
			obj.GetComponent<PowerTimer>().PowerType =  power;
			(obj.gameObject.transform as RectTransform).SetParent(this.gameObject.transform);
			obj.GetComponent<PowerTimer>().transform.localScale = new Vector3(1,1,1);
			(obj.transform as RectTransform).anchoredPosition = new Vector3(m_LeftSpawn,m_SpawnLine ,(obj.transform as RectTransform).position.z);
		
			// Shifting before the Add means the count excludes the new badge, which then takes
			// slot 0.
			ShiftTimers(PowerTimers.Count);
			obj.GetComponent<PowerTimer>().MoveOver(TimerSlots[0]);

			PowerTimers.Add(obj);
			valid = true;
		}
		if(!valid)
		{
			Destroy(obj);
			return new PowerTimer();
		}
		return obj.GetComponent<PowerTimer>();
	}
	
	public PowerTimer AddGoTimer(PowerUps power)
	{
		GameObject obj = Instantiate(m_Prefab);
		bool valid = false;
		if(GameManager.Instance.GetState() != GameManager.GameState.Replay && GameManager.Instance._playerState.GetComponent<PlayerData>()._state.currentState != PlayerStateData.PlayerState.Dead)
		{
			obj.GetComponent<PowerTimer>().PowerType =  power;
			(obj.gameObject.transform as RectTransform).SetParent(this.gameObject.transform);
			obj.GetComponent<PowerTimer>().transform.localScale = new Vector3(1,1,1);
			(obj.transform as RectTransform).anchoredPosition = new Vector3(m_LeftSpawn,m_SpawnLine ,(obj.transform as RectTransform).position.z);
			
			obj.GetComponent<PowerTimer>().MoveOver(TimerSlots[0]);
			
			PowerTimers.Add(obj);
			valid = true;
		}

		if(!valid)
		{
			Destroy(obj);
			return new PowerTimer();
		}

		return obj.GetComponent<PowerTimer>();
	}

	public void ClearTimers()
	{
		// Only flags each badge; the badges remove themselves later in MoveDown, so the list is
		// not changed during this foreach.
		foreach(GameObject obj in PowerTimers)
	  	{	
			obj.GetComponent<PowerTimer>().KillTimer();
	  	}
	}
	public void KillTimers()
	{
		// ii captures the starting count, so RemoveAt(0) runs that many times and empties the
		// list; the GameObjects themselves are not destroyed here.
		for(int ii = PowerTimers.Count, ij = 0; ij < ii ; ij++)
		{
			PowerTimers.RemoveAt(0);
		}
	}
}
