/*
 * Runs the options screen as a single scene instance: Awake keeps the first OptionsManager and
 * destroys the GameObject of any later copy. Start copies the saved music and effects levels into
 * the sliders, places the mute toggle and hides sharing in the web build. The slider and mute
 * callbacks write straight into SoundManager's audio sources and ask it to save, so the sliders
 * and SoundManager hold the same levels. Sharing opens the native share sheet and logs one
 * analytics event when the sheet closes.
 */
using UnityEngine;
using UnityEngine.UI;

using VoxelBusters.NativePlugins;

public class OptionsManager : MonoBehaviour 
{
    private static OptionsManager instance = null;

    public static OptionsManager Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private Slider m_Music_Slider;
    [SerializeField]
    private Slider m_SFX_Slider;
    [SerializeField]
    private GameObject m_MuteButton;

    [SerializeField]
    private GameObject m_CreditsScreen;

    [SerializeField]
    private string m_ShareMessage;
    [SerializeField]
    private string m_ShareURL;
    [SerializeField]
    private GameObject m_ShareButton;

    /// <summary>
    /// Section used to access VoxelBuster's Native Plugin
    /// </summary>
    #region Native Plugin

    [SerializeField]
    eShareOptions[] m_excludedOptions = new eShareOptions[]{};    
    #endregion


    private void Awake()
    {
        // A later copy is not the stored instance, so its whole GameObject is removed and the
        // first copy stays reachable through Instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        SetLevels();
        ShareArea();
    }

    public void MusicVolume()
    {
        SoundManager.Instance.Music_Source.volume = m_Music_Slider.value;
        SoundManager.Instance.SaveSoundOptions();
    }

    public void SFXVolume()
    {
        // One slider sets four sources to the same level, so effects, voice, system and ambient
        // sounds cannot be balanced apart from this screen.
        SoundManager.Instance.SFX_Source.volume = m_SFX_Slider.value;
        SoundManager.Instance.Voice_Source.volume = m_SFX_Slider.value;
        SoundManager.Instance.System_Source.volume = m_SFX_Slider.value;
        SoundManager.Instance.Ambient_Source.volume = m_SFX_Slider.value;
        SoundManager.Instance.DynamicSourceVolume();
        SoundManager.Instance.SaveSoundOptions();
    }

    public void MuteSound()
    {
        SoundManager.Instance.MuteSound();
        CheckMuted();
    }

    private void CheckMuted()
    {
        if(SoundManager.Instance.Mute)
        {
            // The toggle knob only moves sideways: x is -65 when muted and 65 otherwise, and the
            // current y is kept.
            m_MuteButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-65f, m_MuteButton.GetComponent<RectTransform>().anchoredPosition.y);
        }
        else
        {
            m_MuteButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(65f, m_MuteButton.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    public void SetLevels()
    {
        CheckMuted();
        m_Music_Slider.value = GameManager.saveData.MusicVolume;
        m_SFX_Slider.value = GameManager.saveData.SFXVolume;
    }

    public void ToggleCredits()
    {
        m_CreditsScreen.SetActive(!m_CreditsScreen.activeSelf);
    }

    public void ShareButton()
    {
        ShareSheet _shareSheet = new ShareSheet();
        _shareSheet.Text = m_ShareMessage;
        _shareSheet.URL = m_ShareURL;
        _shareSheet.ExcludedShareOptions = m_excludedOptions;

        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);
    }

    private void ShareArea()
    {
        if (GameManager.Instance.WebVersion)
        {
            m_ShareButton.SetActive(false);
        }
    }

    void FinishedSharing(eShareResult _result)
    {
        // Logs the same event whatever eShareResult the sheet reports; the result is not read.
        GameManager.Instance.googleAnalytics.LogEvent("Options", "Share", string.Empty, 0);
    }
}
