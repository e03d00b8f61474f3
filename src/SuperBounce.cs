/*
 * Drives a one-off bounce from the current platform's latch point to the target platform's latch
 * point. Enter disables pull-and-release input and computes the launch in CalculateFlickForce,
 * which also stores the flight time in tJump. It then pauses the infected zone and starts a
 * coroutine that later parents the zone to the camera's bottom marker. Execute, called through the
 * base class while the power-up is active, shows the jet and disables the player's collider once
 * the player rises after a jump. ExitCondition ends the power-up on the way down after half the
 * flight time, and Exit undoes each of these changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SuperBounce : LevelPowerUpBehavior
{
    public float bounceHeight = 1000f;
    public List<string> soundName = new List<string>();
    public Platform target;
    public Platform current;
    private PullAndRelease input; 
    private PlayerData _data;
    private PlayerStateData _state;

    public SpriteRenderer jet;
    public ParticleSystem smoke;

    /// <summary>
    /// Seconds since Enter; ExitCondition compares it with half of tJump.
    /// </summary>
    private float timer;
    /// <summary>
    /// Flight time written by the last CalculateFlickForce call.
    /// </summary>
    private float tJump;

    /// <summary>
    /// Set true once the player is seen in the InAir state, and cleared by Exit; the jet and
    /// collider changes in Execute wait for it.
    /// </summary>
    public bool landed;
    /// <summary>
    /// Keeps the jetpack sound, jet and smoke to a single start per bounce.
    /// </summary>
    private bool soundPlayed;

    private Transform cameraDown;
    private Transform zoneTop;
    private float camOffset;
    // Use this for initialization
    void Start()
    {
        input = GetComponent<PullAndRelease>();
        _data = GetComponent<PlayerData>();
        _state = GetComponent<PlayerStateData>();
        cameraDown = Camera.main.transform.FindChild("CameraDown");
        zoneTop = InfectedZone.Instance.transform.FindChild("BugLine").transform;

        // Distance below the camera's bottom marker that the zone top must reach before it is
        // attached; it grows with the camera's orthographic size.
        camOffset = Camera.main.orthographicSize - 8.3f;
    }

    public override void Enter()
    {
        soundPlayed = false;     
        GameManager.Instance._playerState.Invincibility(true);
        if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir)
        {
            landed = true;
        }

        timer = 0;
       
        input.enabled = false;
        input.unlock = false;
        input.started = false;
        _data.rb.velocity = Vector2.zero;
        // current and target must be assigned before Enter; this call also writes tJump.
        _data.flickForce = CalculateFlickForce(current.latchPoint.transform, target.latchPoint.transform);
        InfectedZone.Instance.Stop();
        StartCoroutine(WaitToParentLine());
        _data.animator.SetBool("jumpReady", true);

		base.Enter();
    }

    IEnumerator WaitToParentLine()
    {
        // Checks once per frame; the zone is attached only after its top drops to the marker minus
        // camOffset, and from then on it follows the camera.
        while(zoneTop.position.y > cameraDown.position.y - camOffset)
        {
            yield return null;
        }
        InfectedZone.Instance.gameObject.transform.parent = cameraDown;

    }

 

    protected override void Execute()
    {
        if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir)
        {
            landed = true;
        }
       timer += Time.deltaTime;  
        _data.animator.SetBool("jumpReady", true);
        if (_state.currentState == PlayerStateData.PlayerState.InAir)
        {
            if(_data.rb.velocity.y > 0 && landed)
            {
                _data.animator.GetComponent<Collider2D>().enabled = false;
                if (!soundPlayed)
                {                  
             
                    SoundManager.Instance.PlaySoundRandom(SoundManager.SoundType.SFX, "jetpack");
                    jet.gameObject.SetActive(true);
                    smoke.Play();
                    soundPlayed = true;
                }  
                
            }
        
        }

        // Outside |x| 4.3, a force 1000 times the horizontal velocity pushes against it: for vx =
        // 2 the force is (-2000, 0).
        if (Mathf.Abs(GameManager.Instance._playerState.transform.position.x) > 4.3f)
        {
            GameManager.Instance._playerState.GetComponent<PlayerData>().rb.AddForce(-Vector2.right * GameManager.Instance._playerState.GetComponent<PlayerData>().rb.velocity.x * 1000f);
        }

        base.Execute();
    }

    protected override bool ExitCondition()
    {
        if (_state.currentState == PlayerStateData.PlayerState.InAir)
        {
            // Falling with the collider still off means the rising phase has happened; for tJump
            // 2.5 the exit comes once timer passes 1.25.
            if(_data.rb.velocity.y < 0f)
            if (!_data.animator.GetComponent<Collider2D>().enabled)
            {              
                return timer > tJump/2f;              
            }
        }
        return false;
    }

    protected override void Exit()
    {
        landed = false;
        StopAllCoroutines();
        InfectedZone.Instance.Move();
        InfectedZone.Instance.gameObject.transform.parent = null;
        _data.animator.SetBool("jumpReady", false);
        _data.animator.GetComponent<Collider2D>().enabled = true;
        jet.gameObject.SetActive(false);
        // Input stays off during replays.
        if(GameManager.Instance.GetState() != GameManager.GameState.Replay)
        {
            input.enabled = true;
        }
        smoke.Stop();
        GameManager.Instance._playerState.ResetInvincibility();
        soundPlayed = false;

		base.Exit();
    }

	private Vector2 CalculateFlickForce(Transform start, Transform end)
	{
		float flightTime = 2.0f;
        // Flight time t = sqrt(|2·dy / gravityScale|) + 0.5; for dy 8 and a gravityScale of
        // magnitude 4 this gives 2 + 0.5 = 2.5.
        flightTime = Mathf.Sqrt(Mathf.Abs(2f * (end.position.y - start.position.y) / GetComponent<PlayerData>().gravityScale)) + 0.5f;
        tJump = flightTime;
        Vector2 launchVelocity = Vector2.zero;
        
        launchVelocity.x = (end.position.x - start.position.x) / flightTime;
        // vx covers dx in time t, and vy solves dy = vy·t + ½·gravityScale·t² for vy; the vector
        // is then scaled by totalMass.
        launchVelocity.y = (end.position.y - start.position.y - 0.5f * GetComponent<PlayerData>().gravityScale * flightTime * flightTime) / flightTime;
        return launchVelocity * GetComponent<PlayerData>().totalMass;
    }

    private float laneMidPoint(float x)
    {
        float[] lanes = new float[] { -3.63f, -1.21f, -1.21f, -3.63f};
        float laneSpacing = 2.42f;
        float nearestDistance = laneSpacing;
        float nearestLane = 0;

        foreach (float lane in lanes)
        {
            if (Mathf.Abs(lane - x) < nearestDistance)
            {
                nearestDistance = Mathf.Abs(lane - x);
                nearestLane = lane;
            }
        }
        return nearestLane;
    }

    IEnumerator PlayWhee()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "jetpack");
        yield break;
    }
}
