/*
 * When OnGeorgeEnter runs, fires the linked powerup if one is assigned, then continues with the
 * base trigger handling.
 */
using UnityEngine;

public class Activate_Powerup_Property : Trigger_Properties {

    public LevelPowerUpTrigger myPowerup;


    public override void OnGeorgeEnter()
    {
        if (myPowerup)
        {
            myPowerup.TriggerPowerup();
        }

        base.OnGeorgeEnter();
    }



}
