// Stand-in for DOTween (Demigiant's tweening plugin for Unity): the shortcuts on Transform,
// RectTransform and Component that the game calls. This is not DOTween. Each tween's target is
// the component it was made on, so DOKill on that component kills it.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            System.Func<T, T, float, T> lerp, System.Func<T, T, T> add)
        {
            TweenerCore<T> t = new TweenerCore<T>(getter, setter, endValue, duration, lerp, add);
            t.target = target;
            return DOTween.Add(t);
        }

        static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(target, getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b);
        }

        static Tweener V3(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(target, getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b);
        }

        static Tweener V2(Component target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(target, getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b);
        }

        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored in this stub; RotateMode.Fast, which is DOTween's
            // default, is the only mode it has.
            return Rotate(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotate(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration);
        }

        // RotateMode.Fast: the Euler angles are tweened, each axis the shortest way to the end.
        static Tweener Rotate(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            TweenerCore<Vector3> t = new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b);
            t.absoluteEnd = (from, end) => from + new Vector3(Shortest(end.x - from.x), Shortest(end.y - from.y), Shortest(end.z - from.z));
            t.target = target;
            return DOTween.Add(t);
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f) return degrees - 360f;
            if (degrees < -180f) return degrees + 360f;
            return degrees;
        }

        // Shakes localPosition about vibrato times a second, each shake up to strength away and
        // turned by up to randomness degrees from the opposite of the last, smaller and smaller,
        // and ends where it started.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            int count = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
            Vector3[] offsets = new Vector3[count];
            Vector3 dir = Random.onUnitSphere;
            for (int i = 0; i < count - 1; i++)
            {
                offsets[i] = dir * (strength * (count - 1 - i) / (count - 1));
                dir = Quaternion.AngleAxis(Random.Range(-randomness, randomness), Random.onUnitSphere) * -dir;
            }
            ShakeTweener t = new ShakeTweener(target, offsets, snapping);
            t.duration = duration;
            t.ease = Ease.Linear;
            t.target = target;
            return DOTween.Add(t);
        }

        sealed class ShakeTweener : Tweener
        {
            readonly Transform transform;
            readonly Vector3[] offsets;     // the last one is zero
            readonly bool snapping;
            Vector3 origin;

            internal ShakeTweener(Transform transform, Vector3[] offsets, bool snapping)
            {
                this.transform = transform;
                this.offsets = offsets;
                this.snapping = snapping;
            }

            internal override void Startup() { origin = transform.localPosition; }

            internal override void Render(float ratio)
            {
                float s = Mathf.Clamp01(ratio) * offsets.Length;
                int i = Mathf.Min((int)s, offsets.Length - 1);
                Vector3 a = i == 0 ? Vector3.zero : offsets[i - 1];
                Vector3 p = origin + a + (offsets[i] - a) * (s - i);
                if (snapping) p = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
                transform.localPosition = p;
            }
        }

        // ---- RectTransform ----

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return V2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        // anchoredPosition with localPosition.z as the third value.
        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return V3(target, () => { Vector2 a = target.anchoredPosition; return new Vector3(a.x, a.y, target.localPosition.z); },
                v =>
                {
                    target.anchoredPosition = new Vector2(v.x, v.y);
                    Vector3 l = target.localPosition;
                    target.localPosition = new Vector3(l.x, l.y, v.z);
                }, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return V2(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        }

        // ---- Component ----

        // Kills the tweens made on this component (not those inside a Sequence); complete jumps them
        // to their end first and calls OnComplete.
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.Kill(target, complete);
        }
    }
}
