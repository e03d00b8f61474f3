/*
 * Links the player's Animator to its physics body. Animation events and state-machine behaviours
 * set the public flags here, and this component acts on them. Update handles death rotation,
 * pinning to the latch point, sprite and sash flipping, leg IK alignment and the "AngleScaler"
 * parameter. FixedUpdate drives the rigidbody for climbing, the death impulse, moving toward the
 * latch and scripted moves into or out of the scene. Start caches the IK rest transforms, which
 * Update restores for the legs when doIK is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_FSM_Handler : MonoBehaviour
{

    public PlayerData _playerData;

    private Animator anim;

    /// <summary>
    /// Start falls back to the latch point of the "Ground" platform when none is assigned.
    /// </summary>
    public Transform latchPoint;


    public Transform secondarylatch;
    public Transform climbPos;
    public Transform grabPoint;


    public Ragdoll_Limbs lHand;
    public Ragdoll_Limbs rHand;

    private Rigidbody2D myRB;

    public bool moveToLatch;
    public bool snapToLatch;
    public bool rotateToRagdoll;

    public bool climbUp;
    public bool rotate;
    public bool snapRotate;
    public Puppet2D_GlobalControl _ctrl;
    public bool flip;

    public GameObject root;

    private bool lastFlipState;

    public Transform Ragdoll_LH;
    public Transform Ragdoll_RH;
    public Transform Left_IK;
    public Transform Right_IK;
    public Transform Left_IK_Handle;
    public Transform Right_IK_Handle;

    public Transform L_Left_IK;
    public Transform L_Right_IK;
    public Transform L_Left_IK_Handle;
    public Transform L_Right_IK_Handle;

    /// <summary>
    /// Units per second moved toward latchPoint in FixedUpdate while moveToLatch is set.
    /// </summary>
    public float snapSpeed = 5f;

    public bool ikPosStored;
    public Vector3 LH_Init_Pos;
    public Vector3 RH_Init_Pos;

    public bool deathHit;
    public Vector2 deathHitNormal;
    /// <summary>
    /// Target z angle in degrees, used by both rotate and snapRotate.
    /// </summary>
    public float deathAngle;

    public float deathRotationRate = 20f;
    public Ragdoll_Limbs torso;

    public bool deathImpulse;
    public float deathImpulseMag = 1000f;

    public List<Ragdoll_Limbs> toRotate = new List<Ragdoll_Limbs>();

    /// <summary>
    /// Rest local positions captured in Start; only the leg values (LlIK, RlIK) are restored in
    /// Update.
    /// </summary>
    public Vector3 LhIK;
    public Vector3 RhIK;
    public Vector3 LlIK;
    public Vector3 RlIK;

    public Quaternion LhIkR;
    public Quaternion RhIkR;
    public Quaternion LlIkR;
    public Quaternion RlIkR;

    public Transform magnetPos;
    public GameObject RSash;
    public GameObject LSash;

    /// <summary>
    /// Fraction of the remaining distance per second, so 0.2 at a 0.02 s step closes 0.4% of the
    /// gap each physics step.
    /// </summary>
    public float climbLerpRate = 0.2f;

    /// <summary>
    /// Read and cleared by RagdollAnimSwitch, which skips its graphic swap on the first state
    /// entry.
    /// </summary>
    public bool firstTime = true;

    public float flipFrames = 3f;

    private float flipTimer = 0f;

    private bool trueFlip = false;

    public bool doIK;
    public GameObject bug;

    public float idleTime = 2f;

    /// <summary>
    /// TrajectoryBugSpawner divides this by the total mass to get the launch velocity.
    /// </summary>
    public Vector2 lastJumpForce;
    public Vector2 lastJumpPos;
    public Vector2 lastJumpVel;
    public float lastGlobalTime;
    public float lastForceTime;
    public Vector2 lastForce;
    public bool lastFlicked;

    public Vector2 jumpPos;
    public Vector2 jumpVel;
    public float globalTime;
    public float forceTime;
    public Vector2 force;
    public bool flicked;

    public bool moveOutOfScene;
    public bool moveIntoScene;

    public bool setHeight;

    public int landedPlatform;
    public int noOfBouncy;

    public bool resetAnimOffset;

    public Vector3 truePos;
    public Quaternion trueRot;

    public string waitingSound;


    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

        myRB = _playerData.GetComponent<Rigidbody2D>();
        _ctrl = GetComponent<Puppet2D_GlobalControl>();
        if (!latchPoint)
        {
            latchPoint = GameObject.Find("Ground").GetComponent<Platform>().latchPoint.transform;
        }


        LhIK = Left_IK.localPosition;
        RhIK = Right_IK.localPosition;
        LlIK = L_Left_IK.localPosition;
        RlIK = L_Right_IK.localPosition;

        LhIkR = Left_IK.localRotation;
        RhIkR = Right_IK.localRotation;
        LlIkR = L_Left_IK.localRotation;
        RlIkR = L_Right_IK.localRotation;

        // The resting local pose is stored here before any animation moves it.
        truePos = transform.localPosition;
        trueRot = transform.rotation;

    }

    // Update is called once per frame
    void Update()
    {

        if (rotate)
        {
            Quaternion toRot = Quaternion.AngleAxis(deathAngle, Vector3.forward);
            // Slerp clamps its fraction; at rate 20 and 0.016 s the player turns 32% of the
            // remaining angle per frame.
            _playerData.transform.rotation = Quaternion.Slerp(_playerData.transform.rotation, toRot, deathRotationRate * Time.deltaTime);
        }

        if (snapRotate)
        {

            Quaternion toRot = Quaternion.AngleAxis(deathAngle, Vector3.forward);
            _playerData.transform.rotation = toRot;
            // A one-shot instant rotation that clears itself after a single frame.
            snapRotate = false;
        }

        if (snapToLatch && latchPoint)
        {
            // Pins the player to the latch by transform each frame; swingidlebehavior turns this
            // on and off.
            _playerData.transform.position = latchPoint.position;
        }

        if (rotateToRagdoll)
        {
            // Cleared before the trigger is set, so the trigger fires only once per request.
            rotateToRagdoll = false;
            anim.SetTrigger("backToRagdoll");
        }

        flipTimer += Time.deltaTime;
        if (trueFlip != flip)
        {

            flipTimer = 0f;
        }


        _ctrl.flip = flip;
        // Exactly one of the two sash objects is active, matching the facing direction.
        RSash.SetActive(!_ctrl.flip);
        LSash.SetActive(_ctrl.flip);


        if (doIK)
        {
            if (_playerData.GetComponent<CanLand>().currentTrigger)
            {
                if (flip)
                {
                    // When flipped, the leg IK is mirrored with a 180° y turn, so the platform's z
                    // angle is negated to keep the feet parallel to the surface.
                    L_Left_IK.rotation = Quaternion.Euler(0, 180, -_playerData.GetComponent<CanLand>().currentTrigger.transform.eulerAngles.z);
                    L_Right_IK.rotation = Quaternion.Euler(0, 180, -_playerData.GetComponent<CanLand>().currentTrigger.transform.eulerAngles.z);
                }
                else
                {
                    L_Left_IK.rotation = Quaternion.Euler(0, 0, _playerData.GetComponent<CanLand>().currentTrigger.transform.eulerAngles.z);
                    L_Right_IK.rotation = Quaternion.Euler(0, 0, _playerData.GetComponent<CanLand>().currentTrigger.transform.eulerAngles.z);
                }
            }

        }
        else
        {
            // Without IK the legs return to the rest pose captured in Start.
            L_Left_IK.localPosition = LlIK;
            L_Right_IK.localPosition = RlIK;
            L_Left_IK.localRotation = LlIkR;
            L_Right_IK.localRotation = RlIkR;
        }



        foreach (Ragdoll_Limbs limb in toRotate)
        {
            if (_ctrl.flip)
            {
                foreach (SpriteRenderer sr in limb.limbSprite)
                {
                    sr.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
            }
            else
            {
                foreach (SpriteRenderer sr in limb.limbSprite)
                {
                    sr.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }

            // Because lastFlipState is updated only after the loop, each sprite's local x is
            // mirrored once per flip change and not every frame.
            if (_ctrl.flip != lastFlipState)
            {
                foreach (SpriteRenderer sr in limb.limbSprite)
                {
                    sr.transform.localPosition = new Vector3(-sr.transform.localPosition.x, sr.transform.localPosition.y, sr.transform.localPosition.z);

                }
            }



        }

        // With maxAngle 90 and a flick 30° from up, 30 / 45 gives 0.667, capped by forceScaler;
        // characterController must be a PullAndRelease, or the cast throws.
        anim.SetFloat("AngleScaler", Mathf.Min(anim.GetFloat("forceScaler"), Vector3.Angle(_playerData.flickForce, Vector2.up) / (((PullAndRelease)_playerData.characterController).maxAngle / 2)));

        lastFlipState = _ctrl.flip;

        trueFlip = flip;
        

    }

    private void FixedUpdate()
    {
        if (anim.GetBool("climb") && !anim.GetBool("climbPosReached") && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead && 
            climbPos != null)
        {
            // The body is made kinematic so gravity and collisions do not fight the scripted
            // climb.
            _playerData.rb.isKinematic = true;
            _playerData.rb.position = Vector3.Lerp(
                _playerData.rb.position, climbPos.position,
                climbLerpRate * Time.fixedDeltaTime);

            if (Vector3.Distance(_playerData.rb.position, climbPos.position) < 0.1f)
            {
                // Within 0.1 units the climb is treated as done, and this block stops running.
                anim.SetBool("climbPosReached", true);
            }
        }

        if (deathImpulse)
        {
            // A one-shot upward push, applied during a single physics step and then cleared.
            _playerData.rb.AddForce(deathImpulseMag * Vector2.up);
            deathImpulse = false;
        }
        if (moveToLatch && latchPoint && Vector2.Distance(_playerData.transform.position, latchPoint.position) > 0.1f)
        {
            Vector2 target = latchPoint.position - _playerData.transform.position;

            // In FixedUpdate, Time.deltaTime returns the fixed step, so the player moves snapSpeed
            // units per second toward the latch.
            myRB.MovePosition((Vector2)_playerData.transform.position + target.normalized * snapSpeed * Time.deltaTime);
        }

        if (moveOutOfScene)
        {
            // Scripted exit slides left at 7 units per second; the entry below slides right at 10
            // units per second and keeps rotation at 0.
            _playerData.rb.position = _playerData.rb.position - (Vector2.right * 7f * Time.deltaTime);
        }

        if (moveIntoScene)
        {
            _playerData.rb.rotation = 0;
            _playerData.rb.position = _playerData.rb.position + (Vector2.right * 10f * Time.deltaTime);
        }

        if (setHeight)
        {
            // Holds the player 2 units above the latch of platform GeorgePlatform - 1, so
            // GeorgePlatform must be at least 1 and within instantiatedPlatforms.
            _playerData.rb.position = new Vector3(_playerData.transform.position.x, TerrainGeneration.Instance.instantiatedPlatforms[TerrainGeneration.Instance.GeorgePlatform - 1].GetComponent<Platform>().latchPoint.transform.position.y + 2f, _playerData.transform.position.z);
        }
    }

    void RotateGeorge()
    {
        resetAnimOffset = true;


    }

    public IEnumerator ExitGeorge()
    {
        // The take-off trigger is captured before waiting, so it still gets OnAnimatorExit if the
        // player leaves it during the six physics steps.
        Platform_Triggers takeOff = _playerData.GetComponent<CanLand>().currentTrigger;

        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();


if (takeOff)
        {takeOff.OnAnimatorExit(_playerData.mainCol);
        }
}

    public IEnumerator ExitJump()
    {
        // Logs the velocity on both sides of one physics step to show what that step changed.
        Debug.Log("Before physics frame:" + myRB.velocity);
        yield return new WaitForFixedUpdate();
        Debug.Log("After physics frame:" + myRB.velocity);
    }
}
