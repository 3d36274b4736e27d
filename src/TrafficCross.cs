/*
 * Road crossings for traffic: each TrafficCross groups, by street direction, the
 * TrafficCrossPointInfo components on the first or last control points of road splines. A road
 * whose first point is listed leaves this crossing, and one whose last point is listed enters it.
 * InitTrafficCross must run before GetTrafficCross, which finds a crossing through the point's
 * cross field. The other queries combine these lookups to find out-roads, neighbouring crossings,
 * roads between two crossings and the opposite lane of the same street.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

/// <summary>
/// 路口的一个方向（一条街），包含这条街的车道在此路口的端点
/// </summary>
[System.Serializable]
public class TrafficCrossDirection
{
    /// <summary>
    /// Lane endpoints of one street at this crossing; the list can hold both outgoing and incoming
    /// lanes.
    /// </summary>
    public List<TrafficCrossPointInfo> allPoints = new List<TrafficCrossPointInfo>();
}

/// <summary>
/// 交通路口
/// 道路以首个控制点从路口驶出，以末个控制点驶入路口
/// </summary>
public class TrafficCross : MonoBehaviour
{
    public List<TrafficCrossDirection> directions = new List<TrafficCrossDirection>();

    /// <summary>
    /// 端点登记所属路口
    /// </summary>
    public void InitTrafficCross()
    {
        for (int i = 0; i < directions.Count; i++)
        {
            var allPoints = directions[i].allPoints;
            for (int o = 0; o < allPoints.Count; o++)
            {
                // Back-link read by GetTrafficCross and GetNextTarget; until this runs, both see
                // no crossing.
                allPoints[o].cross = this;
            }
        }
    }

    /// <summary>
    /// 道路起点(start)或终点所在的路口
    /// </summary>
    public static TrafficCross GetTrafficCross(CurvySpline road, bool start)
    {
        CurvySplineSegment point = start ? road.FirstVisibleControlPoint : road.LastVisibleControlPoint;
        // Returns null when the end has no visible control point or no TrafficCrossPointInfo, or
        // when the point has not been initialised.
        TrafficCrossPointInfo info = point != null ? point.GetComponent<TrafficCrossPointInfo>() : null;
        return info != null ? info.cross : null;
    }

    //道路从此路口驶出（道路起点在此路口）
    public bool IsPointInConnect(CurvySpline road)
    {
        return GetDirection(road, true) != null;
    }

    //道路驶入此路口（道路终点在此路口）
    public bool IsPointOutConnect(CurvySpline road)
    {
        return GetDirection(road, false) != null;
    }

    //道路是否连接此路口
    public bool ConnectedRoads(CurvySpline road)
    {
        return IsPointInConnect(road) || IsPointOutConnect(road);
    }

    /// <summary>
    /// 连接两个路口的道路，outward为从此路口驶向other，否则为从other驶来
    /// </summary>
    public List<CurvySpline> ConnectedRoads(TrafficCross other, bool outward = true)
    {
        List<CurvySpline> roads = new List<CurvySpline>();
        ConnectedRoads(other, ref roads, outward);
        return roads;
    }

    public void ConnectedRoads(TrafficCross other, ref List<CurvySpline> roads, bool outward = true)
    {
        for (int i = 0; i < directions.Count; i++)
        {
            var allPoints = directions[i].allPoints;
            for (int o = 0; o < allPoints.Count; o++)
            {
                var controlPoint = allPoints[o].controlPoint;
                CurvySpline road = controlPoint.Spline;
                // With outward true, the listed point must be the road's first point and the
                // road's end must lie at other. With outward false, the listed point is the road's
                // end and its start must lie at other. Roads already in the list are skipped, so a
                // caller can collect results over several calls without duplicates.
                if (controlPoint.IsFirstControlPoint == outward && GetTrafficCross(road, !outward) == other && !roads.Contains(road))
                {
                    roads.Add(road);
                }
            }
        }
    }

    //从此路口驶出的道路
    public List<CurvySpline> GetOutRoads()
    {
        List<CurvySpline> roads = new List<CurvySpline>();
        for (int i = 0; i < directions.Count; i++)
        {
            var allPoints = directions[i].allPoints;
            for (int o = 0; o < allPoints.Count; o++)
            {
                // Only outgoing lanes are added; there is no duplicate check here.
                if (allPoints[o].controlPoint.IsFirstControlPoint)
                {
                    roads.Add(allPoints[o].controlPoint.Spline);
                }
            }
        }
        return roads;
    }

    //驶出的道路可到达的路口
    public List<TrafficCross> ConnectedCross()
    {
        List<TrafficCross> crossList = new List<TrafficCross>();
        List<CurvySpline> roads = GetOutRoads();
        for (int i = 0; i < roads.Count; i++)
        {
            // For example, two out-roads that both end at crossing B add B once, and an out-road
            // with no crossing at its end is skipped.
            TrafficCross next = GetTrafficCross(roads[i], false);
            if (next != null && !crossList.Contains(next))
            {
                crossList.Add(next);
            }
        }
        return crossList;
    }

    //两个路口之间是否有道路直接相连
    public bool ConnectedCross(TrafficCross other)
    {
        // Both directions are checked, so a single road coming from other into this crossing also
        // counts.
        return ConnectedRoads(other).Count > 0 || ConnectedRoads(other, false).Count > 0;
    }

    //道路另一端的路口
    public TrafficCross ConnectedCross(CurvySpline road)
    {
        // If the road both starts and ends here, the crossing at its end is returned, which is
        // this one.
        if (IsPointInConnect(road))
        {
            return GetTrafficCross(road, false);
        }
        if (IsPointOutConnect(road))
        {
            return GetTrafficCross(road, true);
        }
        return null;
    }

    //道路是否连接此路口和nextCross
    public bool ConnectedCross(TrafficCross nextCross, CurvySpline road)
    {
        return ConnectedCross(road) == nextCross;
    }

    //两条道路是否在此路口的同一方向（同一条街的车道）
    public bool ConnectedCross(CurvySpline roadA, CurvySpline roadB)
    {
        for (int i = 0; i < directions.Count; i++)
        {
            // True when one direction lists a point of each road; passing the same road twice
            // gives true whenever it is listed.
            if (HasRoad(directions[i], roadA) && HasRoad(directions[i], roadB))
            {
                return true;
            }
        }
        return false;
    }

    //两个路口之间是否有不止一条街相连
    public bool AmbiguousConnectedCross(TrafficCross other)
    {
        int count = 0;
        for (int i = 0; i < directions.Count; i++)
        {
            var allPoints = directions[i].allPoints;
            for (int o = 0; o < allPoints.Count; o++)
            {
                // Directions are counted, not roads: the break stops after the first match, so a
                // street with two lanes to other counts once. Two streets that both lead to other
                // give 2, which returns true.
                if (ConnectedCross(allPoints[o].controlPoint.Spline) == other)
                {
                    count++;
                    break;
                }
            }
        }
        return count > 1;
    }

    /// <summary>
    /// 同一方向上与此道路反向的道路
    /// </summary>
    public CurvySpline GetInverseConnectedRoad(CurvySpline road)
    {
        // start records which end of the road is listed here; for a road that is not connected,
        // GetDirection below returns null.
        bool start = IsPointInConnect(road);
        TrafficCrossDirection direction = GetDirection(road, start);
        if (direction == null)
        {
            return null;
        }
        for (int o = 0; o < direction.allPoints.Count; o++)
        {
            // Picks the first lane in the same direction with its opposite end here, which is the
            // lane running the other way. For example, for a road that ends here, this returns a
            // road of the same street that starts here; a street with one lane returns null.
            if (direction.allPoints[o].controlPoint.IsFirstControlPoint != start)
            {
                return direction.allPoints[o].controlPoint.Spline;
            }
        }
        return null;
    }

    //道路起点(start)或终点在此路口时所在的方向
    TrafficCrossDirection GetDirection(CurvySpline road, bool start)
    {
        for (int i = 0; i < directions.Count; i++)
        {
            var allPoints = directions[i].allPoints;
            for (int o = 0; o < allPoints.Count; o++)
            {
                // Both the road and the end must match, so a road with both ends at this crossing
                // finds the direction of the requested end.
                if (allPoints[o].controlPoint.Spline == road && allPoints[o].controlPoint.IsFirstControlPoint == start)
                {
                    return directions[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Ignores which end of the road is listed.
    /// </summary>
    static bool HasRoad(TrafficCrossDirection direction, CurvySpline road)
    {
        for (int o = 0; o < direction.allPoints.Count; o++)
        {
            if (direction.allPoints[o].controlPoint.Spline == road)
            {
                return true;
            }
        }
        return false;
    }
}
