// Stand-in for Unity's UnityEngine.AudioSource: keeps values; each Play/PlayOneShot is logged in Engine.PlayedSounds.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Mute;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool m_Playing;
        double m_StartedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        /// <summary>True from Play until the clip's length has run (real time, by pitch), or Stop; always while looping.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null) return false;
                if (m_Loop) return true;
                float p = System.Math.Abs(m_Pitch);
                return p > 0f && (Time.s_UnscaledTime - m_StartedAt) * p < m_Clip.length;
            }
        }

        bool CanPlay(AudioClip c)
        {
            if (c == null) return false;
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return false; }
            // Nothing is heard here. Each accepted Play or PlayOneShot only appends the object's
            // name and the clip's name to Engine.PlayedSounds, whereas Unity outputs the clip's
            // audio.
            Engine.PlayedSounds.Add((gameObject.name, c.name));
            return true;
        }

        public void Play()
        {
            if (!CanPlay(m_Clip)) return;
            m_Playing = true;
            m_StartedAt = Time.s_UnscaledTime;
        }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { CanPlay(clip); }

        internal override void EngineEnable() { if (m_PlayOnAwake && m_Clip != null) Play(); }
        internal override void EngineDisable() { m_Playing = false; }
    }
}
