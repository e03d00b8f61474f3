/*
 * While the hero bounces on a cloud, lines the animated body up with that cloud and restores it
 * afterwards. Entry saves the animator transform's rotation and local position. Exit restores them
 * and gives the cloud's center point back to the cloud.
 */
using UnityEngine;

public class BounceRotate : StateMachineBehaviour {
    private Player_FSM_Handler _handler;
    private Quaternion trueRot;
    private Vector3 truePos;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        trueRot = animator.transform.rotation;
        truePos = animator.transform.localPosition;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        //Rotate to mach the cloud under us
        if (_handler._playerData.GetComponent<CanLand>().currentTrigger) {
            // Reparenting the cloud's center point under the player makes its localPosition
            // relative to the player, so copying it places the animated body over the cloud's
            // center.
            _handler._playerData.GetComponent<CanLand>().currentTrigger.parent.centerPoint.transform.parent = _handler._playerData.transform;
            animator.transform.localPosition = _handler._playerData.GetComponent<CanLand>().currentTrigger.parent.centerPoint.transform.localPosition;
            // The body keeps its x and y angles and takes the cloud's z tilt, with the sign of the
            // cosine of its y angle applied to it.
            animator.transform.rotation = Quaternion.Euler(animator.transform.rotation.eulerAngles.x, animator.transform.rotation.eulerAngles.y, Mathf.Sign(Mathf.Cos (animator.transform.rotation.eulerAngles.y)) * _handler._playerData.GetComponent<CanLand>().currentTrigger.parent.gameObject.transform.rotation.eulerAngles.z);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.transform.localPosition = truePos;
        animator.transform.rotation = trueRot;
        if (_handler._playerData.GetComponent<CanLand>().currentTrigger) {
            _handler._playerData.GetComponent<CanLand>().currentTrigger.parent.centerPoint.transform.parent = _handler._playerData.GetComponent<CanLand>().currentTrigger.parent.transform;
        }
    }
}
