// Stand-in for UnityEngine.AudioClip (Unity's audio module); not that library. Holds no sound,
// only its length.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] float m_Length;

        AudioClip() { }

        /// <summary>Length in seconds.</summary>
        public float length { get { return m_Length; } }
    }
}
