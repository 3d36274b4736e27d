// Stand-in for a Curvy control point (FluffyUnderware.Curvy.CurvySplineSegment); not that library.
// A child GameObject of its CurvySpline. Each control point but the last of an open spline starts
// a segment that runs to the next one; Interpolate and GetNearestPointF work in the spline's local
// space, as Curvy's do. The segment data is filled in by CurvySpline.
using System;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        [NonSerialized] internal int index;
        [NonSerialized] internal float distance, length;
        // The points before, at the start, at the end and after this segment (spline-local).
        [NonSerialized] internal Vector3 p0, p1, p2, p3;
        // Sampled curve (spline-local), evenly spaced in F; null when no segment starts here.
        [NonSerialized] internal Vector3[] samples;

        // World position of the control point.
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public Vector3 Position { get { return transform.position; } }

        public CurvySpline Spline { get { return transform.parent != null ? transform.parent.GetComponent<CurvySpline>() : null; } }

        public int ControlPointIndex { get { Spline.Check(); return index; } }

        // Distance along the spline from its start to this control point.
        public float Distance { get { Spline.Check(); return distance; } }

        // Length of the segment starting here (0 for the last control point of an open spline).
        public float Length { get { Spline.Check(); return length; } }

        public bool IsFirstControlPoint { get { return ControlPointIndex == 0; } }

        public bool IsLastControlPoint { get { return ControlPointIndex == Spline.ControlPointCount - 1; } }

        public CurvySplineSegment NextControlPoint
        {
            get
            {
                CurvySpline spline = Spline;
                int i = ControlPointIndex + 1;
                if (i < spline.controlPoints.Count) return spline.controlPoints[i];
                return spline.Closed && spline.controlPoints.Count > 1 ? spline.controlPoints[0] : null;
            }
        }

        // Spline-local position at localF (0..1) on this segment, with the spline's interpolation.
        public Vector3 Interpolate(float localF) { return Interpolate(localF, Spline.Interpolation); }

        public Vector3 Interpolate(float localF, CurvyInterpolation interpolation)
        {
            Spline.Check();
            return Point(localF, interpolation);
        }

        // localF (0..1) of the point on this segment nearest to a spline-local position.
        public float GetNearestPointF(Vector3 localPosition)
        {
            Spline.Check();
            if (samples == null) return 0f;
            int steps = samples.Length - 1;
            float best = float.MaxValue, bestF = 0f;
            for (int k = 0; k < steps; k++)
            {
                Vector3 a = samples[k], ab = samples[k + 1] - a;
                float sq = ab.sqrMagnitude;
                float t = sq > 0f ? Mathf.Clamp01(Vector3.Dot(localPosition - a, ab) / sq) : 0f;
                float d = (a + ab * t - localPosition).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    bestF = (k + t) / steps;
                }
            }
            return bestF;
        }

        internal Vector3 Point(float f, CurvyInterpolation interpolation)
        {
            f = Mathf.Clamp01(f);
            if (interpolation == CurvyInterpolation.Linear) return Vector3.Lerp(p1, p2, f);
            // Uniform Catmull-Rom through p1 and p2.
            float f2 = f * f, f3 = f2 * f;
            return 0.5f * (2f * p1 + (p2 - p0) * f + (2f * p0 - 5f * p1 + 4f * p2 - p3) * f2 + (3f * p1 - p0 - 3f * p2 + p3) * f3);
        }

        // Direction of travel at f (not normalized).
        internal Vector3 Derivative(float f, CurvyInterpolation interpolation)
        {
            f = Mathf.Clamp01(f);
            if (interpolation == CurvyInterpolation.Linear) return p2 - p1;
            return 0.5f * ((p2 - p0) + 2f * (2f * p0 - 5f * p1 + 4f * p2 - p3) * f + 3f * (3f * p1 - p0 - 3f * p2 + p3) * f * f);
        }

        // Fills the segment from its four points, sampling the curve to measure its length.
        internal void Build(Vector3 before, Vector3 start, Vector3 end, Vector3 after, CurvyInterpolation interpolation)
        {
            p0 = before;
            p1 = start;
            p2 = end;
            p3 = after;
            int steps = interpolation == CurvyInterpolation.Linear ? 1 : 32;
            samples = new Vector3[steps + 1];
            length = 0f;
            for (int k = 0; k <= steps; k++)
            {
                samples[k] = Point((float)k / steps, interpolation);
                if (k > 0) length += (samples[k] - samples[k - 1]).magnitude;
            }
        }
    }
}
