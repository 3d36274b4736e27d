/*
 * Static helpers that convert between world positions, spline-local positions, whole-spline
 * fractions (tf) and segments on a Curvy spline. The nearest-point search works in the spline's
 * local space: the world input is transformed in, every segment in range is searched, and the hit
 * is transformed back out. A tf maps to distance as tf times the spline length, and a
 * segment-local fraction maps back through the segment's start distance.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class TrafficNavigationRoadAdapter : MonoBehaviour {

    /// <param name="worldPosition">世界空间坐标</param>
    /// <param name="worldnearstPosition">输出世界空间包含局部缩放不包含角度变化的坐标</param>
    public static float GetNearestPointTF(CurvySpline road, Vector3 worldPosition, out Vector3 worldnearstPosition) {
        float tf = 0;
        // Converts to local space because the search compares against segment interpolation in
        // local coordinates.
        worldPosition = LocalPosition(road, worldPosition);
        tf = GetNearestLocalPointTF(road, worldPosition, out worldnearstPosition);
        worldnearstPosition = WorldPosition(road, worldnearstPosition);
        return tf;
    }
    public static CurvySplineSegment GetNearestPoint(CurvySpline road, Vector3 worldPosition, out Vector3 worldnearstPosition, out float tf) {
        tf = GetNearestPointTF(road, worldPosition, out worldnearstPosition);
        // The returned tf is also turned into the segment containing it.
        return TfToSegment(road, tf);
    }


    /// <summary>
    /// 获取指定道路上离目标点最近的最近的段比例和最近的位置,指的是局部坐标中而非世界坐标
    /// </summary>
    public static float GetNearestLocalPointTF(CurvySpline road, Vector3 p, out Vector3 nearest, int startSegmentIndex = 0, int stopSegmentIndex = -1) {
        // An empty spline returns -1 with the nearest point at zero.
        nearest = Vector3.zero;
        if (road.Count == 0)
            return -1;
        float dist = float.MaxValue,f=0;
        float nearestF = 0;
        CurvySplineSegment rs = null;
        // A stop index of -1 means the last segment. It is then turned into an exclusive bound;
        // for example, Count 5 with start 0 and stop -1 scans segments 0 to 4. The clamps always
        // leave at least one segment to scan, so rs is set.
        if (stopSegmentIndex == -1) {
            stopSegmentIndex = road.Count - 1;
        }
        startSegmentIndex = Mathf.Clamp(startSegmentIndex, 0, road.Count - 1);
        stopSegmentIndex = Mathf.Clamp(stopSegmentIndex + 1, startSegmentIndex + 1, road.Count);


        for (int i = startSegmentIndex; i < stopSegmentIndex; i++) {
            f = road[i].GetNearestPointF(p);
            Vector3 pos = road[i].Interpolate(f);

            float dis = (pos - p).sqrMagnitude;

            // Using <= means a tie goes to the later segment.
            if (dis <= dist) {
                rs = road[i];
                nearestF = f;
                nearest = pos;
                dist = dis;
            }
        }

        return SegmentToTF(rs, nearestF);
    }

    /// <summary>
    /// 获取指定tf的世界坐标
    /// </summary>
    public static Vector3 WorldPosition(CurvySpline road, float tf)
    {
        return WorldPosition(road, LocalPosition(road, tf));
    }
    /// <summary>
    /// 将局部坐标转换成世界坐标
    /// </summary>
    public static Vector3 WorldPosition(CurvySpline road, Vector3 localPosition)
    {
        return road.transform.TransformPoint(localPosition);
    }
    /// <summary>
    /// 将世界坐标转换成局部坐标
    /// </summary>
    public static Vector3 LocalPosition(CurvySpline road, Vector3 worldPosition)
    {
        return road.transform.InverseTransformPoint(worldPosition);
    }
    /// <summary>
    /// 获取指定段比例的局部坐标
    /// </summary>
    public static Vector3 LocalPosition(CurvySpline road,float tf) {
        float localF;
        CurvySplineSegment segment= TfToSegment(road, tf, out localF);
        // Returns zero when no segment is found.
        return segment ? segment.Interpolate(localF, road.Interpolation) : Vector3.zero; 
    }



    /// <summary>
    /// 获取段内比例在整条道路的比例
    /// </summary>
    public static float LocalFToTF(CurvySplineSegment segment, float localF=0)
    {
        return SegmentToTF(segment, localF);
    }
    /// <summary>
    /// 获取段内比例在整条道路的比例
    /// </summary>
    public static float SegmentToTF(CurvySplineSegment segment, float localF=0)
    {
        float returnValue = 0;
        // Example: a segment starting at distance 40 with length 20, localF 0.5 and spline length
        // 100 gives (40 + 10) / 100 = 0.5.
        returnValue = (segment.Distance + segment.Length * localF) / segment.Spline.Length;
        return returnValue;
    }
   
    /// <summary>
    /// 整条道路的段比例转换到段
    /// </summary>
    public static CurvySplineSegment TfToSegment(CurvySpline road, float tf) {
        float localTf = 0;
        return TfToSegment(road, tf, out localTf);
    }
    public static CurvySplineSegment TfToSegment(CurvySpline road, float tf, out float localTf)
    {
        float localDistance;
        // Clamping keeps tf outside 0 to 1 on the first or last segment.
        CurvySplineSegment segment= road.DistanceToSegment(road.Length * tf, out localDistance, CurvyClamping.Clamp);
        // Converts the leftover distance into a fraction of that segment; for example, 5 into a
        // 20-long segment gives 0.25.
        localTf = localDistance / segment.Length;
        return segment;
    }   
    public static CurvySplineSegment DistanceToSegment(CurvySpline road, float distance, out float localDistance)
    {
        return road.DistanceToSegment(distance, out localDistance, CurvyClamping.Clamp);
    }

    /// <summary>
    /// 获取某个段比例的上方向
    /// </summary>
    public static Vector3 TfToUpward(CurvySpline road, float tf) {

        return road.GetOrientationUpFast(tf);
    }
    /// <summary>
    /// 获取某个段比例的前方向
    /// </summary>
    public static Vector3 TfToForward(CurvySpline road, float tf) {

        return road.GetTangent(tf);
    }
    /// <summary>
    /// 获取某个段比例的右方向
    /// </summary>
    public static Vector3 TfToRightward(CurvySpline road, float tf) {

        // The right vector is the cross product of up and forward at the same tf.
        return Vector3.Cross(TfToUpward(road, tf), TfToForward(road, tf));
    }


   



   
}
