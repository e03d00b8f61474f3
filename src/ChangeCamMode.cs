/*
 * On state entry, moves the camera system to x 0, y 1, keeping its depth.
 */
using UnityEngine;

public class ChangeCamMode : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        CameraSystem.Instance.transform.position = new Vector3(0, 1, CameraSystem.Instance.transform.position.z);
    }
}
