// Stand-in for the Curvy spline component (FluffyUnderware.Curvy.CurvySpline); not that library.
// The control points are the child GameObjects holding a CurvySplineSegment, in sibling order, and
// their local positions are the spline's points. Geometry (segments, lengths, samples) is worked
// out again whenever the points, Closed or Interpolation have changed since it was last built, so
// it is right even on a disabled spline. A TF (0..1 over the whole spline) is spread evenly over
// the segments, as in Curvy; positions and directions are in the spline's local space.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        [SerializeField] CurvyInterpolation m_Interpolation = CurvyInterpolation.CatmullRom;
        [SerializeField] bool m_Closed;

        [NonSerialized] internal readonly List<CurvySplineSegment> controlPoints = new List<CurvySplineSegment>();
        [NonSerialized] readonly List<CurvySplineSegment> segments = new List<CurvySplineSegment>();
        // What the geometry was built from.
        [NonSerialized] readonly List<Vector3> builtPositions = new List<Vector3>();
        [NonSerialized] bool built, builtClosed;
        [NonSerialized] CurvyInterpolation builtInterpolation;
        [NonSerialized] float length;

        public CurvyInterpolation Interpolation { get { return m_Interpolation; } set { m_Interpolation = value; } }

        public bool Closed { get { return m_Closed; } set { m_Closed = value; } }

        public List<CurvySplineSegment> ControlPoints { get { Check(); return controlPoints; } }

        public int ControlPointCount { get { Check(); return controlPoints.Count; } }

        // Number of segments.
        public int Count { get { Check(); return segments.Count; } }

        // The segment with that index, or null.
        public CurvySplineSegment this[int idx]
        {
            get
            {
                Check();
                return idx > -1 && idx < segments.Count ? segments[idx] : null;
            }
        }

        public CurvySplineSegment FirstVisibleControlPoint { get { return ControlPointCount > 0 ? controlPoints[0] : null; } }

        // The control point the last segment ends at.
        public CurvySplineSegment LastVisibleControlPoint
        {
            get
            {
                int n = ControlPointCount;
                if (n == 0) return null;
                return m_Closed ? controlPoints[0] : controlPoints[n - 1];
            }
        }

        public float Length { get { Check(); return length; } }

        // Adds control points at these spline-local positions to the end.
        public CurvySplineSegment[] Add(params Vector3[] positions)
        {
            CurvySplineSegment[] added = new CurvySplineSegment[positions.Length];
            for (int i = 0; i < positions.Length; i++) added[i] = Create(ControlPointCount, positions[i]);
            return added;
        }

        // Adds a control point after insertAfter, halfway along its segment (on it, when no segment
        // starts there). Geometry is always rebuilt on demand, so refresh changes nothing here.
        public CurvySplineSegment Add(CurvySplineSegment insertAfter, bool refresh)
        {
            int i = insertAfter.ControlPointIndex;
            Vector3 at = insertAfter.samples != null ? insertAfter.Interpolate(0.5f) : insertAfter.transform.localPosition;
            return Create(i + 1, at);
        }

        // Adds a control point before controlPoint (at the start for null), halfway along the
        // segment that leads to it.
        public CurvySplineSegment InsertBefore(CurvySplineSegment controlPoint)
        {
            int n = ControlPointCount;
            if (controlPoint == null) return Create(0, n > 0 ? controlPoints[0].transform.localPosition : Vector3.zero);
            int i = controlPoint.ControlPointIndex;
            CurvySplineSegment previous = i > 0 ? controlPoints[i - 1] : (m_Closed && n > 1 ? controlPoints[n - 1] : null);
            Vector3 at = previous != null ? previous.Interpolate(0.5f) : controlPoint.transform.localPosition;
            return Create(i, at);
        }

        public void Delete(CurvySplineSegment controlPoint)
        {
            if (controlPoint == null) return;
            DestroyImmediate(controlPoint.gameObject);
            built = false;
        }

        public void Refresh()
        {
            built = false;
            Check();
        }

        public void RefreshImmediately(bool refreshLength, bool refreshOrientation, bool skipIfInitialized = false)
        {
            Refresh();
        }

        public void SetDirtyAll(bool dirtyCurve, bool dirtyOrientation)
        {
            built = false;
        }

        // Moves the spline's origin to a point of the control points' bounds (-1..1 on each axis,
        // 0 = centre) and keeps the control points where they are in the world.
        public void SetPivot(float xRel, float yRel, float zRel, bool preview)
        {
            if (ControlPointCount == 0) return;
            Vector3 min = controlPoints[0].transform.localPosition, max = min;
            foreach (CurvySplineSegment cp in controlPoints)
            {
                Vector3 p = cp.transform.localPosition;
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
            Vector3 c = (min + max) * 0.5f, e = (max - min) * 0.5f;
            Vector3 pivot = new Vector3(c.x + e.x * xRel, c.y + e.y * yRel, c.z + e.z * zRel);
            Vector3 worldPivot = transform.TransformPoint(pivot);
            foreach (CurvySplineSegment cp in controlPoints) cp.transform.localPosition -= pivot;
            transform.position = worldPivot;
            Refresh();
        }

        // The segment at that distance from the start, and the distance into it.
        public CurvySplineSegment DistanceToSegment(float distance, out float localDistance, CurvyClamping clamping = CurvyClamping.Clamp)
        {
            Check();
            localDistance = 0f;
            if (segments.Count == 0) return null;
            distance = Clamp(distance, length, clamping);
            CurvySplineSegment seg = segments[0];
            foreach (CurvySplineSegment s in segments)
                if (s.distance <= distance) seg = s;
            localDistance = Mathf.Min(distance - seg.distance, seg.length);
            return seg;
        }

        // Normalized direction of travel at tf.
        public Vector3 GetTangent(float tf)
        {
            float f;
            CurvySplineSegment seg = TFToSegment(tf, out f);
            return seg != null ? seg.Derivative(f, m_Interpolation).normalized : Vector3.zero;
        }

        // Up vector at tf: the spline's up (local y) turned square to the tangent.
        public Vector3 GetOrientationUpFast(float tf)
        {
            return UpFor(GetTangent(tf));
        }

        static Vector3 UpFor(Vector3 tangent)
        {
            return (Vector3.up - tangent * Vector3.Dot(Vector3.up, tangent)).normalized;
        }

        static float Clamp(float d, float max, CurvyClamping clamping)
        {
            if (clamping == CurvyClamping.Loop) return Mathf.Repeat(d, max);
            if (clamping == CurvyClamping.PingPong) return max - Mathf.Abs(Mathf.Repeat(d, 2f * max) - max);
            return Mathf.Clamp(d, 0f, max);
        }

        CurvySplineSegment TFToSegment(float tf, out float localF)
        {
            Check();
            localF = 0f;
            if (segments.Count == 0) return null;
            float f = Mathf.Clamp01(tf) * segments.Count;
            int i = Mathf.Min(Mathf.FloorToInt(f), segments.Count - 1);
            localF = f - i;
            return segments[i];
        }

        // A new control point GameObject at a spline-local position, as the index-th control point.
        CurvySplineSegment Create(int index, Vector3 localPosition)
        {
            Check();
            GameObject go = new GameObject("CP" + controlPoints.Count.ToString("D4"));
            go.transform.SetParent(transform, false);
            go.transform.localPosition = localPosition;
            int sibling = index < controlPoints.Count ? controlPoints[index].transform.GetSiblingIndex() : transform.childCount - 1;
            go.transform.SetSiblingIndex(sibling);
            CurvySplineSegment cp = go.AddComponent<CurvySplineSegment>();
            built = false;
            return cp;
        }

        // Gathers the control points and rebuilds the geometry when anything it was built from
        // changed. The list is left alone while nothing changed, so a caller may walk it.
        internal void Check()
        {
            bool same = built && builtClosed == m_Closed && builtInterpolation == m_Interpolation;
            int k = 0;
            foreach (Transform child in transform)
            {
                CurvySplineSegment cp = child.GetComponent<CurvySplineSegment>();
                if (cp == null) continue;
                same = same && k < controlPoints.Count && ReferenceEquals(controlPoints[k], cp) && builtPositions[k].Equals(child.localPosition);
                k++;
            }
            if (same && k == controlPoints.Count) return;
            controlPoints.Clear();
            foreach (Transform child in transform)
            {
                CurvySplineSegment cp = child.GetComponent<CurvySplineSegment>();
                if (cp != null) controlPoints.Add(cp);
            }
            Build();
        }

        void Build()
        {
            int n = controlPoints.Count;
            int count = n < 2 ? 0 : (m_Closed ? n : n - 1);
            segments.Clear();
            builtPositions.Clear();
            length = 0f;
            for (int i = 0; i < n; i++)
            {
                CurvySplineSegment cp = controlPoints[i];
                builtPositions.Add(cp.transform.localPosition);
                cp.index = i;
                cp.distance = length;
                cp.length = 0f;
                cp.samples = null;
                if (i >= count) continue;
                cp.Build(PointAt(i - 1), PointAt(i), PointAt(i + 1), PointAt(i + 2), m_Interpolation);
                segments.Add(cp);
                length += cp.length;
            }
            built = true;
            builtClosed = m_Closed;
            builtInterpolation = m_Interpolation;
            // Each control point faces along the spline, as Curvy's baked orientation does.
            for (int i = 0; i < n && count > 0; i++)
            {
                Vector3 t = i < count ? segments[i].Derivative(0f, m_Interpolation) : segments[count - 1].Derivative(1f, m_Interpolation);
                if (t.sqrMagnitude > 0f) controlPoints[i].transform.localRotation = Quaternion.LookRotation(t, UpFor(t.normalized));
            }
        }

        // Local position of the i-th control point; an open spline repeats its end points.
        Vector3 PointAt(int i)
        {
            int n = controlPoints.Count;
            i = m_Closed ? (i % n + n) % n : Mathf.Clamp(i, 0, n - 1);
            return controlPoints[i].transform.localPosition;
        }
    }
}
