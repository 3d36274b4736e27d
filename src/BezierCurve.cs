/*
 * Returns world-space points on a Bezier curve by repeatedly lerping a copy of the local control
 * points down to one point.
 */
using UnityEngine;

/// <summary>
/// 贝塞尔曲线，控制点为本物体下的局部坐标
/// </summary>
public class BezierCurve : MonoBehaviour
{
    public Vector3[] points = new Vector3[0];

    /// <summary>
    /// 曲线上 t (0~1) 处的世界坐标
    /// </summary>
    public Vector3 GetPointAt(float t)
    {
        if (points.Length == 0)
        {
            return transform.position;
        }
        t = Mathf.Clamp01(t);
        Vector3[] temp = (Vector3[])points.Clone();
        // Each pass shrinks the live range by one; three points at t=0.5 first give two midpoints,
        // then the midpoint of those.
        for (int n = temp.Length - 1; n > 0; n--)
        {
            for (int i = 0; i < n; i++)
            {
                temp[i] = Vector3.Lerp(temp[i], temp[i + 1], t);
            }
        }
        return transform.TransformPoint(temp[0]);
    }
}
