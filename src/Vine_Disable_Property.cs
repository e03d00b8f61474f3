/*
 * Disables this trigger's collider when George enters and re-enables it on a later update once he
 * has left and the player is latched.
 */
using UnityEngine;

public class Vine_Disable_Property : Trigger_Properties
{
    bool onMe = false;
    public override void OnGeorgeEnter()
    {
        GetComponent<Collider2D>().enabled = false;
        onMe = true;
        base.OnGeorgeEnter();
    }
    public override void OnGeorgeExit()
    {
        onMe = false;
        base.OnGeorgeExit();
    }
    public override void OnUpdate()
    {
        if(!onMe && !GetComponent<Collider2D>().enabled && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Grounded)
        {
            GetComponent<Collider2D>().enabled = true;
        }
        base.OnUpdate();
    }
}
