/*
 * Drives the ape friend that rescues the hero. Start points the hero's ApeSave at this animator,
 * connects its hinge to the ape's hand pivot and marks the power-up active. While followGeorge is
 * set, the ape parent tracks the hero. FixedUpdate then runs one-shot steps as their flags are
 * set. Grab detaches the hero's colliders, enables the hinge and picks a landing platform.
 * setGeorgeUp straightens him. Drop releases him over that platform's latch and resumes the swarm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ape_FSM_Handler : MonoBehaviour {
    /// <summary>
    /// Request flags read in FixedUpdate; grabGeorge, setGeorgeUp and dropGeorge clear themselves
    /// after their step runs, while followGeorge is switched off by a grab and back on by a drop.
    /// </summary>
    public bool followGeorge, grabGeorge, setGeorgeUp, dropGeorge;
    public PlayerData george;
    public Transform ApeParent;
    public HingeJoint2D apeHinge;
    public Rigidbody2D handPivot;
    public List<GameObject> Ape_Root = new List<GameObject>();

    /// <summary>
    /// Platform chosen at grab time; Update faces the ape toward its latch, and the drop step
    /// places the hero on that latch.
    /// </summary>
    public Transform targetPlatform;

    // Use this for initialization
    void Start() {
        // Falls back to the game manager's player when no hero is assigned in the inspector.
        if (!george) {
            george = GameManager.Instance._playerState.GetComponent<PlayerData>();
        }
        george.GetComponent<ApeSave>().ape_anim = GetComponent<Animator>();
        apeHinge = george.GetComponent<ApeSave>().apeHinge;
        apeHinge.connectedBody = handPivot;
        george.GetComponent<ApeSave>().active = true;
    }

    // Update is called once per frame
    void Update() {
        if (followGeorge) {
            ApeParent.position = george.transform.position;

            // The infect timer is removed every frame while following, so no infection countdown
            // runs during the rescue.
            PowerTimerManager.Instance.RemoveInfectTimer();
        }

        if (targetPlatform) {
            // A latch to the right of x 0 keeps the ape unrotated, and any other latch turns it
            // 180 degrees around Y so it swings toward that platform.
            if (targetPlatform.GetComponent<Platform>().latchPoint.transform.position.x > 0) {
                ApeParent.rotation = Quaternion.Euler(0, 0, 0);
            } else {
                ApeParent.rotation = Quaternion.Euler(0, 180, 0);
            }
        }
    }

    void FixedUpdate() {
        if (grabGeorge) {
            // Solver iterations are raised only for the grab and the carry, so the hinged hero
            // stays attached; the drop step sets them back to Unity's defaults of 8 and 3.
            Physics2D.velocityIterations = 320;
            Physics2D.positionIterations = 120;
            followGeorge = false;
            //cancel collisions
            george.mainCol.enabled = false;
            george.tCol.enabled = false;
            //activate hinge
            apeHinge.enabled = true;
            //find target platform for a safe landing after grabbing George
            targetPlatform = TerrainGeneration.Instance.ReadyApeSave(GameManager.Instance.bugLineIndicator.position.y);
            // The landing height comes from the bug line indicator, so the platform is picked
            // relative to the swarm's line, not the hero's position.
            grabGeorge = false;
        }
        if (setGeorgeUp) {
            george.rb.rotation = 0;
            george.rb.freezeRotation = true;
            setGeorgeUp = false;
            // The root body is locked upright here, and FixGeorge does the same for the ragdoll
            // parts over the next two physics steps.
            StartCoroutine("FixGeorge");
        }
        if (dropGeorge) {
            if (targetPlatform) {
                george.animator.GetComponent<Player_FSM_Handler>().latchPoint = targetPlatform.GetComponent<Platform>().latchPoint.transform;
            }

            apeHinge.enabled = false;
            george.animator.SetBool("climb", false);
            george.animator.SetBool("land", false);
            george.animator.SetBool("jump", true);
            george.flickForce = Vector2.zero;
            george.mainCol.enabled = true;
            grabGeorge = false;
            setGeorgeUp = false;
            george.GetComponent<HingeJoint2D>().enabled = false;
            // Only x is moved onto the latch point; the hero keeps his current height and zero
            // velocity, then falls in the jump state.
            if (targetPlatform) george.rb.position = new Vector2(targetPlatform.GetComponent<Platform>().latchPoint.transform.position.x, george.transform.position.y);
            george.rb.velocity = Vector2.zero;
            george.animator.SetBool("dead", false);
            george.mainCol.enabled = true;
            followGeorge = true;
            dropGeorge = false;

            //If we're not using magnolia's bug wall, return bugs positions and resume bug infections
            if (!GameManager.Instance._playerState.GetComponent<Magnolia>().executing) {
                // Skipped while Magnolia's bug wall is executing, so the drop does not move or
                // restart the bugs during it.
                InfectedZone.Instance.SetBugsToFollow();
                InfectedZone.Instance.Move();
                InfectedZone.Instance.ResumeInfection();
            }

            Physics2D.velocityIterations = 8;
            Physics2D.positionIterations = 3;
        }
    }

    /// <summary>
    /// Halts the swarm and its infection for the carry; the drop step resumes both unless Magnolia
    /// is executing.
    /// </summary>
    public void GrabGeorge() {
        InfectedZone.Instance.Stop();
        InfectedZone.Instance.StopInfection();
    }

    public void PlaySound(string _soundName) {
        SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, _soundName);
    }

    /// <summary>
    /// Zeroes and freezes rotation on the torso, the head and every limb, waits two fixed updates,
    /// then unfreezes them so the ragdoll settles upright under the root.
    /// </summary>
    IEnumerator FixGeorge() {
        george.torso.rotation = 0;
        george.torso.freezeRotation = true;
        george.head.rotation = 0;
        george.head.freezeRotation = true;
        foreach (Ragdoll_Limbs l in george.limbs) {
            l.GetComponent<Rigidbody2D>().rotation = 0;
            l.GetComponent<Rigidbody2D>().freezeRotation = true;
        }
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        george.torso.freezeRotation = false;
        george.head.freezeRotation = false;
        foreach (Ragdoll_Limbs l in george.limbs) {
            l.GetComponent<Rigidbody2D>().freezeRotation = false;
        }
    }

    /// <summary>
    /// While the player stays Grounded, counts down 2 seconds and logs one debug event if he never
    /// leaves it; exits quietly as soon as the state changes.
    /// </summary>
    IEnumerator ApeSaveErrorAnalytics() {
        float timer = 2f;
        while (george.GetComponent<PlayerStateData>().currentState == PlayerStateData.PlayerState.Grounded) {
            timer -= Time.deltaTime;
            if (timer <= 0f) {
                GameManager.Instance.googleAnalytics.LogEvent("Debug", "Ape didn't drop George", "Friends", 1);
                yield break;
            }
            yield return null;
        }
    }
}
