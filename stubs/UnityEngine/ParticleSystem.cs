// Stand-in for UnityEngine.ParticleSystem (Unity's particle module); not that library. No
// particles are made; the system keeps when it played and last emitted, in the host's scaled time
// (Time.time, the sum of Time.deltaTime). A playing system is alive. One that does not loop stops
// emitting after `duration` and stops playing once its last particles have lived `startLifetime`.
// Play, Clear and IsAlive take the child systems too unless told otherwise, as in Unity.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Loop = true;
        [SerializeField] bool m_EnableEmission = true;
        [SerializeField] float m_StartLifetime = 5f;
        [SerializeField] float m_StartSpeed = 5f;
        [SerializeField] float m_StartSize = 1f;

        [NonSerialized] bool playing;
        [NonSerialized] float playedAt, advancedAt;
        [NonSerialized] float lastEmit = float.NegativeInfinity;

        public float duration { get { return m_Duration; } set { m_Duration = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
        public float startSpeed { get { return m_StartSpeed; } set { m_StartSpeed = value; } }
        public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }

        public bool enableEmission
        {
            get { return m_EnableEmission; }
            set { Advance(); m_EnableEmission = value; }
        }

        public bool isPlaying { get { Advance(); return playing; } }

        // Brings the system to now: notes the last moment it emitted since the previous call (the
        // emission flag has not changed in between) and ends a finished run.
        void Advance()
        {
            float now = Time.time;
            if (playing && m_EnableEmission)
            {
                float end = m_Loop ? now : Mathf.Min(now, playedAt + m_Duration);
                if (end >= advancedAt) lastEmit = Mathf.Max(lastEmit, end);
            }
            advancedAt = now;
            if (playing && !m_Loop && now >= playedAt + m_Duration && !(now - lastEmit < m_StartLifetime))
                playing = false;
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Advance();
                if (ps.playing) continue;
                ps.playing = true;
                ps.playedAt = Time.time;
            }
        }

        // Removes the particles; a system still emitting goes on.
        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Advance();
                ps.lastEmit = float.NegativeInfinity;
                ps.Advance();
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Advance();
                if (ps.playing || Time.time - ps.lastEmit < ps.m_StartLifetime) return true;
            }
            return false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
