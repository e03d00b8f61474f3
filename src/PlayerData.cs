/*
 * Holds the player character's tuning values and references to its body parts, and runs the
 * per-frame behaviour around them. That behaviour covers replaying a recorded flick, capping fall
 * speed, keeping the body inside a horizontal band, placing the aiming dots, resetting the
 * character after a run, spawning friends and swapping costume sprites. Awake sums the masses that
 * turn flickForce into a launch velocity, and Start builds the dot objects; ShowDots depends on
 * both. flickForce is the shared value: the replay branch and other components write it, ShowDots
 * reads it every fixed step, and the reset coroutine clears it and later seeds it. Reset steps
 * through timed and fixed-update waits, making limbs kinematic, rebinding the ground trigger and
 * restoring animator flags, then re-enables control once the state reads Grounded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// Collects information from the player prefab and use them in other scripts 
/// </summary>
public class PlayerData : MonoBehaviour
{
// -- FIELDS 
    // Game State
    [HideInInspector]
    public PlayerStateData       _state;
	
    // Character Controls
    public Controller       characterController;
    public float            jumpSpeedMultiplier;
    public float            swingSpeedMultiplier;
    [HideInInspector]
    public float            bugSlowdownMultiplier = 1.0f;
    public float            maxThresholdMultiplier = 1.0f;
    /// <summary>
    /// Read once, in Start: it creates this many minus one dots plus the arrow, so 10 gives 9 dots
    /// and 1 arrow.
    /// </summary>
    public float            numberOfTrajectoryPoints = 10;
    public float            maximumTrajectoryPoints = 15;
    /// <summary>
    /// Time step in seconds between samples in IthTrajectoryPoint; sample i sits at trajectoryDelta
    /// × i.
    /// </summary>
    public float            trajectoryDelta = 0.3f;
    /// <summary>
    /// Only its magnitude matters: Update compares the vertical velocity against -terminalVelocity
    /// to switch gravity off.
    /// </summary>
    public float            terminalVelocity = 20f;
    public float            globalGravityScale = 3.0f;
    public Vector2          globalGravity = new Vector2 (0, -9.81f);
    
    // Character Graphics
    public Animator         animator;
    public GameObject       hip;
    public GameObject       ragdoll;
    public Rigidbody2D      torso;
    public Rigidbody2D      head;
    public List<SpriteRenderer> costumeHead = new List<SpriteRenderer>();
    public List<SpriteRenderer> costumeBody = new List<SpriteRenderer>();
    public List<SpriteRenderer> hairSprite = new List<SpriteRenderer>();
    public List<GameObject> buggyShep = new List<GameObject>();
    /// <summary>
    /// Filled in Start from hairSprite in the same order, so EquipGeorge can restore hair by index
    /// when a head costume is removed.
    /// </summary>
    public List<Sprite> origHairSprite = new List<Sprite>();

    // Flick Control
    public float            flickForceThreshold;
    public float            flickForceMaxThreshold;
    /// <summary>
    /// Launch impulse; divided by totalMass it gives the launch velocity used for the dots and
    /// trajectory samples.
    /// </summary>
    public Vector2          flickForce;
    public Rigidbody2D      rb;
    private Vector2         lastvel;
    public Player_FSM_Handler animHandler;
    /// <summary>
    /// Body mass plus the masses of limbs that were active during Awake.
    /// </summary>
    public float            totalMass;
    public Vector2          centerOfMass;
    public GameObject       pullRing;

    // Trajectory Dots
    public List<Vector2>    trajectoryPoints = new List<Vector2>();
    /// <summary>
    /// Dots in path order with the arrow always last; ShowDots treats index Count-1 as the arrow.
    /// </summary>
    private List<GameObject>trajectoryDots = new List<GameObject>();

    // Bound Colliders
    public Collider2D           mainCol;
    public Collider2D           tCol;

    // Replays
    public Vector2              replayStartPos;
    public Vector2              replayStartVel;
    public float                timeTillplayerInput;
    public Vector2              playerFlickForce;
    public bool                 playerInput = false;


    // Dynamic Variables
    [HideInInspector]
    public bool                 dotsOn = false;
    /// <summary>
    /// rb.gravityScale × Physics2D.gravity.y from Awake, so negative when gravity points down;
    /// ShowDots adds 0.5·g·t² and GetTimeOfFlight negates it for that reason.
    /// </summary>
    public float                gravityScale;


    // Dot Color
    public GameObject           dot;
    public GameObject           arrow;
    public Color                dayColor;
    public Color                nightColor;
    /// <summary>
    /// Chosen by SetTrajectoryColor and used as the base colour whenever dot colours are rewritten.
    /// </summary>
    private Color               currentColor;

    // Limbs
    public List<Ragdoll_Limbs>  limbs = new List<Ragdoll_Limbs>();
    public List<Collider2D>     deathCol = new List<Collider2D>();

    // Smile
    public SpriteRenderer       jawRender;
    public SpriteRenderer       jawRender2;
    public Sprite               achievementSmile;
    public Sprite               normalSmile;
    public bool                 smiling = false;

    // Reset
    public float                deathTimer = 0;
    /// <summary>
    /// Set at the start of reset and cleared only when reset sees the character grounded again.
    /// </summary>
    public bool                 graphicSwitchLock = false;
    /// <summary>
    /// Makes the replay branch in Update apply the recorded flick, or the web impulse, at most once
    /// per instance.
    /// </summary>
    private bool                replayFlickDone = false;

    // George Duplication
    public bool                 doubleGeorge = false;
    public Transform            george_root;
    public Animator             shieldBoomp;
    public List<GameObject>     spawnedFriends = new List<GameObject>();

    // Timing the Flick
    public float                airTime;

    // Replay data
    public GeorgeReplayData     replay1;
    public GeorgeReplayData     replay2;
    public PlayerInputReplayData inputReplay;

    // Landable Triggers
    public bool                 exitedLandableTrigger;

    // Georges signature power
    public Vector2              accelaration;
    /// <summary>
    /// Previous frame's velocity, kept for the acceleration estimate in Update.
    /// </summary>
    private Vector2             lastVelocity;

// -- AUDIO
    public AudioSource          myAudioSource;
    /// <summary>
    /// Seconds spent off the ground after a reset has finished; Update forces a landing past 3 and
    /// zeroes it when Grounded or Dead.
    /// </summary>
    private float               forceLandTimer = 0f;
    
    /// <summary>
    /// True while a bite sound is in its cool-down window, blocking repeats.
    /// </summary>
    public bool                 playingGeorgeBite;
    public float                timeOfDeath;

    public bool                 slideSoundOn = false;

// -- Level Editor Functions
    
    public void ChangeJumpSpeed(float f)
    {
        jumpSpeedMultiplier = f;
    }

    public void ChangeMinForce(float f)
    {
        flickForceThreshold = f;
    }

    public void ChangeMaxForce(float f)
    {
        flickForceMaxThreshold = f;
    }

    public void ChangeDelta(float f)
    {
        trajectoryDelta = f;
    }

    public void ChangeNoOfPoints(float f)
    {
        // The float is truncated, so 7.9 becomes 7; Start builds the dot objects from this count.
        numberOfTrajectoryPoints = (int)f;
    }

    #region monoBehaviourCalls
    void Awake ()
    {
        // The body's Rigidbody2D must exist before the mass sum and gravityScale below read it.
        rb = GetComponent<Rigidbody2D>();

        // Evaluate total mass of character
        totalMass = rb.mass;
        foreach (Ragdoll_Limbs l in limbs)
        {
            // Inactive limbs are left out, so the launch velocity derived from totalMass only
            // counts parts that are switched on at Awake.
            if(l.gameObject.activeSelf == true)
            {
                totalMass = totalMass + l.GetComponent<Rigidbody2D>().mass;
            }
        }

        // Example: rb.gravityScale 3 and gravity.y -9.81 give -29.43.
        gravityScale = rb.gravityScale * Physics2D.gravity.y;

        if(GameManager.Instance.GetState() == GameManager.GameState.Replay)
        {
            // In replay the hip is switched on from the outset.
            hip.SetActive(true);
        }

        george_root = GameObject.Find("George_Root").transform;
    }

    void Start ()
    {
        Debug.Log(Application.persistentDataPath);
        _state = GetComponent<PlayerStateData>();
        characterController = GetComponent<Controller>();

        // Create trajectory dots and store them in list
        for (int i = 0; i < numberOfTrajectoryPoints - 1; i++)
        {
            // Each dot starts hidden, under this transform, and stays hidden until ActivateDots
            // runs.
            GameObject t_CurtrajectoryDot = Instantiate(dot,Vector3.zero,Quaternion.identity);
            t_CurtrajectoryDot.GetComponent<SpriteRenderer>().enabled = false;
            trajectoryDots.Add(t_CurtrajectoryDot);
            t_CurtrajectoryDot.transform.parent = (this.transform);
        }
        // The arrow is added last, which is what puts it at the end of trajectoryDots.
        GameObject arrowTrajectory = Instantiate(arrow, Vector3.zero, Quaternion.identity);
        arrowTrajectory.GetComponent<SpriteRenderer>().enabled = false;
        trajectoryDots.Add(arrowTrajectory);

        arrowTrajectory.transform.parent = (this.transform);

        // Set color of trajectory
        SetTrajectoryColor(GameManager.Instance.timeMode);
        // The FSM handler sits on the animator's object; reset and the force-landing timer write
        // its latchPoint.
        animHandler = animator.GetComponent<Player_FSM_Handler>();
        // Zeroing the centre of mass puts it at the body's origin.
        rb.centerOfMass = Vector2.zero;
        // Hair sprites are captured before EquipGeorge runs, because a head costume replaces them
        // with null.
        for (int i = 0; i < hairSprite.Count; i++) origHairSprite.Add(hairSprite[i].sprite);
        EquipGeorge(PowerUpManager.Instance.Skin.Head, ShopItem.ItemSlot.Head);
        EquipGeorge(PowerUpManager.Instance.Skin.Body, ShopItem.ItemSlot.Body);

        myAudioSource = GetComponent<AudioSource>();

        // The pull ring is hidden during replay HUD; Update repeats this each frame.
        if(HUDManager.Instance.GetState() == HUDManager.HUDState.Replay) { pullRing.SetActive(false); }

        animator.enabled = true;
    }

// -- UPDATE
    void Update ()
    {
        if(HUDManager.Instance.GetState() == HUDManager.HUDState.Replay) { pullRing.SetActive(false); }

        lastvel = rb.velocity;

        // IF IN REPLAY THEN APPLY THE FLICK FORCE AT THE RIGHT TIME
        if(GameManager.Instance.isReplay())
        {
            // Both branches set replayFlickDone, so this block does its work once.
            if(!replayFlickDone)
            {
                if(!GameManager.Instance.WebVersion)
                {
                    // A flick recorded before the stored air time has passed is not replayed on
                    // this path.
                    if (ReplayManager.Instance.CurrentReplay._inputReplayData.flickTime > ReplayManager.Instance.CurrentReplay._georgeReplayData.airTime)
                    {
                        // Example: flickTime 5 and airTime 2 apply the recorded force once 3
                        // seconds have passed since the level loaded.
                        if(Time.timeSinceLevelLoad >= ReplayManager.Instance.CurrentReplay._inputReplayData.flickTime - ReplayManager.Instance.CurrentReplay._georgeReplayData.airTime)
                        {
                            flickForce = new Vector2(ReplayManager.Instance.CurrentReplay._inputReplayData.flickx, ReplayManager.Instance.CurrentReplay._inputReplayData.flicky);

                            animator.SetBool("jumpReady",true);
                            replayFlickDone = true;
                        } 
                    }
                }
                else
                {
                    // On the web path, the impulse waits until the player is Dead.
                    if(_state.currentState == PlayerStateData.PlayerState.Dead)
                    {
                        // Impulse = totalMass × stored velocity, so the whole body ends up with
                        // roughly that velocity.
                        rb.AddForce(totalMass * ReplayManager.Instance.WebReplay.Velocity, ForceMode2D.Impulse);
                        replayFlickDone = true;
                    }
                }
            }

            if(!GameManager.Instance.WebVersion)
            {
                // Dead is set 0.5 s after the recorded death time, offset by the same air time as
                // the flick.
                if(Time.timeSinceLevelLoad > 0.5f +ReplayManager.Instance.CurrentReplay.deathTime-ReplayManager.Instance.CurrentReplay._georgeReplayData.airTime)
                {
                    animator.SetBool("dead",true);
                }
            }
        }

        // Example with terminalVelocity 20: at vy -25 gravity is off and the fall stops speeding
        // up; at -15 body and limbs return to gravity scale 3.
        if(rb.velocity.y < -terminalVelocity)
        {
            rb.gravityScale = 0;
            foreach(Ragdoll_Limbs l in limbs)
            {
                l.GetComponent<Rigidbody2D>().gravityScale = 0;
            }
        }
        else
        {
            rb.gravityScale = 3;
            foreach(Ragdoll_Limbs l in limbs)
            {
                l.GetComponent<Rigidbody2D>().gravityScale = 3;
            }
        }

        // deathTimer counts seconds since death and drops back to zero as soon as the state
        // changes.
        if (_state.currentState == PlayerStateData.PlayerState.Dead)
        {
            deathTimer += Time.deltaTime;
        }
        else
        {
            deathTimer = 0.0f;
        }
        // While doubleGeorge is set, every limb sprite and the hip are forced visible each frame.
        if (doubleGeorge)
        {
            foreach(Ragdoll_Limbs l in limbs)
            {
                foreach(SpriteRenderer s in l.limbSprite)
                {
                    s.enabled = true;
                }
            }
            hip.SetActive(true);
        }

        // Finite-difference acceleration over one frame: a velocity change of (0,-0.5) in 0.02 s
        // gives (0,-25).
        accelaration = (rb.velocity - lastVelocity) / Time.deltaTime;
        lastVelocity = rb.velocity;

        // Only runs after reset has finished and outside Replay: an airborne spell longer than 3 s
        // latches the character to the ground and clears jump on each later frame.
        if(GameManager.Instance.replayCoroutineDone && _state.currentState != PlayerStateData.PlayerState.Grounded)
        {
            if(GameManager.Instance.GetState() != GameManager.GameState.Replay)
            {
                forceLandTimer += Time.deltaTime;
                if(forceLandTimer > 3)
                {
                    animHandler.latchPoint = GameManager.Instance.groundLatch;
                    animator.SetBool("jump",false);
                }
            }
        }
        // Landing or dying restarts the force-landing count.
        if (_state.currentState == PlayerStateData.PlayerState.Grounded || _state.currentState == PlayerStateData.PlayerState.Dead) forceLandTimer = 0;

        // Any nonzero flick hides the pull ring.
        if (flickForce.magnitude > 0f) pullRing.SetActive(false);
    }

    void FixedUpdate() 
    {
        // Beyond |x| = 5 a dead body is always pushed back and snapped to ±4.5.
        if(Mathf.Abs(this.transform.position.x) > 5 && _state.currentState == PlayerStateData.PlayerState.Dead)
        {
            rb.AddForce(-Vector2.right * rb.velocity.x * 1000f);
            rb.position = new Vector2(Mathf.Sign(this.transform.position.x) * 4.5f,this.transform.position.y);
        }
        if(Mathf.Abs(this.transform.position.x) > 5 && _state.currentState != PlayerStateData.PlayerState.Dead)
        {
            // A live body is corrected only when it moves outward: at x 5.2, vx 1 the product is
            // positive and it snaps to 4.5; at vx -1 it is left to come back.
            if(rb.velocity.x * this.transform.position.x > 0)
            {
                rb.AddForce(-Vector2.right * rb.velocity.x * 1000f);
                rb.position = new Vector2(Mathf.Sign(this.transform.position.x) * 4.5f,this.transform.position.y);
            }
        }
    }
    
    /// <summary>
    /// Returns the offset from the launch point at time trajectoryDelta × i. Example: flickForce
    /// (10,20), totalMass 2, delta 0.3, i 2 gives velocity (5,10), t 0.6, x 3, y 6 − 0.18·g.
    /// </summary>
    public Vector2 IthTrajectoryPoint(int i)
    {
        Vector2 t_Velocity = ( flickForce / totalMass);
        float   t_Time     = trajectoryDelta * i;
        float   t_PosX     = t_Velocity.x * t_Time;
        // Reads the body's current gravity scale, so the result changes while Update has gravity
        // switched off.
        float   t_gravityScale = rb.gravityScale * Physics2D.gravity.magnitude;
        float   t_PosY     = t_Velocity.y * t_Time - 0.5f * t_gravityScale * t_Time * t_Time;

        return new Vector2(t_PosX,t_PosY);
    }

    #endregion

    #region TrajectoryCalls

    /// <summary>
    /// Red spheres mark stored trajectory samples only while grounded; a blue cube marks the body's
    /// world centre of mass.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (trajectoryPoints.Count > 0 && _state.currentState == PlayerStateData.PlayerState.Grounded)
        {
        for (int i = 0; i < numberOfTrajectoryPoints; i++)
            {
                Gizmos.DrawSphere( transform.position + new Vector3(trajectoryPoints[i].x, trajectoryPoints[i].y, 0),0.1f);
            }
        }
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(GetComponent<Rigidbody2D>().worldCenterOfMass, new Vector3(0.2f,0.2f,0.2f));
    }
    
    /// <Summary>
    /// SETS COLOR OF THE TRAJECTORY DOTS
    /// </Summary>
    public void SetTrajectoryColor(GameManager.TimeMode t_Time)
    {
        // Day selects dayColor and any other mode selects nightColor; existing dots keep their
        // colour until ColorDots or reset rewrites it.
        if (t_Time == GameManager.TimeMode.Day)
        {
            currentColor = dayColor;
        }
        else
        {
            currentColor = nightColor;
        }
    }

    /// <summary>
    /// Runs without end once started and wakes on every fixed step. Dots show only while flickForce
    /// exceeds flickForceThreshold and the player is neither InAir nor Dead.
    /// </summary>
    public IEnumerator ShowDots()
    {
        // Alpha comes from the height at the moment the coroutine starts; it is not recomputed
        // inside the loop.
        ColorDots();

        if(flickForce.magnitude > flickForceThreshold && _state.currentState != PlayerStateData.PlayerState.InAir 
        && _state.currentState != PlayerStateData.PlayerState.Dead)
        {
            dotsOn = true;
            ActivateDots();
        }
        else
        {
            dotsOn = false;
            DeactivateDots();
        }

        // Activate and Deactivate run only when the visibility condition changes, not every step.
        while(true)
        {

            if(flickForce.magnitude > flickForceThreshold && _state.currentState != PlayerStateData.PlayerState.InAir 
            && _state.currentState != PlayerStateData.PlayerState.Dead)
            {
                if(!dotsOn)
                {
                    dotsOn = true;
                    ActivateDots();
                }
            }
            else
            {
                if(dotsOn)
                {
                    dotsOn = false;
                    DeactivateDots();
                }
            }

            if(dotsOn == true)
            {
                // Flight time to return to launch height, cut to 75%. Example: vy 14.715 and
                // gravityScale -29.43 give 1.0 s, then 0.75 s.
                float timeOfTrajectory  = GetTimeOfFlight(flickForce.y /(totalMass * 1.0f));
                timeOfTrajectory *= 0.75f;

                Vector2 vel = (flickForce / (totalMass * 1.0f));
                float t = 0;
                float xPos = 0;
                float yPos = 0;

                for(int i = 0; i < trajectoryDots.Count;i++)
                {
                    // Samples spread evenly over [0, timeOfTrajectory): with 10 entries, i 9 is
                    // the arrow at 0.675 s.
                    t = timeOfTrajectory * ( (float) i / (float)(trajectoryDots.Count));
                    xPos = rb.worldCenterOfMass.x + vel.x * t;
                    yPos = rb.worldCenterOfMass.y + vel.y * t + 0.5f * gravityScale * t * t;
                    trajectoryDots[i].transform.position = new Vector2(xPos,yPos);
                }

                t = timeOfTrajectory;
                xPos = rb.worldCenterOfMass.x + vel.x * t;
                yPos = rb.worldCenterOfMass.y + vel.y * t + 0.5f * gravityScale * t * t;

                Vector3 m_target = new Vector3(xPos,yPos,0);
                // The arrow's up axis is turned to point from the 0.75-flight end point back
                // toward the arrow.
                Vector3 m_dir = -(m_target - trajectoryDots[trajectoryDots.Count-1].transform.position).normalized;
                trajectoryDots[trajectoryDots.Count-1].transform.rotation = Quaternion.LookRotation(Vector3.forward,m_dir);
            }
            // Waiting for the fixed step keeps the dots in step with physics updates.
            yield return new WaitForFixedUpdate();
        }
    }

    //y = vt + 0.5 at^2
    public float GetTimeOfFlight(float yV0)
    {
        // From 0 = v·t + 0.5·g·t², t = 2v/(-g); gravityScale is negative, so the result is
        // positive for upward launches.
        return (2.0f * yV0 / -gravityScale);
    }
    
    public void ColorDots()
    {
        // The reference height is the Hard level's maximum height.
        float maxHeight = TerrainGeneration.Instance.levelDifficulty.difficultyLevels[(int)LevelDifficulty.Difficulty.Hard].maxLevelHeight;
        float dotAlpha = 0;
        
        // Relies on the enum's ordering, so any difficulty at or below Hard fades with height.
        if (TerrainGeneration.Instance.currentDifficulty <= LevelDifficulty.Difficulty.Hard)
        {
            // Alpha falls from 1 at y 0 to 0.5 when the scaled height equals maxHeight, and keeps
            // falling above it.
            dotAlpha = 1 - 0.5f * (transform.position.y * (GameManager.Instance.heightPerWorldUnit / 30f) / maxHeight);
        }
        else
        {
            dotAlpha = 0.5f;
        }
        for (int i = trajectoryDots.Count - 1; i >= 0; i--)
        {
            Color t_DotColor = currentColor;
            t_DotColor.a = dotAlpha;
            trajectoryDots[i].GetComponent<SpriteRenderer>().color = t_DotColor;
        }
    }

    public void ActivateDots()
    {
        for (int i = 0; i < trajectoryDots.Count; i++)
        {
            trajectoryDots[i].GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    public void DeactivateDots()
    {
        for (int i = 0; i < trajectoryDots.Count; i++)
        {
            trajectoryDots[i].GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    #endregion

    #region ExpressionsCalls
    /// <summary>
    /// A celebration already running is not restarted.
    /// </summary>
    public void Smile()
    {
        if (!smiling)
        {
            StartCoroutine("AchievementCelebration");
        }
    }

    /// <summary>
    /// Swaps both jaw sprites to the achievement smile for 2 seconds, then back.
    /// </summary>
    public IEnumerator AchievementCelebration()
    {
        smiling = true;
        jawRender.sprite = achievementSmile;
        jawRender2.sprite = achievementSmile;
        yield return new WaitForSeconds(2f);
        smiling = false;
        jawRender.sprite = normalSmile;
        jawRender2.sprite = normalSmile;
        yield break;
    }
    #endregion

    #region Reset

    public void ResetGeorge()
    {
        StartCoroutine("reset");
    }

    private IEnumerator reset()
    {

        // For resetting all currently active power ups, so the UI buttons refresh
        foreach (FriendPowerUp m_pwr in GetComponents<FriendPowerUp>()) if (m_pwr.active) { m_pwr.active = false; PowerUpManager.Instance.ClearActiveTemps(); }

        // Raised solver iterations hold while the ragdoll is rebuilt; the end of reset sets them
        // to 8 and 3.
        Physics2D.velocityIterations = 320;
        Physics2D.positionIterations = 120;

        GetComponent<CollisionDetector>().firstSoundPlayed = false;

        InfectedZone.Instance.Reset();
        
        // Invincibility(true) sets the animator's notInvincible to false; ResetInvincibility later
        // lets PlayerStateData turn it back on once grounded.
        _state.Invincibility(true);
        _state.resetting = true;
        graphicSwitchLock = true;

        // The main collider and hip are off while the body is moved, and the jump flag keeps the
        // animator out of ground states.
        mainCol.enabled = false;
        hip.SetActive(false);
        animator.SetBool("jump",true);
        // reset all current animations
        animator.SetBool("tree",false);
        animator.SetBool("vine",false);
        // The half-second wait runs before any limb is hidden or frozen.
        yield return new WaitForSeconds(0.5f);
        foreach(Ragdoll_Limbs l in limbs)
        {
            foreach(SpriteRenderer s in l.limbSprite)
            {
                s.enabled = false;
            }
        }
        
        jawRender.sprite = normalSmile;
        jawRender2.sprite = normalSmile;

        // Clearing the flick and disabling PullAndRelease hides the dots via ShowDots.
        flickForce = Vector2.zero;
        GetComponent<PullAndRelease>().enabled = false;

        foreach(Ragdoll_Limbs l in limbs)
        {
            // Limbs become kinematic with colliders off and zero velocity so they stop being
            // simulated during the rebuild.
            l.GetComponent<Rigidbody2D>().isKinematic = true;
            l.GetComponent<Collider2D>().enabled = false;
            l.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        animHandler.latchPoint = GameManager.Instance.groundLatch;
        rb.isKinematic = true;

        yield return new WaitForFixedUpdate();
        hip.SetActive(false);
        // The ground trigger is pointed at this character's CanLand, and that agent back at the
        // trigger, so both sides agree it is on the ground.
        GameManager.Instance.groundTrigger.currentAgent = GetComponent<CanLand>();
        GameManager.Instance.groundTrigger.currentGameObject = this.gameObject;
        GameManager.Instance.groundTrigger.currentAgent.currentTrigger = GameManager.Instance.groundTrigger;
        // A dead body gets extra clearing: both colliders off, rotation reset and frozen, then one
        // more fixed step.
        if(_state.currentState == PlayerStateData.PlayerState.Dead)
        {
            rb.velocity = Vector2.zero;
            mainCol.enabled = false;
            tCol.enabled = false;
            transform.rotation = Quaternion.identity;
            rb.freezeRotation = true;
            yield return new WaitForFixedUpdate();
            hip.SetActive(false);
        }
        // Torso and head are zeroed and frozen; the head is released again a few steps later while
        // the torso stays frozen.
        torso.rotation = 0;
        head.rotation = 0;
        torso.freezeRotation = true;
        head.freezeRotation = true;

        yield return new WaitForFixedUpdate();
        hip.SetActive(false);
        animHandler.latchPoint = GameManager.Instance.groundLatch;
        GameManager.Instance.groundTrigger.currentAgent = GetComponent<CanLand>();
        GameManager.Instance.groundTrigger.currentGameObject = this.gameObject;
        GameManager.Instance.groundTrigger.currentAgent.currentTrigger = GameManager.Instance.groundTrigger;
        // The animator flags are set to a plain landing: land true, every movement and death flag
        // false.
        animator.SetBool("vine",false);
        animator.SetBool("tree",false);
        animator.SetBool("land",true);
        animator.SetBool("climb",false);
        animator.SetBool("jump",false);
        animator.SetBool("dead",false);
        hip.SetActive(false);

        head.freezeRotation = false;

        mainCol.enabled = true;
        yield return new WaitForFixedUpdate();
        hip.SetActive(false);
        // Limbs return to dynamic simulation with zero velocity but stay hidden until the hip is
        // shown again.
        foreach(Ragdoll_Limbs l in limbs)
        {
            l.GetComponent<Rigidbody2D>().isKinematic = false;
            l.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            foreach(SpriteRenderer s in l.limbSprite)
            {
                s.enabled = false;
            }
        }

        yield return new WaitForFixedUpdate();
        rb.isKinematic = true;
        // Only x is reset to 0; height and depth are kept.
        transform.position = new Vector3(0,transform.position.y,transform.position.z);
        torso.GetComponent<Rigidbody2D>().rotation = 0;

        jawRender.sprite = normalSmile;
        jawRender2.sprite = normalSmile;
        hip.SetActive(false);
        // Time scale is forced back to 1 here.
        Time.timeScale = 1;
        _state.resetting = false;
        deathTimer = 0.0f;

        // Reseting limb IK positions
        Player_FSM_Handler _handler = animator.GetComponent<Player_FSM_Handler>();
        // Foot IK targets return to the local poses stored on the handler.
        _handler.L_Left_IK.localPosition = _handler.LlIK;
        _handler.L_Right_IK.localPosition = _handler.RlIK;
        _handler.L_Left_IK.localRotation = _handler.LlIkR;
        _handler.L_Right_IK.localRotation = _handler.RlIkR;

        // Dot alpha goes back to 1 whatever ColorDots last set.
        for (int i = trajectoryDots.Count - 1; i >= 0; i--)
        {
            Color t_DotColor = currentColor;
            t_DotColor.a = 1;
            trajectoryDots[i].GetComponent<SpriteRenderer>().color = t_DotColor;
        }

        yield return new WaitForFixedUpdate();

        // 1.5 × flickForceThreshold straight up is above the threshold ShowDots tests.
        flickForce = 1.5f * flickForceThreshold * Vector2.up;
        animator.SetBool("jumpReady",true);

        yield return new WaitForSeconds(0.1f);
        // The Tookie animation is only triggered when it has an animator assigned.
        if(GetComponent<Tookie>().tookieAnim) 
        {
            GetComponent<Tookie>().tookieAnim.SetTrigger("flyAway");
        }

        // Only level power-ups that are still executing are reset.
        foreach(LevelPowerUpBehavior lb in GetComponents<LevelPowerUpBehavior>())
        {
            if(lb.isExecuting)
            {
                lb.Reset();
            }
        }
        GetComponent<StickyBoots>().AddBootSprites(false);

        mainCol.enabled = true;

        _state.ResetInvincibility();


        yield return new WaitForSeconds(0.5f);
        // The ground binding is reasserted after the half-second wait.
        GameManager.Instance.groundTrigger.currentAgent.currentTrigger = GameManager.Instance.groundTrigger;
        
        torso.GetComponent<Rigidbody2D>().rotation = 0;
        head.GetComponent<Rigidbody2D>().rotation = 0;
        
        // The infected zone is reset and then initialised.
        InfectedZone.Instance.Reset();
        // Defusing Infection on Level restart
        InfectedZone.Instance.Initialize();

        yield return new WaitForFixedUpdate();
        // This flag enables the force-landing timer in Update.
        GameManager.Instance.replayCoroutineDone = true;

        PreGameScreenHandler.Instance.SetLoading(false);

        Physics2D.velocityIterations = 8;
        Physics2D.positionIterations = 3;

        animator.SetBool("bonked",false);

        // Polls each frame until grounded, then clears the flick, unlocks graphics, restores pull
        // input and shows the hip; until then the coroutine keeps running.
        while(true)
        {
            if(_state.currentState == PlayerStateData.PlayerState.Grounded)
            {
                flickForce = Vector2.zero;
                graphicSwitchLock = false;

                GetComponent<PullAndRelease>().enabled = true;
                foreach(Ragdoll_Limbs l in limbs)
                {
                    foreach(SpriteRenderer s in l.limbSprite)
                    {
                        s.enabled = false;
                    }
                }
                hip.SetActive(true);
                yield break;
            }
            yield return null;
        }
    }
#endregion

    /// <summary>
    /// Only the first FriendPowerUp of the given type that is not yet instantiated spawns a buddy.
    /// An analytics event is logged even when nothing matched.
    /// </summary>
    public void SpawnFriend(Friend_Platform_Property.Buddy friendType)
    {
        foreach(FriendPowerUp m_pwr in GetComponents<FriendPowerUp>())
        {
            if(m_pwr.myType == friendType)
            {
                if(!m_pwr.friendInstantiated)
                {
                    // The buddy goes under george_root at its local origin with unit scale.
                    GameObject m_buddy      = Instantiate(m_pwr.buddyPrefab);
                    m_buddy.transform.parent = george_root;
                    m_buddy.transform.localPosition = Vector3.zero;
                    m_buddy.transform.localScale = new Vector3(1,1,1);

                    m_pwr.friendInstantiated = true;
                    m_pwr.active = true;

                    // Shep also readies a platform launch and clears friendInstantiated, so every
                    // Shep call instantiates a fresh buddy.
                    if (m_pwr.myType == Friend_Platform_Property.Buddy.Shep)
                    {
                        TerrainGeneration.Instance.platTransform = TerrainGeneration.Instance.ReadyShepLaunch(1000);
                        m_pwr.friendInstantiated = false;
                    }
                    break;
                }
                else
                {
                    // Already spawned friends are just marked active again; Shep still readies a
                    // new launch.
                    m_pwr.active = true;
                    if (m_pwr.myType == Friend_Platform_Property.Buddy.Shep)
                    {
                        TerrainGeneration.Instance.platTransform = TerrainGeneration.Instance.ReadyShepLaunch(1000);
                    }
                }
            }
        }
    
        GameManager.Instance.googleAnalytics.LogEvent("Game","Friend used",friendType.ToString(),1);
    }

    /// <summary>
    /// An empty name strips the slot's costume; otherwise the first shop item matching both slot
    /// and name is applied. Unmatched names change nothing.
    /// </summary>
    public void EquipGeorge(string name, ShopItem.ItemSlot slot)
    {
        if(name == string.Empty)
        {
            if(slot == ShopItem.ItemSlot.Body)
            {
                foreach(SpriteRenderer r in costumeBody)
                {
                    r.sprite = null;
                }
            }
            else if(slot == ShopItem.ItemSlot.Head)
            {
                // Hair is restored by index from origHairSprite, which Start fills in the same
                // order.
                int i = 0;
                foreach(SpriteRenderer r in hairSprite)
                {
                    r.sprite = origHairSprite[i];
                    i++;
                }
                foreach(SpriteRenderer r in costumeHead)
                {
                    r.sprite = null;
                }
            }
        }
        else
        {
            foreach(ShopItem item in PowerUpManager.Instance.ShopListings)
            {
                if(item.Slot == slot && item.Literal == name)
                {
                    if(slot == ShopItem.ItemSlot.Body)
                    {
                        foreach(SpriteRenderer r in costumeBody)
                        {
                            r.sprite = item.InGame;
                        } 
                    } 
                    else if(slot == ShopItem.ItemSlot.Head)
                    {
                        // A head costume hides the hair by nulling its sprites.
                        foreach(SpriteRenderer r in hairSprite)
                        {
                            r.sprite = null;
                        }
                        foreach(SpriteRenderer r in costumeHead)
                        {
                            r.sprite = item.InGame;
                        }
                    }
                    // Only the first matching listing is applied.
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// Plays the bite voice line and blocks repeats until BiteSoundInterval clears the flag.
    /// </summary>
    public void PlayBiteSound()
    {
        if(!playingGeorgeBite)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice,"bugs_bitten");
            playingGeorgeBite = true;
            StartCoroutine(BiteSoundInterval());
        }
    }

    private IEnumerator BiteSoundInterval()
    {
        // The cool-down is random between 1.8 and 2.5 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1.8f,2.5f));
        playingGeorgeBite = false;
    }
}
