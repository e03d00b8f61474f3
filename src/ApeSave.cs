/*
 * Friend power-up that copies its active flag into the hero's ApeSave animator bool every frame.
 */
using UnityEngine;

public class ApeSave : FriendPowerUp {
    public Animator ape_anim;
    public HingeJoint2D apeHinge;

    protected override void Start() {
        base.Start();
    }

    // Update is called once per frame
    void Update() {
        george.animator.SetBool("ApeSave", active);
    }
}
