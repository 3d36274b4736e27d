// Stand-in for part of Unity's UnityEngine module (Rect); it is not that library.
using System;

namespace UnityEngine
{
    // A 2D rectangle given by its corner (x, y) and its width and height.
    [Serializable]
    public struct Rect
    {
        float m_X;
        float m_Y;
        float m_Width;
        float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_X = x;
            m_Y = y;
            m_Width = width;
            m_Height = height;
        }

        public float width { get { return m_Width; } }
        public float height { get { return m_Height; } }

        public Vector2 position
        {
            get { return new Vector2(m_X, m_Y); }
            set { m_X = value.x; m_Y = value.y; }
        }

        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set { m_Width = value.x; m_Height = value.y; }
        }
    }
}
