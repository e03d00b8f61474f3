/*
 * Shows one timer badge spawned by PowerTimerManager, which sets PowerType before Start runs.
 * Start maps the type to a display mode (Go, Timer, Counter, or Infected for any value it does not
 * list) plus materials and art. Each frame Update slides the badge sideways toward the target x
 * given by MoveOver; after KillTimer it slides down to the manager's despawn line, removes itself
 * from PowerTimers and destroys itself. In the "Game" scene, Timer and Infected badges read their
 * remaining time from components on the player's state object, while Counter badges show only what
 * UpdateCount gives them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PowerTimer : MonoBehaviour
{
	[HideInInspector]
	public enum Types
	{
		Timer,
		Counter,
		Infected,
		Go
	};
	[HideInInspector]
	public Types TimerType;
	[HideInInspector]
	public PowerTimerManager.PowerUps PowerType;
	[SerializeField]
	private TextUnicode m_Backing;
	[SerializeField]
	private Image m_FillImage;
	[SerializeField]
	private Image m_Art;
	[SerializeField]
	private Text m_CounterText;
	[SerializeField]
	private Image m_FillArea;
	[SerializeField]
	private GameObject m_MultiplierArea;
	[SerializeField]
	private Text m_MultiplierCounter;
	
	/// <summary>
	/// True while the infection badge shows the ointment shield readout instead of the infection
	/// countdown; it also keeps Update from killing the badge when the infection ends.
	/// </summary>
	private bool m_BugShield;
	[SerializeField]
	private GameObject m_ShieldComponent;
	[SerializeField]
	private Text m_ShieldCounter;
	[SerializeField]
	private Image m_ShieldFillArea;
	/// <summary>
	/// m_MoveOver is set by MoveOver and cleared on arrival; m_TransitionOut is set by KillTimer
	/// and ends with the object being destroyed in MoveDown.
	/// </summary>
	private bool m_MoveOver;
	private bool m_TransitionOut;

	private float m_NewX;
	/// <summary>
	/// Lerp factors per unscaled second: at 60 fps, 10/60 ≈ 0.17 of the remaining distance is
	/// covered each frame.
	/// </summary>
	private float m_Speed = 10.0f;
	private float m_SpeedOut = 10.0f;
	private float m_GoTimer = 0;
	/// <summary>
	/// Lifetime of the Go badge in seconds, counted with unscaled time so it still runs when the
	/// time scale is 0.
	/// </summary>
	private float m_GoTime = 5;
	void Start()
	{
		switch(PowerType)
		{
			// COUNT serves as the Go badge: no art, no shield, empty fill and the text "Go!".
			case PowerTimerManager.PowerUps.COUNT:
				TimerType = Types.Go;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				m_FillArea.fillAmount = 0;
				m_Art.gameObject.SetActive(false);
				m_ShieldComponent.SetActive(false);
				m_CounterText.text = "Go!";
			break;

			case PowerTimerManager.PowerUps.BugBonus:
				TimerType = Types.Timer;
				m_MultiplierArea.SetActive(true);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				// The sprite list is indexed by enum value, so PowerupTimerSprites needs an entry
				// at each index used here.
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerType];
			break;
			
			case PowerTimerManager.PowerUps.JungleLottery:
				TimerType = Types.Timer;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerType];
			break;
			
			case PowerTimerManager.PowerUps.TreeHugger:
				TimerType = Types.Counter;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerType];
			break;

			case PowerTimerManager.PowerUps.StickyBoots:
				TimerType = Types.Counter;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerType];
			break;
			
			case PowerTimerManager.PowerUps.SteelBoots:
				TimerType = Types.Counter;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerType];
			break;

			case PowerTimerManager.PowerUps.ThicketShield:
				TimerType = Types.Counter;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.NormMat;
				m_FillImage.material = PowerTimerManager.Instance.FillMat;
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerType];
			break;
			
			// Any type not listed, Infect included, becomes an infection badge; it starts shielded
			// when the player's Ointment _canInfect component is disabled, and it always uses the
			// Ointment sprite.
			default:
				TimerType = Types.Infected;
				m_BugShield = !GameManager.Instance._playerState.GetComponent<Ointment>()._canInfect.enabled;
				m_MultiplierArea.SetActive(false);
				m_Backing.material = PowerTimerManager.Instance.RedMat;
				m_FillImage.material = PowerTimerManager.Instance.RedFillMat;
				m_Art.sprite = PowerTimerManager.Instance.PowerupTimerSprites[(int)PowerTimerManager.PowerUps.Ointment];
				if (!m_BugShield)
				{
					m_Art.gameObject.SetActive(false);
					m_ShieldComponent.SetActive (false);
				}
				else
				{
					m_Art.gameObject.SetActive(true);
					m_ShieldComponent.SetActive(true);
				}
			break;
		}
	}
	
	void Update ()
	{	
		if(m_MoveOver)
		{
			// Infection badges spawn on the right and travel left; all others spawn on the left
			// and travel right.
			if(TimerType == Types.Infected)
				MoveLeft();
			else
			   MoveRight();
		}
		if(m_TransitionOut)
		{
			//Both Transitions are the same
			MoveDown();
		}

		if(Application.loadedLevelName == "Game")
		{

			int curTime;
			switch (PowerType)
			{
				

				case PowerTimerManager.PowerUps.BugBonus:
					curTime = (int)GameManager.Instance._playerState.GetComponent<BugBonus>().GetTimer();
					m_CounterText.text = curTime.ToString();
					// Fill is the elapsed share of the total stacked time, e.g. timer 5 with 10
					// per stack and 2 stacks gives 1 - 5/20 = 0.75.
					m_FillArea.fillAmount = 1.0f-(GameManager.Instance._playerState.GetComponent<BugBonus>().GetTimer()/(GameManager.Instance._playerState.GetComponent<BugBonus>().GetTimeToAdd()* GameManager.Instance._playerState.GetComponent<BugBonus>().GetStacks()));
				break;

				case PowerTimerManager.PowerUps.JungleLottery:
					curTime = (int)GameManager.Instance._playerState.GetComponent<JungleLottery>().GetTimer();
					m_CounterText.text = curTime.ToString();
					m_FillArea.fillAmount = 1.0f - (GameManager.Instance._playerState.GetComponent<JungleLottery>().GetTimer()/GameManager.Instance._playerState.GetComponent<JungleLottery>().GetMaxTime());
				break;

				case PowerTimerManager.PowerUps.TreeHugger:
				
				break;

				case PowerTimerManager.PowerUps.StickyBoots:
				
				break;

				case PowerTimerManager.PowerUps.SteelBoots:
				
				break;

				case PowerTimerManager.PowerUps.ThicketShield:
				
				break;

				case PowerTimerManager.PowerUps.COUNT:
					m_GoTimer += Time.unscaledDeltaTime;
					if(m_GoTimer >= m_GoTime)
						KillTimer();
				break;

				default:

							// The badge slides out when the infection ends without a shield; while
							// shielded it stays and shows the ointment time instead.
							if( !InfectedZone.Instance.isGeorgeInfected && !m_BugShield)
							{
								KillTimer();
							}
							if (m_BugShield)
							{
								curTime = (int)GameManager.Instance._playerState.GetComponent<Ointment>().timer;
								m_ShieldCounter.text = curTime.ToString();
								// maxTime is truncated to a whole number before the division.
								m_ShieldFillArea.fillAmount = 1.0f - GameManager.Instance._playerState.GetComponent<Ointment>().timer / (int)GameManager.Instance._playerState.GetComponent<Ointment>().maxTime;
							}
							else
							{
								curTime = (int)InfectedZone.Instance.infectedTimer;
								m_CounterText.text = curTime.ToString();
								m_FillArea.fillAmount = 1.0f - InfectedZone.Instance.infectedTimer/InfectedZone.Instance.infectedDuration;
							}
				break;
			}
		}
	}
	
	//Updates the amount of counts of a counter
	public void UpdateCount(int count, int maxCount)
	{
		m_CounterText.text = count.ToString();
		// Fill rises as the count drops, e.g. 2 left of 5 gives 1 - 0.4 = 0.6.
		m_FillArea.fillAmount = 1.0f - (float)count/(float)maxCount;
	}
	/// <summary>
	/// Unlike the shielded path in Start, this shows only the shield component and leaves the art
	/// as it is.
	/// </summary>
	public void AddBugShield()
	{
		m_BugShield = true;
		m_ShieldComponent.SetActive(true);
	}
	public void RemoveBugShield()
	{
		m_BugShield = false;
		m_Art.gameObject.SetActive (false);
		m_ShieldComponent.SetActive(false);
	}
	public bool GetBugShield()
	{
		return m_BugShield;
	}

	
	public void UpdateMultiplier(int multiplier)
	{
		m_MultiplierCounter.text = "x" + multiplier.ToString();
	}
	
	void MoveRight()
	{
		if(!m_TransitionOut)
		{
			// Moves only while left of the target and not sliding out; each frame it lerps toward
			// m_NewX, and within 5 units it snaps exactly onto m_NewX and ends the move, because a
			// lerp alone never arrives.
			if(gameObject.GetComponent<RectTransform>().anchoredPosition.x < m_NewX)
			{
				Vector3 tempPos = GetComponent<RectTransform>().anchoredPosition;
				// The lerp also pulls y toward the spawn line, so a badge created off that line
				// settles onto it.
				tempPos = Vector3.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(m_NewX, PowerTimerManager.Instance.m_SpawnLine), Time.unscaledDeltaTime * m_Speed);
				gameObject.GetComponent<RectTransform>().anchoredPosition = tempPos;

				if(Math.Abs(m_NewX - gameObject.GetComponent<RectTransform>().anchoredPosition.x) < 5)
				{
					tempPos = new Vector2(m_NewX, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
					gameObject.GetComponent<RectTransform>().anchoredPosition = tempPos;	
					m_MoveOver = false;
				}
			}
		}
		
	}

	void MoveLeft()
	{
		if(!m_TransitionOut)
		{
			// Mirror of MoveRight, moving only while to the right of the target.
			if(gameObject.GetComponent<RectTransform>().anchoredPosition.x > m_NewX)
			{
				Vector3 tempPos = GetComponent<RectTransform>().anchoredPosition;
				tempPos = Vector3.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(m_NewX, PowerTimerManager.Instance.m_SpawnLine), Time.unscaledDeltaTime *m_Speed);
				gameObject.GetComponent<RectTransform>().anchoredPosition = tempPos;
				
				if(Math.Abs(m_NewX - gameObject.GetComponent<RectTransform>().anchoredPosition.x) < 5)
				{
					tempPos = new Vector2(m_NewX, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
					gameObject.GetComponent<RectTransform>().anchoredPosition = tempPos;	
					m_MoveOver = false;
				}
			}
		}

	}
	void MoveDown()
	{
		// Lerps y toward m_DespawnLine and keeps x; once the absolute values differ by less than
		// 20, e.g. despawn -730 and y -712, it leaves the manager's list and destroys itself.
		if(gameObject.GetComponent<RectTransform>().anchoredPosition.y > PowerTimerManager.Instance.m_DespawnLine)
		{
			Vector3 tempPos = GetComponent<RectTransform>().anchoredPosition;
			tempPos = Vector3.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(gameObject.GetComponent<RectTransform>().anchoredPosition.x, PowerTimerManager.Instance.m_DespawnLine), Time.unscaledDeltaTime *m_SpeedOut);
			gameObject.GetComponent<RectTransform>().anchoredPosition = tempPos;
			
			if(System.Math.Abs(Math.Abs(PowerTimerManager.Instance.m_DespawnLine) - Math.Abs(gameObject.GetComponent<RectTransform>().anchoredPosition.y)) < 20)
			{
				m_TransitionOut = false;
				PowerTimerManager.Instance.PowerTimers.Remove(this.gameObject);
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Only sets the flag; removal happens in MoveDown over later frames, and Dieing reports true
	/// during that slide.
	/// </summary>
	public void KillTimer()
	{
		m_TransitionOut = true;
	}
	public void MoveOver( float newX)
	{
		m_NewX  = newX;
		m_MoveOver = true;
	}
	public bool Dieing()
	{
		return m_TransitionOut;
	}
}
