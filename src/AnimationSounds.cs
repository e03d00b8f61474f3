/*
 * Maps animation-event names to sound playback through SoundManager, and defines Theme, a
 * serializable pairing of a level art value with day and night music and ambient clips.
 * AnimationSounds keeps one static instance, set in Awake. SoundToPlay reads HUD, player and level
 * state from other singletons at call time to pick a sound, so those managers must exist before
 * any event fires.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Theme
{
    /// <summary>
    /// Level art these clips belong to; music and ambience are each split into day and night
    /// variants.
    /// </summary>
    public LevelManager.LevelArt Level;
    public AudioClip MusicDay;
    public AudioClip MusicNight;
    public AudioClip AmbientDay;
    public AudioClip AmbientNight;
}

//THIS IS THE ANIMATION EVENT PLAY SOUND
public class AnimationSounds : MonoBehaviour
{
    private static AnimationSounds instance = null;
    public static AnimationSounds Instance { get { return instance; } }

    private static Dictionary<string, int> variationCounter;

    void Awake()
    {
        // The object is marked persistent before the duplicate check, so a second copy's game
        // object still survives scene loads; Destroy(this) removes only its AnimationSounds
        // component.
        DontDestroyOnLoad(this.gameObject);
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    /// <summary>
    /// Names not listed in the switch play nothing, and nothing plays at all unless the HUD is in
    /// the Playing state.
    /// </summary>
    public void SoundToPlay(string soundName)
    {
        if (HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
        {
            switch (soundName)
            {
                // The four emote names map to voice keys with an idle_ prefix, for example "flex"
                // plays "idle_flex"; every idle voice is skipped while the player's SuperBounce is
                // executing.
                case "dizzy":
                    if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "idle_dizzy");
                    }
                    break;
                case "flex":
                    if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "idle_flex");
                    }
                    break;
                case "sweat":
                    if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "idle_sweat");
                    }
                    break;
                case "yell":
                    if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "idle_yell");
                    }
                    break;
                // This name and idle_thumb are passed through unchanged as voice keys.
                case "idle_shoot":
                    if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "idle_shoot");
                    }
                    break;
                case "idle_thumb":
                    if (!GameManager.Instance._playerState.GetComponent<SuperBounce>().isExecuting)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "idle_thumb");
                    }
                    break;
                case "land":
                    
                    // The landing surface comes from the CanLand trigger on the player data of
                    // this object's Player_FSM_Handler; with no trigger, the art-based choice
                    // still plays a sound.
                    if (GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger)
                    {
                        if (GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.transform.GetChild(0).GetComponent<Bounce_Platform_Property>())
                        {
                            // An enabled Bounce_Platform_Property on the first child of the
                            // trigger's parent means no landing sound; a disabled or absent one
                            // falls through to the art-based choice.
                            if (GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
                            {
 
                            }
                            else if(LevelManager.Instance.currentArt != LevelManager.LevelArt.Waterfall)
                            {
                                SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_platform");
                            }
                            else
                            {
                                SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_grass2");
                            }
                        }
                        else if(LevelManager.Instance.currentArt != LevelManager.LevelArt.Waterfall)
                        {
                            SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_platform");
                        }
                        else
                        {
                            SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_grass2");
                        }
                    }
                    else if(LevelManager.Instance.currentArt != LevelManager.LevelArt.Waterfall)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_platform");
                    }
                    else
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_grass2");
                    }

                    break;
            }
        }
    }
}
