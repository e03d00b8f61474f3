/*
 * Turns a touch drag into a flick force, slingshot style.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// In Playing, a swipe starts a drag when unlock is set. Each frame the drag is measured from its
/// start point, eased into a magnitude, limited to a downward cone and stored as a force opposite
/// the pull. Releasing ends the drag, and leaving Playing resets everything. started and unlock
/// come from Controller.
/// </summary>
public class PullAndRelease : Controller
{
    public float lerpRate = 20.0f;
    public float maxAngle = 60f;

    private PlayerData _data;

    private Vector2 startPos;
    public Vector2 currentPos;
    public float mag;

    private float halfMaxAngle;
    private Vector2 leftLimit;
    private Vector2 rightLimit;

    public float maxHoldTime = 2.0f;
    public float xDirectionSensitivity = 1.0f;
    public float holdTimer;

    private bool soundPlayed = false;

    private IEnumerator coroutine;

    // Use this for initialization
    void Start()
    {
        // With maxAngle 60, halfMaxAngle is 30; leftLimit becomes (-0.5, -0.866) and rightLimit
        // (0.5, -0.866), the cone edges either side of straight down.
        _data = GetComponent<PlayerData>();
        halfMaxAngle = maxAngle * 0.5f;

        float rad = halfMaxAngle * Mathf.Deg2Rad;
        leftLimit = Mathf.Cos(rad) * Vector2.down - Mathf.Sin(rad) * Vector2.right;
        rightLimit = Mathf.Cos(rad) * Vector2.down + Mathf.Sin(rad) * Vector2.right;
    }

    // Update is called once per frame
    void Update()
    {
        if (HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
        {
            // A new drag needs unlock and a swipe while none is running; the first tracked touch
            // is preferred as the start point.
            if ((unlock && InputManager.Instance.isSwipe) && !started)
            {
                started = true;
                if(InputManager.Instance.touchPositions.Count > 0)
                {
					startPos = InputManager.Instance.touchPositions[0];
                }
                else
                {
                    startPos = InputManager.Instance.touchPos;
                }
                mag = 0;
                _data.dotsOn = true;
                coroutine = _data.ShowDots();
                StartCoroutine(coroutine);
            }
            if (started)
            {
                currentPos = InputManager.Instance.touchPos;
                Vector2 direction = currentPos - startPos;
                direction = new Vector2(direction.x * xDirectionSensitivity, direction.y);
                // Uses unscaled time, so easing runs the same in slow motion. At lerpRate 20 and
                // 0.016 s per frame, mag moves 32% of the way to its target.
                mag = Mathf.Lerp(mag, (direction * _data.jumpSpeedMultiplier * _data.maxThresholdMultiplier).magnitude,
                    lerpRate * Time.unscaledDeltaTime);
                // With max 30, multiplier 1 and threshold 5, mag stays within 0 to 25.
                mag = Mathf.Clamp(mag, 0.0f, _data.flickForceMaxThreshold * _data.maxThresholdMultiplier - _data.flickForceThreshold);

                // Direction indicator
                if (direction.magnitude <= 0.01f)
                {
                    direction = Vector2.down;
                }
                else if (Vector2.Angle(direction, Vector2.down) > halfMaxAngle)
                {
                    if (Vector2.Angle(direction, leftLimit) < Vector2.Angle(direction, rightLimit))
                    {
                        direction = leftLimit;
                    }
                    else
                    {
                        direction = rightLimit;
                    }
                }

                // The stretch sound plays once per drag, and not when time is slowed below 0.1.
                if (direction.magnitude > 0.01f && !soundPlayed && Time.timeScale > 0.1f)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "stretch");
                    soundPlayed = true;
                }

                // Force points opposite the drag. In the example above its size runs from 15 to 40
                // (threshold 5 plus 10, up to 25 more).
                _data.flickForce = -direction.normalized * (mag + _data.flickForceThreshold + 10.0f);
                // Releasing the touch ends the drag and hides the aiming dots.
                if (!InputManager.Instance.isSwipe)
                {
                    started = false;
                    soundPlayed = false;
                    StopCoroutine(coroutine);
                    _data.DeactivateDots();
                    _data.dotsOn = false;
                }

            }

        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Clears drag state and zeroes the force; dots are hidden only if a drag was under way.
    /// </summary>
    private void Reset()
    {
        if (started) TurnOffDots();
        soundPlayed = false;
        startPos = Vector2.zero;
        currentPos = Vector2.zero;
        mag = 0f;
        started = false;
        _data.flickForce = Vector2.zero;
    }
    public void TurnOffDots()
    {
        // Stops every coroutine on this component, not just the dots routine.
        StopAllCoroutines();
        _data.DeactivateDots();
        _data.dotsOn = false;
    }
}
