// Stand-in for UnityEngine.AnimationClip (Unity's animation module); not that library. An empty
// asset: the scripts only keep references to clips.
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
    }
}
