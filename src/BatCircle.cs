/*
 * Orbits a bat around its parent platform's rigidbody at radius units. The angle is timer times
 * dir, and timer grows by angularSpeed per second. Direction and speed come from a generator
 * seeded with the terrain seed. Each enable rebuilds the phase from level time, plus replayTime
 * outside FreePlay, so a re-enabled bat resumes at the matching point of its circle. Whenever the
 * angle passes a turn threshold, CirclePlatform sets the animator's "turn" bool; BatTurnBehaviour
 * then flips the sprite and clears the bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatCircle : MonoBehaviour
{

    public float minSpeed = 0.49f;
    public float maxSpeed = 1.49f;

    Animator batAnim;

    private float angularSpeed = 1f;
    public float radius = 3f;

    Rigidbody2D batRb;
    Rigidbody2D platRb;

    private float timer;

    private Vector2 posOffset = Vector2.zero;

    public float dir = 1f;

    /// <summary>
    /// Next angle, in radians, at which a turn is triggered; thresholds after it are spaced π
    /// apart.
    /// </summary>
    float rot = (3 * Mathf.PI) / 4; //135 degrees

    RandomNumber rand = new RandomNumber();


    private void Start()
    {
        // Seeding must come before Initialize draws direction and speed from the generator.
        rand.SetSeed(TerrainGeneration.Instance.seed);
        Initialize();
        batRb = GetComponent<Rigidbody2D>();
        platRb = transform.parent.GetComponent<Rigidbody2D>();
        batAnim = GetComponent<Animator>();


        InitializeBat();
    }

    private void Initialize()
	{
        if (rand.RandomInt(0,10) > 5)
		{
			dir = -1f;
		}

		angularSpeed = rand.RandomFloat(minSpeed, maxSpeed);
	}

    void OnEnable()
    {
        // On the first enable, OnEnable runs before Start and batAnim is still null, so Start does
        // the first setup; later re-enables take this branch.
        if(batAnim != null)
        {
            InitializeBat();
        }
    }

    void InitializeBat()
    {

        batAnim.SetBool("turn", false);
        float Delta;

        if (TerrainGeneration.Instance.gameMode == TerrainGeneration.GameMode.FreePlay)
        {
            if(Time.timeSinceLevelLoad > 0f)
            {
                // Wraps the angle into [0, 2π); for example 10 s at speed 1 gives 10 mod 6.283 =
                // 3.717.
                Delta = (Time.timeSinceLevelLoad * angularSpeed) % (2 * Mathf.PI);


            }
            else
            {
                Delta = 0f;
            }


        }
        else
        {
            Delta = ((Time.timeSinceLevelLoad + TerrainGeneration.Instance.replayTime) * angularSpeed) % (2 * Mathf.PI);
        }


        // Rounds the phase down to a multiple of fixedDeltaTime; 3.717 / 0.02 = 185.85, floored to
        // 185, gives 3.70.
        int fixedFrameCount = Mathf.FloorToInt(Delta / Time.fixedDeltaTime);

        Delta = fixedFrameCount * Time.fixedDeltaTime;

        timer = Delta;

        posOffset.y = Mathf.Sin(dir * timer);
        posOffset.x = Mathf.Cos(dir * timer);
        batRb.MovePosition(platRb.position + radius * posOffset);

        // Picks the first turn threshold after the current phase and faces the sprite to match; a
        // phase of 3.70 lies between 2.356 and 5.498, so rot becomes 7π/4 and the sprite's x scale
        // is made positive.
        if (timer < (3 * Mathf.PI) / 4)
        {
            rot = (3 * Mathf.PI) / 4;
            if(transform.localScale.x > 0)
            {
                FlipSprite();
            }
        }
        else if (timer >= (3 * Mathf.PI) / 4 && timer < (7 * Mathf.PI) / 4)
        {
            rot = (7 * Mathf.PI) / 4;
            if (transform.localScale.x < 0)
            {
              FlipSprite();
            }
        }
        else if (timer >= (7 * Mathf.PI) / 4)
        {
            rot = 11 * Mathf.PI / 4;
            if (transform.localScale.x > 0)
            {
                FlipSprite();
            }
        }

        StartCoroutine(CirclePlatform());
    }

    IEnumerator CirclePlatform()
    {
        while (true)
        {
            // Motion freezes while the game is paused or in PreGame, and the timer does not
            // advance meanwhile.
            if (Time.timeScale > 0 && GameManager.Instance.GetState() != GameManager.GameState.PreGame)
            {
                timer += Time.deltaTime * angularSpeed;



                posOffset.y = Mathf.Sin(dir*timer);
                posOffset.x = Mathf.Cos(dir*timer);
		
                batRb.MovePosition(platRb.position + radius * posOffset);
                if (timer > rot)
                {
                    batAnim.SetBool("turn", true);
                    // Advancing rot by π means a turn fires once every half orbit.
                    rot += Mathf.PI;
                }
            }
            // Stepping once per physics step keeps MovePosition in step with the platform's
            // rigidbody.
            yield return new WaitForFixedUpdate();
        }



    }
    public void FlipSprite()
    {
        Vector3 currScale = transform.localScale;
        currScale = new Vector3(-currScale.x, currScale.y, currScale.z);
        transform.localScale = currScale;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only a living player triggers the attack, so the sound plays once per death.
        if (col.name == "Global_CTRL_New" && !col.attachedRigidbody.GetComponent<PlayerData>().animator.GetBool("dead"))
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "bat_attack");
            col.attachedRigidbody.GetComponent<PlayerData>().animator.SetBool("dead",true);
        }
    }
}
