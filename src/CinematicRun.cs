/*
 * On entering its state, sets the camera's cinematic speed to 2 and switches the HUD to its
 * running display.
 */
using UnityEngine;

public class CinematicRun : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        CameraSystem.Instance.m_CinematicSpeed = 2.0f;
        HUDManager.Instance.SetRunning();
    }
}
