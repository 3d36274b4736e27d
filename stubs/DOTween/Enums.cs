// Stand-in for DOTween (Demigiant's tweening plugin for Unity): its enums and delegates. This is
// not DOTween; it holds only what the game's scripts name.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    // OutQuad is the default ease of a tween, Linear that of a Sequence.
    public enum Ease { Linear, InOutSine, OutQuad, OutExpo }

    // Yoyo plays every other loop backwards.
    public enum LoopType { Restart, Yoyo }

    // Fast: each axis takes the shortest way, never more than 360 degrees.
    public enum RotateMode { Fast }

    public enum LogBehaviour { ErrorsOnly }
}
