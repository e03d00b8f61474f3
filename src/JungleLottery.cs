/*
 * Ten-second power-up that sets the player animator's bugSpawn flag while active. Enter creates
 * the UI timer once and resets the countdown to m_MaxTime, so a repeat pickup restarts the
 * countdown instead of extending it. Execute drains the countdown and kills the UI timer at zero.
 * The base Update then calls Exit, which clears bugSpawn and the timer.
 */
using UnityEngine;

public class JungleLottery : LevelPowerUpBehavior
{
    PowerTimer m_UiTimer;
    PlayerData _data;
    private float m_Timer;
    private float m_MaxTime = 10;
    public float GetMaxTime()
    {
        return m_MaxTime;
    }
    public float GetTimer()
    {
        return m_Timer;
    }

	// Use this for initialization
	void Start ()
    {
        _data = GetComponent<PlayerData>();
	}

    public override void Enter()
    {
        if(m_UiTimer == null)
        {
           

            m_UiTimer = PowerTimerManager.Instance.AddTimer(PowerTimerManager.PowerUps.JungleLottery);
           
        }

        _data.animator.SetBool("bugSpawn", true);
        m_Timer = m_MaxTime;

        base.Enter();
    }

    protected override void Execute()
    {
        m_Timer -= Time.deltaTime;
        if (m_Timer <= 0)
        {
            m_UiTimer.KillTimer();
        }
        base.Execute();
    }

    protected override bool ExitCondition()
    {
        return m_Timer <= 0;
    }

    protected override void Exit()
    {

        _data.animator.SetBool("bugSpawn", false);
        m_Timer = 0;

        base.Exit();
    }

}
