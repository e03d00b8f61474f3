/*
 * Power-up whose Execute does nothing and skips the base Execute. RequiredVelocity works out the
 * launch velocity that reaches a later platform's latch point in targetTime seconds.
 */
using UnityEngine;

public class Trampoline : LevelPowerUpBehavior
{
    public int targetPlatformNo = 5;
    public float targetTime = 1f;

    private bool done = false;

    private PlayerData _data;


	void Start ()
    {
        _data = GetComponent<PlayerData>();
	}

    public override void Enter()
    {
        base.Enter();
    }

    protected override void Execute()
    {
        
    }

    Vector2 RequiredVelocity()
    {
        // The index is targetPlatformNo places past GeorgePlatform in the generated platform list.
        Vector2 target = (Vector2)TerrainGeneration.Instance.instantiatedPlatforms[targetPlatformNo + TerrainGeneration.Instance.GeorgePlatform].GetComponent<Platform>().latchPoint.transform.position;
        float dx = target.x - this.transform.position.x;
        float dy = target.y - this.transform.position.y;

        float gravity = GetComponent<Rigidbody2D>().gravityScale * Physics2D.gravity.magnitude;

        float xrequired = dx / targetTime;

        // vy = dy/t + ½·g·t; for dy 10, t 1, gravityScale 1 and gravity 9.81 this gives 14.905.
        float yrequired = dy / targetTime + 0.5f * gravity * targetTime;

        return new Vector2(xrequired, yrequired);
    }

}
