/*
 * Drives the player's airborne phase from animator callbacks. On entering the in-air sub-state
 * machine it resets flags, may spawn bugs along the predicted arc, plays a jump voice and launches
 * the main body and every ragdoll limb with the stored flick impulse, then zeroes that impulse.
 * Each update pulls the hand IK targets toward magnets or ragdoll hands, counts air time, records
 * one replay snapshot and samples jump position and velocity every replayDelta seconds. On
 * leaving, the body is stopped and made kinematic until the next launch.
 */
using UnityEngine;

public class InAirBehavior : StateMachineBehaviour
{
    private Transform leftIK;
    private Transform rightIK;
    /// <summary>
    /// Seconds since the last entry; it is reset on enter and exit, and after one second it clears
    /// the falling flag.
    /// </summary>
    private float timer = 0;
    private Player_FSM_Handler _handler;
    /// <summary>
    /// Counts up to replayDelta between jumpPos/jumpVel samples; entry sets it to replayDelta, so
    /// the first update samples at once.
    /// </summary>
    private float replayTimer;
    public float replayDelta = 0.3f;
    /// <summary>
    /// Limits the replay snapshot to once per airborne entry, taken after 0.1 s of air time.
    /// </summary>
    private bool replayRecorded;

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        timer += Time.deltaTime;
        Player_FSM_Handler handler = animator.gameObject.GetComponent<Player_FSM_Handler>();
        // Keeps the body upright every frame while airborne.
        handler._playerData.transform.rotation = Quaternion.identity;

        // Each hand aims at the magnet when its bool is set, otherwise at the matching ragdoll
        // hand.
        if (animator.GetBool("leftMagnet"))
        {
            leftIK = handler.magnetPos;
        }
        else
        {
            leftIK = handler.Ragdoll_LH;
        }

        if (animator.GetBool("rightMagnet"))
        {
            rightIK = handler.magnetPos;
        }
        else
        {
            rightIK = handler.Ragdoll_RH;
        }
        if (!handler._ctrl.flip)
        {
            // The target is the source point minus the handle's offset from the IK, so moving the
            // IK there would put the handle on the source; the factor 30*dt, e.g. 0.5 at 60 fps,
            // covers half the remaining gap each frame.
            handler.Left_IK.position = Vector3.Lerp(handler.Left_IK.position, ((leftIK.position) - (handler.Left_IK_Handle.position - handler.Left_IK.position)), 30 * Time.deltaTime);
            handler.Right_IK.position = Vector3.Lerp(handler.Right_IK.position, ((rightIK.position) - (handler.Right_IK_Handle.position - handler.Right_IK.position)), 30 * Time.deltaTime);

            handler.Left_IK.rotation = handler.Ragdoll_LH.rotation;
            handler.Right_IK.rotation = handler.Ragdoll_RH.rotation;
            
        }
        else
        {
            // When flipped, the sources swap sides, so the left IK follows the right source and
            // vice versa; rotations are not copied on this branch.
            handler.Left_IK.position = Vector3.Lerp(handler.Left_IK.position, ((rightIK.position) - (handler.Left_IK_Handle.position - handler.Left_IK.position)), 30 * Time.deltaTime);
            handler.Right_IK.position = Vector3.Lerp(handler.Right_IK.position, ((leftIK.position) - (handler.Right_IK_Handle.position - handler.Right_IK.position)), 30 * Time.deltaTime);
        }


        // A swipe while grabSwing is set requests the swing state.
        if (animator.GetBool("grabSwing"))
        {
            if (InputManager.Instance.isSwipe)
            {
                animator.SetBool("swing", true);
            }
        }

        if (timer>1f)
        {
            animator.SetBool("falling", false);
        }

        handler._playerData.airTime += Time.deltaTime;

        // The snapshot shifts the previous one into replay1 before overwriting replay2, keeping
        // the last two launches; it stores position, velocity, level time, each power-up's count
        // and active flag, and the infected zone state.
        if(handler._playerData.airTime > 0.1f && !replayRecorded)
        {
            replayRecorded = true;
            handler._playerData.replay1 = handler._playerData.replay2;
            handler._playerData.replay2.posx = handler._playerData.transform.position.x;
            handler._playerData.replay2.posy = handler._playerData.transform.position.y;
            handler._playerData.replay2.velx = handler._playerData.rb.velocity.x;
            handler._playerData.replay2.vely = handler._playerData.rb.velocity.y;
            handler._playerData.replay2.airTime = Time.timeSinceLevelLoad;

            handler._playerData.replay2.ointTimer = handler._playerData.GetComponent<Ointment>().timer;
            handler._playerData.replay2.ointBool = handler._playerData.GetComponent<Ointment>().isExecuting;
            handler._playerData.replay2.steelCount = handler._playerData.GetComponent<SteelBoots>().count;
            handler._playerData.replay2.steelBool = handler._playerData.GetComponent<SteelBoots>().isExecuting;
            handler._playerData.replay2.stickyCount = handler._playerData.GetComponent<StickyBoots>().count;
            handler._playerData.replay2.stickyBool = handler._playerData.GetComponent<StickyBoots>().isExecuting;
            handler._playerData.replay2.treeCount = handler._playerData.GetComponent<TreeHugger>().count;
            handler._playerData.replay2.treeBool = handler._playerData.GetComponent<TreeHugger>().isExecuting;
            handler._playerData.replay2.thicketCount = handler._playerData.GetComponent<ThicketShield>().count;
            handler._playerData.replay2.thicketBool = handler._playerData.GetComponent<ThicketShield>().isExecuting;
            handler._playerData.replay2.isSuperBounce = handler._playerData.GetComponent<SuperBounce>().isExecuting;

            handler._playerData.replay2.infectedX = InfectedZone.Instance.transform.position.x;
            handler._playerData.replay2.infectedY = InfectedZone.Instance.transform.position.y;
            handler._playerData.replay2.isGeorgeInfected = InfectedZone.Instance.isGeorgeInfected;
            handler._playerData.replay2.infectedTime = InfectedZone.Instance.infectedTimer;
        }

        replayTimer += Time.deltaTime;

        // With the default 0.3, this refreshes jumpPos and jumpVel about every 0.3 s of air time.
        if (replayTimer >= replayDelta)
        {
            handler.jumpPos = handler._playerData.transform.position;
            handler.jumpVel = handler._playerData.rb.velocity;
            replayTimer = 0;
        }


    }

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        animator.SetBool("landIdle", false);
        animator.SetBool("sweatWipe", false);
        // Re-arms the one-shot replay snapshot for this flight.
        replayRecorded = false;
        _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();
        _handler._playerData.airTime = 0;
        _handler._playerData.transform.rotation = Quaternion.identity;
        // Saved before flickForce is zeroed at the end of this method.
        _handler.lastJumpForce = _handler._playerData.flickForce;

        if (_handler._playerData.dotsOn)
        {
            animator.transform.parent.GetComponent<PullAndRelease>().TurnOffDots();

        }

        if (HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
        {
            _handler._playerData.pullRing.SetActive(false);
        }

        // Bugs are placed along the predicted arc, which reads flickForce, so this must run before
        // the launch clears it.
        if (animator.GetBool("bugSpawn"))
        {
            // For maximumTrajectoryPoints = 30, startIndex is 20 and endIndex is 10, so the loop
            // covers points 9 through 20.
            int startIndex = (int) (_handler._playerData.maximumTrajectoryPoints * 2f / 3f);
            int endIndex = (int) (_handler._playerData.maximumTrajectoryPoints / 3f);

            for (int i = endIndex - 1; i < startIndex + 1; i++)
            {
                Vector3 instantiationPos = (Vector3)IthTrajectoryPoint(i, _handler._playerData) + _handler._playerData.transform.position;

                // A point spawns a bug only within 4.7 units of x = 0 and more than 0.2 above the
                // bug line indicator; each bug is tinted and handed to the terrain generator.
                if (Mathf.Abs(instantiationPos.x) < 4.7f)
                {
                    if (instantiationPos.y > GameManager.Instance.bugLineIndicator.position.y + 0.2f)
                    {
                        GameObject obj = Instantiate(_handler.bug, (Vector3)IthTrajectoryPoint(i, _handler._playerData) + _handler._playerData.transform.position, Quaternion.identity);
                        obj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.magenta;
                        TerrainGeneration.Instance.AddToBlock(obj.transform);
                    }

                }



            }
        }
        

        if(_handler._playerData._state)
            _handler._playerData._state.currentState = PlayerStateData.PlayerState.InAir;

        if(_handler._playerData.characterController)
            _handler._playerData.characterController.unlock = false;

        // Except on the first jump, and unless graphics are locked, the hip object is hidden and
        // every limb sprite is shown.
        if (!_handler.firstTime && !_handler._playerData.graphicSwitchLock)
        {
            _handler._playerData.hip.SetActive(false);
            foreach (Ragdoll_Limbs limb in _handler._playerData.limbs)
            {
                foreach (SpriteRenderer sr in limb.limbSprite)
                {
                    sr.enabled = true;
                }
            }
        }
       

        PlayerData _data = animator.GetComponent<Player_FSM_Handler>()._playerData;

        if(!animator.GetBool("bounceSound"))
        {
            // The voice is chosen by flick strength in thirds of flickForceMaxThreshold; with a
            // threshold of 30, magnitudes below 10 play jump1, below 20 jump2, otherwise jump3. A
            // bounce plays a different line and clears its flag.
            if (_data.flickForce.magnitude < _data.flickForceMaxThreshold / 3)
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "jump1");
            }
            else if (_data.flickForce.magnitude < _data.flickForceMaxThreshold * 2 / 3)
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "jump2");
            }
            else
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "jump3");
            }
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "ragdoll_walla17");
            animator.SetBool("bounceSound", false);
        }



        // All bodies start from rest and non-kinematic, so the impulses below alone set their
        // velocity.
        _handler._playerData.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        foreach (Ragdoll_Limbs limb in _handler._playerData.limbs)
        {
            limb.GetComponent<Rigidbody2D>().isKinematic = false;
            limb.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        _handler._playerData.GetComponent<Rigidbody2D>().isKinematic = false;


        // Each body gets flickForce scaled by its share of totalMass; since an impulse changes
        // velocity by impulse/mass, every body gains the same velocity flickForce/totalMass, the
        // launch velocity IthTrajectoryPoint uses.
        _handler._playerData.GetComponent<Rigidbody2D>().AddForce(animator.GetComponent<Player_FSM_Handler>()._playerData.flickForce * _handler._playerData.GetComponent<Rigidbody2D>().mass / _handler._playerData.totalMass, ForceMode2D.Impulse);
        foreach (Ragdoll_Limbs limb in _handler._playerData.limbs)
        {
            limb.GetComponent<Rigidbody2D>().AddForce(animator.GetComponent<Player_FSM_Handler>()._playerData.flickForce * (limb.GetComponent<Rigidbody2D>().mass / _handler._playerData.totalMass), ForceMode2D.Impulse);
        }
        // Consumes the flick so it is not applied again.
        _handler._playerData.flickForce = Vector2.zero;
        timer = 0;

        _handler.jumpPos = _handler._playerData.transform.position;
        _handler.jumpVel = _handler._playerData.rb.velocity;
        replayTimer = replayDelta;
        _handler.StartCoroutine("ExitGeorge");



    }

    
    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        animator.SetBool("climbSound", false);
        _handler = animator.gameObject.GetComponent<Player_FSM_Handler>();
        
        // In replay, unless bouncing, the pending flick is discarded on exit.
        if(GameManager.Instance.GetState() == GameManager.GameState.Replay && !animator.GetBool("bounce"))
        {
            animator.GetComponent<Player_FSM_Handler>()._playerData.flickForce = Vector2.zero;
        }
        
        _handler._playerData.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // The body stays frozen and kinematic until the next entry launches it again.
        _handler._playerData.GetComponent<Rigidbody2D>().isKinematic = true;
        timer = 0;
    }

    /// <summary>
    /// Returns the offset from the player after i steps of trajectoryDelta, using projectile motion
    /// with the body's gravity scale. The launch velocity comes from the handler's flickForce,
    /// while mass, step and rigidbody come from the _data argument.
    /// </summary>
    public Vector2 IthTrajectoryPoint(int i, PlayerData _data)
    {
        Vector2 direction = (_handler._playerData.flickForce) / (_data.totalMass);
        float timeStep = _data.trajectoryDelta * i;
        float horOffset = direction.x * timeStep;
        float accel = _data.rb.gravityScale * Physics2D.gravity.magnitude;
        // For example, velocity (2, 10), time 1 and accel 9.81 give (2, 5.095).
        float verOffset = direction.y * timeStep - 0.5f * accel * timeStep * timeStep;

        return new Vector2(horOffset, verOffset);
    }
}
