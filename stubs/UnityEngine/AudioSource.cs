// Stand-in for UnityEngine.AudioSource (Unity's audio module); not that library. No sound is
// made: Play and Stop keep state; a clip holds no sound here, so one that does not loop is over
// as soon as it is played.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_Mute;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_SpatialBlend;
        [SerializeField] float m_MinDistance = 1f;
        [SerializeField] float m_MaxDistance = 500f;

        [NonSerialized] bool playing;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }
        public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
        public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }

        // A disabled or inactive source is not heard; a clip that does not loop is over at once.
        public bool isPlaying
        {
            get
            {
                if (!playing || m_Clip == null || !isActiveAndEnabled) return false;
                return m_Loop;
            }
        }

        // Plays the clip from its start; a disabled source does not play, as in Unity.
        public void Play()
        {
            if (!isActiveAndEnabled) return;
            playing = true;
        }

        public void Stop() { playing = false; }
    }
}
