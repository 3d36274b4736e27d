// Stand-in for DOTween (Demigiant's tweening plugin for Unity): DOVirtual. This is not DOTween.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        // A Sequence holding only an interval, which calls back once it is over. It ignores
        // Time.timeScale unless told otherwise, as DOTween's does.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence().AppendInterval(delay);
            s.onComplete = callback;
            s.ignoreTimeScale = ignoreTimeScale;
            return s;
        }
    }
}
