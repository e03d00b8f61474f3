/*
 * When the player enters while dead, this trigger property moves the boomp animator horizontally
 * to the trigger's current object and fires the configured animation trigger.
 */
using UnityEngine;

public class Land_Animation_Property : Trigger_Properties
{
    public Animator boompAnimator;
    public string animTrigger;
    public override void OnGeorgeEnter()
    {
        
        if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead)
        {
            boompAnimator.gameObject.transform.position = new Vector3(myTrigger.currentGameObject.transform.position.x, boompAnimator.gameObject.transform.position.y, boompAnimator.gameObject.transform.position.z);
            boompAnimator.SetTrigger(animTrigger);
        }
    }
}
