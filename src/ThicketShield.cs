/*
 * Collectible power-up whose locked flag, once set, is cleared during Execute the first time the
 * player is in the InAir state.
 */
using UnityEngine;

public class ThicketShield : CollectiblePowerUps
{
    private float timer;
    public bool locked;
    public float lockDuration = 0.5f;

    public override void Enter()
    {
        base.Enter();
    }

    protected override void Execute()
    {
        if (locked)
        {
            if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir)
            {
                locked = false;
            }
        }

        base.Execute();
    }


}
