/*
 * A power-up that applies its multiplier to maxThresholdMultiplier once, then removes itself.
 */
using UnityEngine;

public class JumpJuice : PowerUpBehavior {

    public float multiplier = 2;
    protected override void Execute()
    {
        _data.maxThresholdMultiplier = multiplier;
        activated = false;
        Remove();
    }
}
