/*
 * Power-up that lasts maxTime seconds: Execute counts the timer down and ExitCondition ends it at
 * zero.
 */
using UnityEngine;

public class TimedPowerUpBehavior : LevelPowerUpBehavior
{
    public float maxTime = 10f;
    public float timer;
    public bool stack = false;

    public override void Enter()
    {
        // Stacking adds time, so 4 s left plus a maxTime of 10 gives 14; without stacking the
        // timer restarts at 10.
        if (stack)
        {
            timer += maxTime;
        }
        else
        {
            timer = maxTime;
        }
        base.Enter();
    }

    protected override void Execute()
    {
        timer -= Time.deltaTime;
        base.Execute();
    }

    protected override bool ExitCondition()
    {
        return timer <= 0;
    }

    protected override void Exit()
    {
        timer = 0;
        base.Exit();
    }
}
