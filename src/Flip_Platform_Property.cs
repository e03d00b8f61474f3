/*
 * Drives a timed hazard platform through a repeating green, yellow and red cycle, working on
 * sibling objects under its parent. Start finds the "Graphic" and "NightHighlight" sprites and the
 * "up" Death_Trigger under the parent, then InitializePlatform sets flipTimer so the cycle's phase
 * follows level time. OnUpdate counts flipTimer down each frame and swaps sprites and the death
 * trigger at each phase edge. It starts the ShakeSprite coroutine on yellow and stops it on red.
 * The turnYellow and turnRed flags make each transition fire once per cycle, until the green reset
 * clears them.
 */
using UnityEngine;
using System.Collections;

public class Flip_Platform_Property : Trigger_Properties
{
    private float flipTimer;
    private float flipOffset;
    private SpriteRenderer platformSprite;
    private SpriteRenderer nightHighlightSprite;
    private Death_Trigger upDeathTrigger;
    private bool turnYellow;
	[HideInInspector]
	public bool turnRed = false;

	[HideInInspector]
	public Sprite spikeRed;
	[HideInInspector]
	public Sprite spikeRedHighlight;
	[HideInInspector]
	public Sprite spikeYellow;
	[HideInInspector]
	public Sprite spikeYellowHighlight;
	[HideInInspector]
	public Sprite spikeGreen;
	[HideInInspector]
	public Sprite spikeGreenHighlight;

    public float minCycleTime = 4.0f;
    public float maxCycleTime = 8.0f;
    public float cycleTime = 8.0f;

    public float greenTime = 4.0f;
    public float yellowTime = 2.0f;
    public float redTime = 2.0f;

    private float shakeSpeed = 80.0f, shakeAmount = 4.0f;
    private Vector3 shakeVec = Vector3.zero;

	void Start()
	{
        // The cycle is split half green, a quarter yellow and a quarter red, replacing any
        // inspector values; with cycleTime 8 that gives 4, 2 and 2.
        greenTime = 0.5f * cycleTime;
        yellowTime = 0.25f * cycleTime;
        redTime = 0.25f * cycleTime;

        platformSprite = transform.parent.FindChild("Graphic").GetComponent<SpriteRenderer>();
        platformSprite.sprite = spikeGreen;
        nightHighlightSprite = transform.parent.FindChild("NightHighlight").GetComponent<SpriteRenderer>();
        nightHighlightSprite.sprite = spikeGreenHighlight;
        upDeathTrigger = transform.parent.FindChild("up").GetComponent<Death_Trigger>();
        
        InitializePlatform();
    }

    /// <summary>
    /// Unity calls OnEnable before Start on the first enable, when upDeathTrigger is still null, so
    /// Start does that setup; later re-enables re-sync the phase here.
    /// </summary>
    void OnEnable()
    {
        if(upDeathTrigger != null)
            InitializePlatform();
    }

    public void InitializePlatform()
    {
        float time = 0.0f;
        // In FreePlay the phase comes from level time alone, and other modes add replayTime so a
        // replay sees the same phase. Example: cycleTime 8, level time 19 and no offset give time
        // 3 and flipTimer 5, so the platform turns yellow 1 second later.
        if (TerrainGeneration.Instance.gameMode == TerrainGeneration.GameMode.FreePlay)
        {
            if (Time.timeSinceLevelLoad > 0.0f)
                time = Time.timeSinceLevelLoad % cycleTime;
            else
                time = 0;
        }
        else
        {
            time = (Time.timeSinceLevelLoad + TerrainGeneration.Instance.replayTime) % cycleTime;
        }
        flipTimer = cycleTime - time;
        // An offset larger than one cycle is reduced modulo cycleTime, so an offset of 10 with
        // cycleTime 8 adds 2.
        if (flipOffset > cycleTime)
            flipTimer += flipOffset % cycleTime;
        else
            flipTimer += flipOffset;
    }

    /// <summary>
    /// This only stores the offset; it takes effect at the next InitializePlatform call.
    /// </summary>
    public void SetFlipOffset(float timeOffset)
    {
        flipOffset = timeOffset;
    }

    public override void OnUpdate()
    {
        flipTimer -= Time.deltaTime;
        // The yellow window is flipTimer between redTime and yellowTime + redTime, which is 4 down
        // to 2 with the defaults.
        if (flipTimer < yellowTime + redTime && !turnYellow && flipTimer > redTime)
        {
            platformSprite.sprite = spikeYellow;
            nightHighlightSprite.sprite = spikeYellowHighlight;
            turnYellow = true;
            StartCoroutine("ShakeSprite");
        }    
        //Turn red
        else if (flipTimer < redTime && !turnRed)
        {
            // The switch sound plays only while the platform is within orthographicSize of the
            // camera vertically and the game is past PreGame.
            if (Mathf.Abs(transform.position.y - CameraSystem.Instance.transform.position.y) < Camera.main.orthographicSize && GameManager.Instance.GetState() != GameManager.GameState.PreGame)
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "platform_switch");
            }
            turnRed = true;
            // Stopping the shake and snapping both sprites back removes the horizontal drift that
            // ShakeSprite added, so the red platform sits at its parent's position.
            StopCoroutine("ShakeSprite");
            platformSprite.transform.position = transform.parent.transform.position;
            nightHighlightSprite.transform.localPosition = new Vector3(0, nightHighlightSprite.transform.localPosition.y, 0f);
            platformSprite.sprite = spikeRed;
            nightHighlightSprite.sprite = spikeRedHighlight;

            // The up-facing death trigger is active only during the red phase.
            upDeathTrigger.enabled = true;
            platformSprite.enabled = true;
            nightHighlightSprite.enabled = true;
            
        }
        //Turn green
        else if (flipTimer < 0.0f)
        {
            // The timer resets to a full cycle, and any overshoot below zero is dropped rather
            // than carried over.
            flipTimer = greenTime + yellowTime + redTime;
            platformSprite.sprite = spikeGreen;
            nightHighlightSprite.sprite = spikeGreenHighlight;
            upDeathTrigger.enabled = false;
            // If the player was on the platform while it was red with SteelBoots running, one
            // SteelBoots use is spent when the cycle wraps.
            if (upDeathTrigger.georgeWasHere)
                if (GameManager.Instance._playerState.GetComponent<SteelBoots>().isExecuting)
                    GameManager.Instance._playerState.GetComponent<SteelBoots>().DecreaseCount();              
            upDeathTrigger.georgeWasHere = false;

            turnYellow = false;
            turnRed = false;
        }
    }

    IEnumerator ShakeSprite()
    {
        if (Mathf.Abs(transform.position.y - CameraSystem.Instance.transform.position.y) < Camera.main.orthographicSize && GameManager.Instance.GetState() != GameManager.GameState.PreGame)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "platform_rattle");
        }
        // The loop ends by itself once OnUpdate sets turnRed. It is started and stopped by its
        // string name, so the red branch can stop it by name.
        while (!turnRed)
        {
            // Each frame this adds a frame-scaled sine nudge on x only, and the nudges build up in
            // localPosition until the red branch resets them.
            shakeVec.x = shakeAmount * Time.deltaTime * Mathf.Sin(Time.time * shakeSpeed);
            platformSprite.transform.localPosition += shakeVec;
            nightHighlightSprite.transform.localPosition += shakeVec;
            
            yield return null;
        }
    }
}
