/*
 * Timed power-up that sets PullAndRelease.maxHoldTime to 0.01 for maxTime seconds and restores the
 * saved value on Exit.
 */
using UnityEngine;

public class FullDots : LevelPowerUpBehavior {

    public float timer;
    public float maxTime = 10;
    PullAndRelease _control;
    private float initVal;

	// Use this for initialization
	void Start () {
        _control = GetComponent<PullAndRelease>();
	}

    public override void Enter()
    {
        // The value restored by Exit is whatever maxHoldTime held at the latest Enter.
        initVal = _control.maxHoldTime;
        _control.maxHoldTime = 0.01f;
        timer = 0;
        base.Enter();
    }

    protected override void Execute()
    {
        timer += Time.deltaTime;
        base.Execute();
    }

    protected override bool ExitCondition()
    {
        return (timer >= maxTime);
    }

    protected override void Exit()
    {
        _control.maxHoldTime = initVal;
        base.Exit();
    }
}
