/*
 * Attached to a road's end control point, this picks where a vehicle goes on reaching the
 * crossing: a random out-road of that crossing. The lane back along the same street is excluded
 * unless it is the only choice. cross stays null until TrafficCross.InitTrafficCross runs, and
 * until then GetNextTarget returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

/// <summary>
/// 道路在路口处的端点，挂在道路的首个或末个控制点上
/// </summary>
public class TrafficCrossPointInfo : MonoBehaviour
{
    //所属路口(TrafficCross.InitTrafficCross 设置)
    public TrafficCross cross;

    public CurvySplineSegment controlPoint
    {
        get
        {
            return GetComponent<CurvySplineSegment>();
        }
    }

    /// <summary>
    /// 到达路口后的下一个目标：随机一条从路口驶出的道路的起点，不掉头时优先
    /// </summary>
    public CurvySplineSegment GetNextTarget()
    {
        if (cross == null)
        {
            return null;
        }
        CurvySpline road = controlPoint.Spline;
        CurvySpline inverseRoad = cross.GetInverseConnectedRoad(road);
        List<CurvySpline> nextRoads = cross.GetOutRoads();
        if (nextRoads.Count > 1)
        {
            // The reverse lane is removed only when another road remains; if inverseRoad is null
            // or not in the list, Remove changes nothing.
            nextRoads.Remove(inverseRoad);
        }
        if (nextRoads.Count == 0)
        {
            return null;
        }
        return nextRoads[Random.Range(0, nextRoads.Count)].FirstVisibleControlPoint;
    }
}
