// Stand-in for DOTween (Demigiant's tweening plugin for Unity): Sequence. This is not DOTween.
// A Sequence drives the tweens put into it (they leave the top-level updates); each starts at its
// insertion time. Moving the Sequence forward updates them in order, moving it back (Yoyo, or the
// rewind at the start of a Restart loop) in reverse order.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public Tween tween;
            public float at;
        }

        readonly List<Item> items = new List<Item>();
        float lastInsertAt;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Add(duration, t); }

        public Sequence Join(Tween t) { return Add(lastInsertAt, t); }

        public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t); }

        public Sequence AppendInterval(float interval)
        {
            lastInsertAt = duration;
            duration += interval;
            return this;
        }

        Sequence Add(float at, Tween t)
        {
            DOTween.Remove(t);
            if (t.loops < 0) t.loops = 1;
            lastInsertAt = at;
            items.Add(new Item { tween = t, at = at + t.delay });
            t.delay = 0f;
            duration = Mathf.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override void GotoElapsed(float to)
        {
            float from = elapsed;
            elapsed = to;
            int loop = LoopOf(from), last = LoopOf(to);
            if (to >= from)
            {
                for (; loop < last; loop++)
                {
                    float loopEnd = (loop + 1) * duration;
                    Span(LocalPosition(from, loop), LocalPosition(loopEnd, loop));
                    if (loopType == LoopType.Restart) Span(duration, 0f);
                    from = loopEnd;
                }
            }
            else
            {
                for (; loop > last; loop--)
                {
                    float loopStart = loop * duration;
                    Span(LocalPosition(from, loop), LocalPosition(loopStart, loop));
                    if (loopType == LoopType.Restart) Span(0f, duration);
                    from = loopStart;
                }
            }
            Span(LocalPosition(from, loop), LocalPosition(to, loop));
        }

        // Moves the nested tweens from one position inside a loop to another, through the ease.
        void Span(float from, float to)
        {
            from = duration * EasedRatio(from);
            to = duration * EasedRatio(to);
            if (to >= from) for (int i = 0; i < items.Count; i++) Move(items[i], to, true);
            else for (int i = items.Count - 1; i >= 0; i--) Move(items[i], to, false);
        }

        static void Move(Item item, float position, bool forward)
        {
            Tween t = item.tween;
            float local = Mathf.Clamp(position - item.at, 0f, t.FullDuration);
            bool fresh = !t.started;
            if (fresh)
            {
                if (!forward || position < item.at) return;
                t.started = true;
                t.Startup();
            }
            else if (local == t.elapsed) return;
            bool wasDone = !fresh && t.elapsed >= t.FullDuration;
            t.GotoElapsed(local);
            if (forward && !wasDone && local >= t.FullDuration) DOTween.Fire(t.onComplete);
        }
    }
}
