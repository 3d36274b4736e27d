// Stand-in for UnityEngine.AudioClip (Unity's audio module); not that library. Holds no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
    }
}
