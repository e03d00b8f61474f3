/*
 * Runs the hero's side of the ape rescue. On entry it stops jumping and latching, starts the ape's
 * swing-in, and turns off the death colliders and infection. On exit it turns infection back on,
 * locks body rotation and re-enables the main collider.
 */
using UnityEngine;

public class ApeSaveBehavior : StateMachineBehaviour {
    private Player_FSM_Handler _handler;
    bool outOfScene, resetting;
    Rigidbody2D rb;

    public float exitSpeed = 1f;
    public float entrySpeed = 1f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        //reset state
        outOfScene = false;
        resetting = false;

        //initialise vars
        animator.SetBool("jumpReady", false);
        // Clearing jumpReady, jump and both latch flags stops the hero from jumping or heading for
        // a latch while the ape carries him.
        animator.SetBool("jump", false);
        _handler = animator.GetComponent<Player_FSM_Handler>();
        _handler.snapToLatch = false;
        _handler.moveToLatch = false;
        _handler._playerData.GetComponent<ApeSave>().ape_anim.SetBool("ApeSwingIn", true);
        foreach (Collider2D col in _handler._playerData.deathCol)
            col.enabled = false;

        //Set moveable hitboxes
        _handler._playerData.mainCol.enabled = true;
        _handler._playerData.tCol.enabled = true;

        _handler._playerData.GetComponent<CanBeInfected>().enabled = false;
        InfectedZone.Instance.infectedTimer = InfectedZone.Instance.infectedDuration;
    }

    // OnStateUpdate is called while George is mid animation
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Repeated every frame, so a death collider turned on elsewhere during the rescue is
        // switched off again while this state runs.
        foreach (Collider2D col in _handler._playerData.deathCol)
            col.enabled = false;
    }

    // OnStateExit is called when George stops the animation
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        //reset state
        outOfScene = false;
        resetting = false;

        _handler._playerData.GetComponent<CanBeInfected>().enabled = true;
        InfectedZone.Instance.infectedTimer = InfectedZone.Instance.infectedDuration;

        // Put George Upright
        _handler._playerData.rb.freezeRotation = true;
        _handler._playerData.mainCol.enabled = true;
    }
}
