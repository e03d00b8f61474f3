/*
 * Each frame, feeds the animator flick force divided by its max threshold; a force of 15 against
 * 30 gives 0.5.
 */
using UnityEngine;

public class ForceScaler : StateMachineBehaviour
{

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerData _pD = animator.GetComponent<Player_FSM_Handler>()._playerData;
        animator.SetFloat("forceScaler", _pD.flickForce.magnitude / _pD.flickForceMaxThreshold);
    }
}
