/*
 * Entering the state flags the ape handler to set the player up. Exiting resets invincibility,
 * returns the camera to tracking, deactivates ApeSave and removes the temporary Ape power.
 */
using UnityEngine;

public class Place_George_Behavior : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Ape_FSM_Handler>().setGeorgeUp = true;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameManager.Instance._playerState.ResetInvincibility();
        CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Track);
        GameManager.Instance._playerState.GetComponent<ApeSave>().active = false;
        PowerUpManager.Instance.RemoveTempPower("Ape");
        
    }
}
