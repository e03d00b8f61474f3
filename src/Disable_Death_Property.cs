/*
 * When the player enters, disables the assigned death collider, then runs the base trigger
 * handling.
 */
using UnityEngine;

public class Disable_Death_Property : Trigger_Properties {
    public Collider2D deathCol;
    public override void OnGeorgeEnter()
    {
        deathCol.enabled = false;
        base.OnGeorgeEnter();
    }
}
