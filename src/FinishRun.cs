/*
 * As the intro run state is left, it hands control to play. It sets camera tracking, shows the
 * hip, puts the game and HUD in Playing, enables PullAndRelease with unlock off, moves the
 * infection and hides the intro graphic.
 */
using UnityEngine;

public class FinishRun : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Track);
        animator.GetComponent<George_Start_FSM_Handler>()._data.hip.SetActive(true);
        GameManager.Instance.SetState(GameManager.GameState.Playing);
        HUDManager.Instance.SetState(HUDManager.HUDState.Playing);
        // With unlock false, PullAndRelease will not begin a drag until something sets unlock
        // again.
        animator.GetComponent<George_Start_FSM_Handler>()._data.GetComponent<PullAndRelease>().unlock = false;
        animator.GetComponent<George_Start_FSM_Handler>()._data.GetComponent<PullAndRelease>().enabled = true;
        CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Track);
        animator.GetComponent<George_Start_FSM_Handler>()._infection.Move();
        animator.GetComponent<Intro_Anim_Handler>().graphic.SetActive(false);
    }
}
