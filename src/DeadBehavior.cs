/*
 * Drives the player's death across a sub-state machine. On entering the sub-machine it logs two
 * analytics events, copies the last jump into replay data, stops power timers and the infection,
 * enables death colliders and resets its own state. Each frame it holds the body still for
 * hugtime, then releases physics once. It raycasts along the velocity to flag a coming hit to the
 * handler, and during a short slow window it fires "deathSeq_1". On exit it restores rotation,
 * disables the death colliders and resumes the infection.
 */
using UnityEngine;

public class DeadBehavior : StateMachineBehaviour
{
    public PhysicsMaterial2D bouncyMat;

    Player_FSM_Handler _handler;
    /// <summary>
    /// True while the body is held at the start of a death. It clears once timer passes hugtime.
    /// </summary>
    bool stuck = true;
    public int maxRagdollPlatform = 5;
    public float torque = 200.0f;
    public float hugtime = 1.0f;
    public int noOfPlatformsHit = 0;
    CanLand _canLand;
    Platform_Triggers lastFramePlatform;
    Platform_Triggers lastPlatform;
    CollisionDetector _dtctr;

    Collider2D raycastCol;
    public LayerMask _mask;
    float t;
    float initT;
    /// <summary>
    /// Time since the last "deathSeq_1" trigger. It is not reset on entry, so it carries over
    /// between deaths.
    /// </summary>
    float impactTimer;
    float timer = 0;
    bool done = false;
    bool aboutToHit;
    bool slowtime;

    /// <summary>
    /// Grows while vertical speed stays under 2 and drops to zero as soon as speed reaches 2 or
    /// more.
    /// </summary>
    float deathStopTimer;
    float anotherTimer;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stuck)
        {
            timer += Time.deltaTime;
            if (timer > hugtime)
            {
                stuck = false;
            }
        }

        if (!stuck)
        {
            if (!done)
            {
                // The done flag makes this run once per death: the rigidbody turns non-kinematic,
                // and initT marks when physics took over.
                _handler._playerData.GetComponent<Rigidbody2D>().isKinematic = false;

                done = true;
                initT = Time.time;
            }
        }
        // Looks ahead along the velocity by sqrt(speed) × 0.3, testing only the _mask layers. A
        // speed of 25 casts 1.5 units; a speed of 4 casts 0.6.
        RaycastHit2D hit = Physics2D.Raycast(animator.transform.position, _handler._playerData.GetComponent<Rigidbody2D>().velocity, Mathf.Sqrt(_handler._playerData.GetComponent<Rigidbody2D>().velocity.magnitude) * 0.3f, _mask);

        //Check if this is in collison with a platform 
        if (hit)
        {
            aboutToHit = true;
            // Passes the hit flag and surface normal to the handler. DeathFallBehavior later turns
            // deathHitNormal into a landing angle.
            _handler.deathHit = true;
            _handler.deathHitNormal = hit.normal;

            Debug.DrawLine(animator.transform.position, animator.transform.position + (Vector3)_handler._playerData.GetComponent<Rigidbody2D>().velocity.normalized * 1, Color.red, Mathf.Sqrt(_handler._playerData.GetComponent<Rigidbody2D>().velocity.magnitude) * 1);
        }
        else
        {
            aboutToHit = false;
            _handler.deathHit = false;
            Debug.DrawLine(animator.transform.position, animator.transform.position + (Vector3)_handler._playerData.GetComponent<Rigidbody2D>().velocity.normalized * 1, Color.green, Mathf.Sqrt(_handler._playerData.GetComponent<Rigidbody2D>().velocity.magnitude) * 1);
        }

        // Slow time starts when a hit lies ahead, physics has been live for over 0.1 s, and the
        // collider is not the one last used for a trigger. Once those stop holding, it lingers for
        // 0.07 s of accumulated time before clearing.
        if (aboutToHit && done && Time.time > initT + 0.1f && hit.collider != raycastCol)
        {
            slowtime = true;
        }
        else if (slowtime)
        {
            t += Time.deltaTime;
            if (t > 0.07f)
            {
                slowtime = false;
                t = 0;
            }
        }



        if (slowtime)
        {
            // Fires the impact animation no more than once every 0.5 s and never twice in a row
            // for the same collider, which raycastCol remembers.
            if (hit && impactTimer > 0.5f && hit.collider != raycastCol)
            {
                impactTimer = 0;
                animator.SetTrigger("deathSeq_1");
                raycastCol = hit.collider;
            }
        }

        impactTimer += Time.deltaTime;
        anotherTimer += Time.deltaTime;

        if (Mathf.Abs(_handler._playerData.rb.velocity.y) < 2.0f)
        {
            deathStopTimer += Time.deltaTime;
        }
        else
        {
            deathStopTimer = 0.0f;
        }
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        // Runs once per death as the dead sub-machine is entered. The time of death is measured
        // from level load.
        GameManager.Instance._playerState.GetComponent<PlayerData>().timeOfDeath = Time.timeSinceLevelLoad;
        GameManager.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
		                                              .SetEventCategory("Game")
		                                              .SetEventAction("Die")
		                                              .SetEventLabel(LevelManager.Instance.currentArt.ToString())
		                                              .SetEventValue((long)GameManager.Instance.BestHieghtAttained)
		                                              .SetCustomDimension(4, GameManager.Instance.timeMode.ToString()));

        // Buckets the lifetime bug total for the second event: 0 gives "0", 350 gives "101-500",
        // exactly 10000 gives "5001-10000" and 10001 gives "10000+".
        var bugs = (int)GameManager.Instance.TotalBugs;
        string bugRange = string.Empty;
        if (bugs == 0)
        {
            bugRange = "0";
        }
        else if (bugs <= 100)
        {
            bugRange = "1-100";
        }
        else if (bugs <= 500)
        {
            bugRange = "101-500";
        }
        else if (bugs <= 2000)
        {
            bugRange = "501-2000";
        }
        else if (bugs <= 5000)
        {
            bugRange = "2001-5000";
        }
        else if (bugs <= 10000)
        {
            bugRange = "5001-10000";
        }
        else
        {
            bugRange = "10000+";
        }

        GameManager.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("Game")
        .SetEventAction("Bugs Collected")
        .SetEventLabel("Die")
        .SetEventValue((long)GameManager.Instance.bugsCollected)
        .SetCustomDimension(6, GameManager.Instance.TotalBugs.ToString())
        .SetCustomDimension(7, bugRange));
        // Frees the torso to rotate and switches the camera to attached mode for the death.
        animator.GetComponent<Player_FSM_Handler>()._playerData.torso.freezeRotation = false;
        CameraSystem.Instance.SetMode(CameraSystem.CameraMode.Attached);

        _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();
        // Jump position and velocity come from the values GroundedBehavior stored as the last jump
        // at the previous landing.
        _handler._playerData.replayStartPos = _handler.lastJumpPos;
        _handler._playerData.replayStartVel = _handler.lastJumpVel;
        _handler._playerData.playerInput = _handler.lastFlicked;
        _handler._playerData.playerFlickForce = _handler.lastForce;
        _handler._playerData.timeTillplayerInput = _handler.lastForceTime;
        _handler._playerData._state.currentState = PlayerStateData.PlayerState.Dead;

        // Power timers, the infection countdown and the infected zone stop here;
        // OnStateMachineExit resumes the infection.
        PowerTimerManager.Instance.RemoveInfectTimer();
        PowerTimerManager.Instance.ClearTimers();
        HUDManager.Instance.PlayerDied();

        InfectedZone.Instance.Stop();
        InfectedZone.Instance.RemoveCountdown();
        // These fields still hold values from any earlier death, so the hug timer, release flag,
        // hit count and last triggered collider are reset before the sequence runs.
        timer = 0;
        stuck = true;
        done = false;
        _canLand = _handler._playerData.GetComponent<CanLand>();
        noOfPlatformsHit = 0;
        raycastCol = null;
        _dtctr = _handler._playerData.GetComponent<CollisionDetector>();

        // Enables every death collider on the player; OnStateMachineExit disables them again.
        foreach (var col in _handler._playerData.deathCol)
        {
            col.enabled = true;
        }

        initT = Time.time;

        // A body that is almost still, with speed under 0.1, is flagged to the handler through
        // deathImpulse.
        if (_handler._playerData.rb.velocity.magnitude < 0.1f)
        {
            _handler.deathImpulse = true;
        }

        deathStopTimer = 0;
        anotherTimer = 0;
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        // Returns the player upright and clears the hug and release state so the next death starts
        // from the held pose.
        _handler._playerData.transform.rotation = Quaternion.identity;
        timer = 0;
        stuck = true;
        done = false;
        foreach (var col in _handler._playerData.deathCol)
        {
            col.enabled = false;
        }
        _handler._playerData.transform.rotation = Quaternion.identity;
        deathStopTimer = 0;
        anotherTimer = 0;
        InfectedZone.Instance.ResumeInfection();
    }
}
