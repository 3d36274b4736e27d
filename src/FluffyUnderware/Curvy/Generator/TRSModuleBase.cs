/*
 * Stores a translation, a per-axis Euler rotation and a scale, and combines them into one
 * transform matrix. Every setter assigns Dirty = true, even when the new value equals the old one.
 */
using UnityEngine;
using FluffyUnderware.DevTools;


namespace FluffyUnderware.Curvy.Generator
{
    public class TRSModuleBase : CGModule
    {
        [VectorEx]
        [SerializeField]
        private Vector3 m_Transpose;

        [VectorEx]
        [SerializeField]
        private Vector3 m_Rotation;

        [VectorEx]
        [SerializeField]
        private Vector3 m_Scale = Vector3.one;

        public Vector3 Transpose
        {
            get { return m_Transpose; }
            set
            {
                if (m_Transpose != value)
                {
                    m_Transpose = value;
                }
                Dirty = true;
            }
        }

        public Vector3 Rotation
        {
            get { return m_Rotation; }
            set
            {
                if (m_Rotation != value)
                {
                    m_Rotation = value;
                }
                Dirty = true;
            }
        }

        public Vector3 Scale
        {
            get { return m_Scale; }
            set
            {
                if (m_Scale != value)
                {
                    m_Scale = value;
                }
                Dirty = true;
            }
        }

        public Matrix4x4 Matrix
        {
            get
            {
                // Applied to a point, this matrix scales first, then rotates, then translates.
                // Rotation is read in degrees, as Quaternion.Euler expects.
                return Matrix4x4.TRS(Transpose, Quaternion.Euler(Rotation), Scale);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // These assignments run after base.OnEnable, so they are the values left in place.
            Properties.MinWidth = 200;
            Properties.LabelWidth = 50;
        }

    }
}
