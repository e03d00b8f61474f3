/*
 * While the hero is inside this trigger, his animator runs the override controller, and on exit it
 * gets _Ctrl back; the base trigger handling runs after each swap.
 */
using UnityEngine;

public class Animator_Override_Property : Trigger_Properties{
    public AnimatorOverrideController _Ctrl, _overrideCtrl;

    public override void OnGeorgeEnter() {
        GameManager.Instance._playerState.GetComponent<PlayerData>().animator.runtimeAnimatorController = _overrideCtrl;
        base.OnGeorgeEnter();
    }

    public override void OnGeorgeExit() {
        GameManager.Instance._playerState.GetComponent<PlayerData>().animator.runtimeAnimatorController = _Ctrl;
        base.OnGeorgeExit();
    }
}
