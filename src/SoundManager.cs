using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	public enum SoundType { SFX, Voice, System }
	public enum MusicState { Menu, Shop, Game }
	public AudioSource Music_Source, SFX_Source, Voice_Source, System_Source, Ambient_Source;
	public bool Mute;
	public List<AudioSource> DynamicSources;
	public void PlaySound(SoundType type, string soundName) { }
	public float PlaySoundRandom(SoundType type, string baseName) { return 0f; }   // returns clip length
	public void SetMusicState(MusicState state) { }
	public void ChangeTheme() { }
	public void SaveSoundOptions() { }
	public void MuteSound() { }
	public void AddDynamicSound(AudioSource source) { }
	public void DynamicSourceMute(bool mute) { }
	public void DynamicSourceVolume() { }
	public void SlowMoOn(float pitch) { }
}
