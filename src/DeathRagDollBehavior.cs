/*
 * Puts the player into ragdoll form: body rotation is unfrozen, and unless graphicSwitchLock is
 * set, the hip is hidden and every limb sprite is shown. climbbehavior reverses this. Latch
 * snapping and moving are cleared so the handler stops pinning the body.
 */
using UnityEngine;

public class DeathRagDollBehavior : StateMachineBehaviour
{
    Player_FSM_Handler _handler;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler._playerData.rb.freezeRotation = false;
        if(!_handler._playerData.graphicSwitchLock)
        {
            _handler._playerData.hip.SetActive(false);
            foreach (var limb in _handler._playerData.limbs)
            {
                foreach (var sprite in limb.limbSprite)
                {
                    sprite.enabled = true;
                }
            }
        }
        _handler.snapToLatch = false;
        _handler.moveToLatch = false;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only re-reads the handler; exit changes nothing.
        _handler = animator.GetComponent<Player_FSM_Handler>();

    }
}
