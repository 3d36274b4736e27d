// Stand-in for part of Unity's UnityEngine module (Keyframe); it is not that library.
using System;

namespace UnityEngine
{
    // One key of an AnimationCurve: a value at a time, with the curve's slope as it arrives
    // (inTangent) and as it leaves (outTangent).
    [Serializable]
    public struct Keyframe
    {
        float m_Time;
        float m_Value;
        internal float inTangent;
        internal float outTangent;
        int m_TangentMode;

        // A key with flat tangents.
        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
            inTangent = 0f;
            outTangent = 0f;
            m_TangentMode = 0;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }

        // Kept with the key; evaluation uses only the tangents themselves.
        public int tangentMode { get { return m_TangentMode; } set { m_TangentMode = value; } }
    }
}
