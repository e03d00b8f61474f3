/*
 * Runs as the grounded sub-machine is entered.
 */
using UnityEngine;

public class GroundedBehavior : StateMachineBehaviour
{
    Player_FSM_Handler _handler;
    public LayerMask platformLayer;
    public float lerpSpeed = 20;
    public float verticalOffset = 0.2f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    /// <summary>
    /// Resets rotation and state to Grounded, stores the current jump as the last jump, which
    /// DeadBehavior later copies into replay data, and clears the flick and RIPD flags.
    /// </summary>
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();
        _handler._playerData.transform.rotation = Quaternion.identity;
        _handler._playerData._state.currentState = PlayerStateData.PlayerState.Grounded;
        _handler.lastJumpPos = _handler.jumpPos;
        _handler.lastJumpVel = _handler.jumpVel;
        _handler.lastGlobalTime = Time.timeSinceLevelLoad;
        _handler.flicked = false;
        GameManager.Instance._playerState.RIPD = false;
        // The pull ring appears only while the player is below y 0 and the HUD is not in replay.
        if(_handler._playerData.transform.position.y < 0.0f && HUDManager.Instance.GetState() != HUDManager.HUDState.Replay)
        {
            _handler._playerData.pullRing.SetActive(true);
        }
    }
}
