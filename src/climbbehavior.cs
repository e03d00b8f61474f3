/*
 * Runs the climb state.
 */
using UnityEngine;
public class climbbehavior : StateMachineBehaviour
{
    /// <summary>
    /// On entry it plays the grab sound and, unless graphicSwitchLock is set, hides every limb
    /// sprite and shows the hip, the reverse of DeathRagDollBehavior. It then poses the IK targets.
    /// Each frame the hand targets ease toward the handler's LhIK and RhIK poses while the leg
    /// targets jump straight to theirs. The body is also pinned to the latch point when there is
    /// one. On exit it pins once more and clears flip.
    /// </summary>
    Player_FSM_Handler _handler;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "grab_platform");

        if(!_handler._playerData.graphicSwitchLock)
        {
            foreach (Ragdoll_Limbs limb in _handler._playerData.limbs)
            {
                foreach (SpriteRenderer sprite in limb.limbSprite)
                {
                    sprite.enabled = false;
                }
            }
        }
        // Entry runs one easing step so the hands start moving on the first frame. With
        // climbLerpRate 10 at 0.02 s, each step covers 20% of the remaining gap.
        _handler.Left_IK.localPosition = Vector3.Lerp(_handler.Left_IK.localPosition, _handler.LhIK, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localPosition = Vector3.Lerp(_handler.Right_IK.localPosition, _handler.RhIK, _handler.climbLerpRate * Time.deltaTime);

        _handler.Left_IK.localRotation = Quaternion.Slerp(_handler.Left_IK.localRotation, _handler.LhIkR, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localRotation = Quaternion.Slerp(_handler.Right_IK.localRotation, _handler.RhIkR, _handler.climbLerpRate * Time.deltaTime);

        // Leg targets are set outright rather than eased.
        _handler.L_Left_IK.localPosition = _handler.LlIK;
        _handler.L_Right_IK.localPosition = _handler.RlIK;
        _handler.L_Left_IK.localRotation = _handler.LlIkR;
        _handler.L_Right_IK.localRotation = _handler.RlIkR;
        if (!_handler._playerData.graphicSwitchLock)
        {
            _handler._playerData.hip.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Repeating the step every frame closes the gap geometrically: at 20% per frame, about 89%
        // is covered after ten frames.
        _handler.Left_IK.localPosition = Vector3.Lerp(_handler.Left_IK.localPosition, _handler.LhIK, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localPosition = Vector3.Lerp(_handler.Right_IK.localPosition, _handler.RhIK, _handler.climbLerpRate * Time.deltaTime);

        _handler.Left_IK.localRotation = Quaternion.Slerp(_handler.Left_IK.localRotation, _handler.LhIkR, _handler.climbLerpRate * Time.deltaTime);
        _handler.Right_IK.localRotation = Quaternion.Slerp(_handler.Right_IK.localRotation, _handler.RhIkR, _handler.climbLerpRate * Time.deltaTime);

        _handler.L_Left_IK.localPosition = _handler.LlIK;
        _handler.L_Right_IK.localPosition = _handler.RlIK;
        _handler.L_Left_IK.localRotation = _handler.LlIkR;
        _handler.L_Right_IK.localRotation = _handler.RlIkR;

        // A missing latch point leaves the body where physics put it.
        if (_handler.latchPoint)
            _handler._playerData.transform.position = _handler.latchPoint.position;
        if (!_handler._playerData.graphicSwitchLock)
        {
            _handler._playerData.hip.SetActive(true);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // A final pin puts the body exactly on the latch as the climb ends, and flip is cleared
        // for the next state.
        if (_handler.latchPoint)
            _handler._playerData.transform.position = _handler.latchPoint.position;
        _handler.flip = false;
    }
}
