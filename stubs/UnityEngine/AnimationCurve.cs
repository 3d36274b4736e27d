// Stand-in for part of Unity's UnityEngine module (AnimationCurve); it is not that library.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A curve through keys kept sorted by time. Between two keys it is the cubic Hermite
    // spline given by their values and tangents; before the first key and after the last it
    // holds that key's value.
    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        // A copy: changing the returned array does not change the curve until it is set back.
        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys.Clear(); foreach (Keyframe key in value) AddKey(key); }
        }

        public int length { get { return m_Keys.Count; } }

        // A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            AnimationCurve curve = new AnimationCurve();
            if (timeStart == timeEnd)
            {
                curve.AddKey(new Keyframe(timeStart, valueStart));
                return curve;
            }
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            Keyframe a = new Keyframe(timeStart, valueStart);
            a.inTangent = slope;
            a.outTangent = slope;
            Keyframe b = new Keyframe(timeEnd, valueEnd);
            b.inTangent = slope;
            b.outTangent = slope;
            curve.AddKey(a);
            curve.AddKey(b);
            return curve;
        }

        // Inserts the key in time order and returns its index, or -1 without adding it when a
        // key already sits at that exact time.
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time)
                i++;
            if (i < m_Keys.Count && m_Keys[i].time == key.time)
                return -1;
            m_Keys.Insert(i, key);
            return i;
        }

        public void RemoveKey(int index)
        {
            if (index < 0 || index >= m_Keys.Count)
                throw new ArgumentException("Index out of bounds.");
            m_Keys.RemoveAt(index);
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0)
                return 0f;
            if (time <= m_Keys[0].time)
                return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time)
                return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time <= time)
                i++;
            Keyframe k0 = m_Keys[i - 1];
            Keyframe k1 = m_Keys[i];
            // An infinite tangent makes a step: the value holds until the next key.
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
                return k0.value;
            float dt = k1.time - k0.time;
            float t = (time - k0.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
