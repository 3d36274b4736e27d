// Stand-in for UnityEngine.RectOffset (Unity's engine module); not that library. The four
// margins that a layout group keeps.
using System;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        [SerializeField] int m_Left;

        public RectOffset() { }

        public int left { get { return m_Left; } set { m_Left = value; } }
    }
}
