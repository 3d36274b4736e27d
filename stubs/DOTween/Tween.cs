// Stand-in for DOTween (Demigiant's tweening plugin for Unity): the tween base classes. This is
// not DOTween. A tween's time after its delay is "elapsed", over all its loops; GotoElapsed moves
// it there and sets its target's value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float duration;        // one loop, delay not included
        internal float delay;
        internal int loops = 1;         // -1: infinite
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool relative;
        internal bool ignoreTimeScale;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool started;
        internal float elapsed;
        double clock;                   // seconds of updates, delay included

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // Takes the start values; called when the tween first plays (after its delay).
        internal virtual void Startup() { }

        internal abstract void GotoElapsed(float to);

        // The loop that elapsed time e falls in; the end of a loop still belongs to it.
        internal int LoopOf(float e)
        {
            if (duration <= 0f || e <= 0f) return 0;
            int loop = (int)Math.Ceiling((double)e / duration) - 1;
            return loops > 0 && loop > loops - 1 ? loops - 1 : loop;
        }

        // The position inside one loop (0..duration), read backwards in a Yoyo's odd loops.
        internal float LocalPosition(float e, int loop)
        {
            if (duration <= 0f) return 0f;
            float p = Mathf.Clamp(e - loop * duration, 0f, duration);
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - p : p;
        }

        // The eased share (0..1, more where the ease overshoots) of a position inside one loop.
        internal float EasedRatio(float position)
        {
            if (duration <= 0f) return 1f;
            float t = position / duration;
            if (easeCurve != null)
            {
                Keyframe[] keys = easeCurve.keys;
                return easeCurve.Evaluate(keys.Length == 0 ? t : t * keys[keys.Length - 1].time);
            }
            switch (ease)
            {
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
                default: return t;
            }
        }

        // One update of a top-level tween by dt seconds. The clock adds up in double, so that a
        // tween of 1 s is complete after 30 frames of 1/30 s.
        internal void Update(float dt)
        {
            clock += dt;
            if (clock < delay) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            float full = FullDuration;
            GotoElapsed((float)Math.Min(clock - delay, full));
            if (DOTween.targetLost || elapsed < full) return;
            DOTween.Remove(this);
            DOTween.Fire(onComplete);
        }

        // Jumps to the end (for DOKill(true)): the end values are set and OnComplete is called.
        internal void Complete()
        {
            if (loops < 0) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            GotoElapsed(FullDuration);
            DOTween.Remove(this);
            DOTween.Fire(onComplete);
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void Render(float ratio);

        internal override void GotoElapsed(float to)
        {
            elapsed = to;
            if (target is UnityEngine.Object o && o == null)
            {
                DOTween.targetLost = true;
                return;
            }
            Render(EasedRatio(LocalPosition(to, LoopOf(to))));
        }
    }

    // A tween of one value of type T through a getter and a setter.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        internal Func<T, T, T> absoluteEnd;     // (start, endValue) => end, when not relative
        T from, to;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            from = getter();
            if (relative) to = add(from, endValue);
            else to = absoluteEnd != null ? absoluteEnd(from, endValue) : endValue;
        }

        internal override void Render(float ratio) { setter(lerp(from, to, ratio)); }
    }
}
