/*
 * Plays the game's sounds. Every named clip goes out as a one-shot on the source of its channel
 * (SFX, Voice or System); PlaySoundRandom picks one of the numbered variants of a name and returns
 * its length. The music follows the music state: its own track for the menu and the shops, and in
 * the game the current level's Theme (music and ambience, day or night). The volumes and the mute
 * are read from the save in Awake and written back by SaveSoundOptions. Looping sounds in the world
 * register as dynamic sources: they take the SFX volume and are muted while the game is paused.
 * SlowMoOn bends the pitch of the SFX and voice sources. It is a singleton kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class SoundManager : MonoBehaviour
{
	public enum SoundType { SFX, Voice, System }
	public enum MusicState { Menu, Shop, Game }

	// The sources; the ones the scene leaves empty are made as children of this object
	public AudioSource Music_Source;
	public AudioSource SFX_Source;
	public AudioSource Voice_Source;
	public AudioSource System_Source;
	public AudioSource Ambient_Source;

	public bool Mute;

	// Looping sounds in the world, following the SFX volume
	public List<AudioSource> DynamicSources = new List<AudioSource>();

	// Every clip the game plays by name; numbered variants (name1..nameN) are what PlaySoundRandom picks from
	[SerializeField]
	private List<string> m_SoundNames = new List<string>
	{
		// Voice
		"idle_dizzy", "idle_flex", "idle_sweat", "idle_yell", "idle_shoot", "idle_thumb",
		"thorn_death", "spike_death", "infect_death", "snake_bite", "bugs_bitten", "powerup_collect",
		"jump1", "jump2", "jump3",
		"ragdoll_walla1", "ragdoll_walla2", "ragdoll_walla3", "ragdoll_walla4", "ragdoll_walla5", "ragdoll_walla6",
		"ragdoll_walla7", "ragdoll_walla8", "ragdoll_walla9", "ragdoll_walla10", "ragdoll_walla11", "ragdoll_walla12",
		"ragdoll_walla13", "ragdoll_walla14", "ragdoll_walla15", "ragdoll_walla16", "ragdoll_walla17",
		// SFX
		"land_platform", "land_grass2", "land_bouncer", "land_vine", "short_platform_slide", "grab_platform",
		"crash_platform", "platform_switch", "platform_rattle", "obstacle_hit", "bat_attack", "stretch", "hug", "collect",
		"ape_save", "shep_save", "tookie_save", "magnolia_save",
		"ape_cry_for_help", "shep_cry_for_help", "tookie_cry_for_help", "magnolia_cry_for_help",
		"shep_powerup", "tookie_powerup", "magnolia_powerup",
		"jetpack", "jetpack1", "jetpack2", "jetpack3",
		"ragdoll_crash1", "ragdoll_crash2", "ragdoll_crash3",
		"bug_bite1", "bug_bite2", "bug_bite3",
		// System
		"go", "oops", "buy", "undo", "powerup_activate",
		"button_press1", "button_press2", "button_press3",
	};

	[SerializeField]
	private AudioClip m_MenuMusic = Placeholder.Clip("menu_music");

	[SerializeField]
	private AudioClip m_ShopMusic = Placeholder.Clip("shop_music");

	// The game music and ambience of each level
	[SerializeField]
	private List<Theme> m_Themes = new List<Theme>
	{
		NewTheme(LevelManager.LevelArt.Sideways), NewTheme(LevelManager.LevelArt.Thicket),
		NewTheme(LevelManager.LevelArt.Waterfall), NewTheme(LevelManager.LevelArt.Mystery),
	};

	private Dictionary<string, AudioClip> m_Clips = new Dictionary<string, AudioClip>();

	private MusicState m_MusicState;

	//this is the singleton
	private static SoundManager instance = null;
	public static SoundManager Instance { get { return instance; } }

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		foreach (string soundName in m_SoundNames)
			m_Clips[soundName] = Placeholder.Clip(soundName);

		Music_Source = MakeSource(Music_Source, "Music");
		SFX_Source = MakeSource(SFX_Source, "SFX");
		Voice_Source = MakeSource(Voice_Source, "Voice");
		System_Source = MakeSource(System_Source, "System");
		Ambient_Source = MakeSource(Ambient_Source, "Ambient");
		Music_Source.loop = true;
		Ambient_Source.loop = true;

		// The saved options
		Music_Source.volume = GameManager.saveData.MusicVolume;
		SFX_Source.volume = GameManager.saveData.SFXVolume;
		Voice_Source.volume = GameManager.saveData.SFXVolume;
		System_Source.volume = GameManager.saveData.SFXVolume;
		Ambient_Source.volume = GameManager.saveData.SFXVolume;
		Mute = GameManager.saveData.muteSound;
		ApplyMute();
	}

	private AudioSource MakeSource(AudioSource source, string sourceName)
	{
		if (source)
			return source;
		GameObject child = new GameObject(sourceName);
		child.transform.SetParent(transform);
		return child.AddComponent<AudioSource>();
	}

	private AudioSource GetSource(SoundType type)
	{
		switch (type)
		{
		case SoundType.Voice:
			return Voice_Source;
		case SoundType.System:
			return System_Source;
		default:
			return SFX_Source;
		}
	}

	// Plays the named clip on the channel's source; a name with no clip plays nothing
	public void PlaySound(SoundType type, string soundName)
	{
		AudioClip clip;
		if (soundName != null && m_Clips.TryGetValue(soundName, out clip))
			GetSource(type).PlayOneShot(clip);
		else
			Debug.LogWarning("SoundManager: no sound named " + soundName);
	}

	// Plays one of baseName1..baseNameN at random and returns its length in seconds
	public float PlaySoundRandom(SoundType type, string baseName)
	{
		List<string> variants = m_SoundNames.FindAll(n => n.Length > baseName.Length && n.StartsWith(baseName) && char.IsDigit(n[baseName.Length]));
		if (variants.Count == 0)
			return 0f;
		string soundName = variants[Random.Range(0, variants.Count)];
		PlaySound(type, soundName);
		return m_Clips[soundName].length;
	}

	// Setting the state it is already in keeps the track going
	public void SetMusicState(MusicState state)
	{
		m_MusicState = state;
		ChangeTheme();
	}

	// Plays the music of the music state; in the game, the current level's music and ambience for the time of day
	public void ChangeTheme()
	{
		switch (m_MusicState)
		{
		case MusicState.Menu:
			PlayLoop(Music_Source, m_MenuMusic);
			PlayLoop(Ambient_Source, null);
			break;
		case MusicState.Shop:
			PlayLoop(Music_Source, m_ShopMusic);
			PlayLoop(Ambient_Source, null);
			break;
		case MusicState.Game:
			Theme theme = m_Themes.Find(t => t.Level == LevelManager.Instance.currentArt);
			bool day = GameManager.Instance.timeMode == GameManager.TimeMode.Day;
			PlayLoop(Music_Source, day ? theme.MusicDay : theme.MusicNight);
			PlayLoop(Ambient_Source, day ? theme.AmbientDay : theme.AmbientNight);
			break;
		}
	}

	private void PlayLoop(AudioSource source, AudioClip clip)
	{
		if (source.clip == clip && (source.isPlaying || !clip))
			return;
		source.clip = clip;
		if (clip)
			source.Play();
		else
			source.Stop();
	}

	// Writes the volumes and the mute into the save and saves
	public void SaveSoundOptions()
	{
		GameManager.saveData.MusicVolume = Music_Source.volume;
		GameManager.saveData.SFXVolume = SFX_Source.volume;
		GameManager.saveData.muteSound = Mute;
		GameSaveSystem.Instance.SaveGame();
	}

	// Toggles the mute on every source and saves it
	public void MuteSound()
	{
		Mute = !Mute;
		ApplyMute();
		SaveSoundOptions();
	}

	private void ApplyMute()
	{
		Music_Source.mute = Mute;
		SFX_Source.mute = Mute;
		Voice_Source.mute = Mute;
		System_Source.mute = Mute;
		Ambient_Source.mute = Mute;
		DynamicSourceMute(Mute);
	}

	// Registers a looping world sound (once) and gives it the SFX volume and the mute
	public void AddDynamicSound(AudioSource source)
	{
		if (!DynamicSources.Contains(source))
			DynamicSources.Add(source);
		source.volume = SFX_Source.volume;
		source.mute = Mute;
	}

	// Mutes (pause, pop-ups) or unmutes the world sounds; destroyed ones are skipped
	public void DynamicSourceMute(bool mute)
	{
		foreach (AudioSource source in DynamicSources)
			if (source)
				source.mute = mute;
	}

	// Gives the world sounds the SFX volume
	public void DynamicSourceVolume()
	{
		foreach (AudioSource source in DynamicSources)
			if (source)
				source.volume = SFX_Source.volume;
	}

	// The pitch of the SFX and voice sources during slow motion; 1 is normal
	public void SlowMoOn(float pitch)
	{
		SFX_Source.pitch = pitch;
		Voice_Source.pitch = pitch;
	}

	// A level's theme with blank clips named after the level and the mode
	private static Theme NewTheme(LevelManager.LevelArt level)
	{
		Theme theme = new Theme();
		theme.Level = level;
		theme.MusicDay = Placeholder.Clip(level + "_music_day");
		theme.MusicNight = Placeholder.Clip(level + "_music_night");
		theme.AmbientDay = Placeholder.Clip(level + "_ambient_day");
		theme.AmbientNight = Placeholder.Clip(level + "_ambient_night");
		return theme;
	}
}
