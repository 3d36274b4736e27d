// Stand-in for DOTween (Demigiant's tweening plugin for Unity): the DOTween class and its hidden
// updater. This is not DOTween. Every tween plays from the next update after it is made and is
// killed once complete. A "[DOTween]" object (DontDestroyOnLoad), made when the first tween is,
// updates the top-level tweens each frame with Time.deltaTime, or Time.unscaledDeltaTime for
// tweens set with SetUpdate(true). As in DOTween's safe mode, a tween whose target was destroyed
// is killed without a word.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;
        internal static bool targetLost;

        static DOTween()
        {
            Host.Resetting += () =>
            {
                foreach (Tween t in tweens) t.active = false;
                tweens.Clear();
                updater = null;
            };
        }

        // Nothing to set up here: there is no pooling, safe mode is always on and nothing is logged.
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureUpdater();
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        // Kills every tween, without callbacks; destroy also removes the [DOTween] object.
        public static void Clear(bool destroy)
        {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
            if (destroy && updater != null) UnityEngine.Object.Destroy(updater.gameObject);
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureUpdater();
            tweens.Add(t);
            return t;
        }

        static void EnsureUpdater()
        {
            if (updater != null) return;
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            updater = go.AddComponent<DOTweenComponent>();
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        // Kills the top-level tweens whose target or id is targetOrId; complete first jumps them to
        // their end and calls OnComplete. A null target or id kills nothing.
        internal static void Kill(object targetOrId, bool complete)
        {
            if (targetOrId == null) return;
            foreach (Tween t in tweens.ToArray())
            {
                if (!ReferenceEquals(t.target, targetOrId) && !Equals(t.id, targetOrId)) continue;
                if (complete) t.Complete();
                Remove(t);
            }
        }

        // Calls a tween callback; an error in it is logged and does not stop the other tweens.
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        internal static void UpdateAll(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                targetLost = false;
                t.Update(t.ignoreTimeScale ? unscaledDeltaTime : deltaTime);
                if (targetLost) Remove(t);
            }
            targetLost = false;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.UpdateAll(Time.deltaTime, Time.unscaledDeltaTime); }
    }
}
