/*
 * Bug-shield power-up against infection. Enter disables CanBeInfected, shows a shield on the
 * infect UI timer (creating that timer if absent), and lengthens InfectedZone's infection duration
 * and current infected timer by maxTime. The shield's own timer runs down only while George is
 * infected, shrinking the extended duration with it. Exit re-enables infection, restores the
 * duration read at Start and removes the shield.
 */
using UnityEngine;

public class Ointment : LevelPowerUpBehavior
{
    public float maxTime = 10;
    public float timer = 10;
    float actualDuration;
    public CanBeInfected _canInfect;

    // Use this for initialization
    void Start()
    {
        _canInfect = GetComponent<CanBeInfected>();
        // The base duration is captured once, so every later duration is computed from this value.
        actualDuration = InfectedZone.Instance.infectedDuration;
    }

    public override void Enter()
    {

        if(PowerTimerManager.Instance.InfectTimer != null)
        {
            PowerTimerManager.Instance.InfectTimer.GetComponent<PowerTimer>().AddBugShield();
        }
        else
        {
            PowerTimerManager.Instance.AddInfectTimer();
            PowerTimerManager.Instance.InfectTimer.GetComponent<PowerTimer>().AddBugShield();

        }
     
        _canInfect.enabled = false;
        timer = maxTime;
        InfectedZone.Instance.infectedDuration = (int)(actualDuration + maxTime);
        // Example: a base duration of 20, maxTime 10 and infectedTimer 15 give a duration of 30
        // and a timer of 25, clamped to the range 0 to 30.
        InfectedZone.Instance.infectedTimer = Mathf.Clamp(InfectedZone.Instance.infectedTimer + maxTime, 0, InfectedZone.Instance.infectedDuration);


        base.Enter();
    }

    protected override void Execute()
    {
        if (InfectedZone.Instance.isGeorgeInfected == true)
        {
            timer -= Time.deltaTime;
            // The cast truncates, so a base of 20 plus 4.7 seconds left gives 24.
            InfectedZone.Instance.infectedDuration = (int)(actualDuration + timer);
        }

        base.Execute();
    }

    protected override bool ExitCondition()
    {
        return (timer <= 0);
    }

    protected override void Exit()
    {
        _canInfect.enabled = true;
        InfectedZone.Instance.infectedDuration = (int)actualDuration;
        if (PowerTimerManager.Instance.InfectTimer)
        {
            PowerTimerManager.Instance.InfectTimer.GetComponent<PowerTimer>().RemoveBugShield();
        }
        base.Exit();
    }
}
