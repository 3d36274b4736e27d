/*
 * Tracks one end of a navigation route: a transform plus its snapped road, cross, control point,
 * world position and tf. It also keeps the previous cross, road and position so callers can detect
 * changes. FreshInfo records the current values as the baseline, and the Check methods compare
 * against it. The facing and connection helpers forward to nearstCross with nearstRoad, so both
 * must be set before they are called.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

[System.Serializable]
public class TrafficNavigationPoint {


    public Transform point;
    /// <summary>
    /// Position stored by FreshInfo and used by CheckPositionChange.
    /// </summary>
    public Vector3 prePosition;

    public TrafficNavigationSpecialRoads specialRoad;
    public TrafficNavigationSpecialArea specialArea;
   
    //最近的路口
    public TrafficCross nearstCross;
    //前一次最近的路口
    public TrafficCross oldNearstCross;
    //离目标点最近的点的公路
    public CurvySpline nearstRoad;
    //前一次离目标点最近的点的公路
    public CurvySpline oldNearstRoad;
    //最近的位置所在的线段
    public CurvySplineSegment nearstControlPoint;
    //离目标点最近的点
    public Vector3 nearstWorldPosition;
    //最近位置在线段的距离比
    public float tf;

    //位置移动时偏移值
    public float moveOffset = 1f;
    public List<TrafficCross> nearRangeCrossList = new List<TrafficCross>();

    public bool updateRoad = true;
    public bool updateQuickRoad = true;


    public TrafficNavigationPoint(Transform pointTransform) {
        this.point = pointTransform;
    }

    //点的实际位置
    public Vector3 PointPosition {
        get {
            return point.position;
        }
    }
    //游戏内部的导航位置
    public Vector3 navigationPosition {
        get {
            // A special area overrides the transform and supplies its own navigation point.
            if (specialArea != null) {
                return specialArea.navigationPoint.position;
            }
            return PointPosition;
        }

    }
    //最近位置的前一个节点
    public int pointIndexForward {
        // Always one past pointIndexBackward; for example, a nearest control point at index 3
        // gives 3 and 4.
        get {
            return pointIndexBackward + 1;
        }
    }
    //最近位置的后一个节点
    public int pointIndexBackward {
        get {
            // Requires nearstControlPoint to be set.
            return this.nearstControlPoint.ControlPointIndex;
        }
    }
    //路口是否发生改变
    public bool CheckNavigationCrossChange() {
        return nearstCross == null || nearstCross != oldNearstCross;
    }
    //道路是否发生改变
    public bool CheckNavigationRoadChange() {
        return nearstRoad == null || nearstRoad != oldNearstRoad;
    }
    //位置是否发生改变
    public bool CheckPositionChange() {
        // Returns false with no transform. It also returns false once a road and control point are
        // known and the point has moved no more than moveOffset (default 1). Otherwise it returns
        // true, which includes the case where no road is set yet.
        bool returnValue = true;

        if (point == null) {
            returnValue = false;
        }
        if (returnValue && nearstRoad != null && nearstControlPoint != null && (Vector3.Distance(prePosition, PointPosition) <= moveOffset)) {
            returnValue = false;
        }
        return returnValue;
    } 


    //判断最近路口和最近道路是否是面朝路口内
    public bool IsPointInConnect() {
        return nearstCross.IsPointInConnect(nearstRoad);
    }
    //判断最近路口和最近道路是否是面朝路口外
    public bool IsPointOutConnect() {
        return nearstCross.IsPointOutConnect(nearstRoad);
    }
    //获取此路口中此道路连结的广向反面朝向的相连的道路
    public CurvySpline GetInverseConnectedRoad() {
        return nearstCross.GetInverseConnectedRoad(nearstRoad);
    }
    //指定路口和指定道路的连结关系
    public bool ConnectedCross(TrafficCross nextCross) {
        return nearstCross.ConnectedCross(nextCross, nearstRoad);
    }
    //最近道路连结的其他路口
    public TrafficCross ConnectedCross() {
        return nearstCross.ConnectedCross(nearstRoad);
    }

    //更新路口和道路信息
    public void FreshInfo() {
        // Call after acting on the current values, so the next checks compare against them.
        oldNearstCross = nearstCross;
        oldNearstRoad = nearstRoad;
        prePosition = point.position;
    }
    public void FreshInverRoadInfo(CurvySplineSegment nearstPoint,Vector3 worldNearstPoint,float targetTf) {
        nearstControlPoint = nearstPoint;
        // If the road had not changed since the baseline, the baseline moves with it, so a
        // projection onto another road is not later reported as a road change.
        if (oldNearstRoad==nearstRoad) {
            oldNearstRoad = nearstPoint.Spline;
        }
        nearstRoad = nearstPoint.Spline;
        nearstWorldPosition = worldNearstPoint;

        tf = targetTf;
    }
}
