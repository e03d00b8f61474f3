/*
 * Stacking bug-multiplier power-up. Each Enter raises the CanCollectBugs multiplier by one, for up
 * to three stacks, and adds ten seconds to a countdown. The base class Update drains that
 * countdown through Execute. When it reaches zero the UI timer is killed, and Exit puts the
 * multiplier back to 1 and clears the stacks. The UI timer is created on the first Enter only.
 */
using UnityEngine;

public class BugBonus : LevelPowerUpBehavior {
    PowerTimer m_UiTimer;
    private CanCollectBugs _bugCollector;
    private float m_MultiplierToAdd = 1;
    private float m_Timer;
    [SerializeField] private uint m_Stacks = 0;
    private float m_TimeToAdd = 10;
    private uint m_MaxStacks = 3;
	// Use this for initialization
	void Start () 
    {
        _bugCollector = GetComponent<CanCollectBugs>();
	}

    public override void Enter()
    {
        if(m_UiTimer == null)
        {
           
            m_UiTimer = PowerTimerManager.Instance.AddTimer(PowerTimerManager.PowerUps.BugBonus);
           
        }
        // Below three stacks, both multiplier and time grow. For example, the first pickup from
        // multiplier 1 gives multiplier 2, timer 10 and stacks 1.
        if (m_Stacks < m_MaxStacks)
        {
            _bugCollector.multiPlier += m_MultiplierToAdd;


            m_Timer += m_TimeToAdd;
            m_UiTimer.UpdateMultiplier((int)_bugCollector.multiPlier);
            m_Stacks++;
        }
        else if(m_Timer + m_TimeToAdd > 30)
        {
            m_Timer = 30;
            m_UiTimer.UpdateMultiplier((int)_bugCollector.multiPlier);
        }
        else
        {
            m_Timer += m_TimeToAdd;
            m_UiTimer.UpdateMultiplier((int)_bugCollector.multiPlier);
        }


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

    protected override void Exit()
    {
        // Exit forces the multiplier to 1 rather than subtracting the added stacks.
        _bugCollector.multiPlier = 1;
        m_Timer = 0;
        m_Stacks = 0;
        base.Exit();
    }

    protected override bool ExitCondition()
    {
        return m_Timer <= 0;
    }

    public float GetMultiplier()
    {
        return _bugCollector.multiPlier;
    }
    public float GetStacks()
    {
        return m_Stacks;
    }
    public float GetTimeToAdd()
    {
        return m_TimeToAdd;
    }
    public float GetTimer()
    {
        return m_Timer;
    }
}
