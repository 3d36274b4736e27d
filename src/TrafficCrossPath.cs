/*
 * Builds one route between a navigation source and target, first as a chain of intersections and
 * then as spline control-point segments and a flat list of world positions. CaculatePath may trim
 * the intersection chain into availableCrossList. It then chooses the start and end segments from
 * how many intersections remain and which way each point faces relative to them, rebuilds the
 * middle roads when asked, and stitches everything into worldPathPoints. GetLength measures the
 * route lazily and caches the result, with -1 meaning not yet measured.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

[System.Serializable]
public class TrafficCrossPath {
    //路口形成的路线
    public List<TrafficCross> path = new List<TrafficCross>();
    /// <summary>
    /// Working copy of path after trimming. Its count picks the branch that builds the segments. It
    /// is only refilled when roads changed or when a two-cross path is ambiguous; otherwise the
    /// contents from the previous call are reused.
    /// </summary>
    public List<TrafficCross> availableCrossList = new List<TrafficCross>();
    //起始段
    public List<CurvySplineSegment> startSegmentPath = new List<CurvySplineSegment>();
    //中间段
    public List<CurvySplineSegment> middleSegmentPath = new List<CurvySplineSegment>();
    //结束段
    public List<CurvySplineSegment> endSegmentPath = new List<CurvySplineSegment>();
    //起始到结束的世界坐标路径集合
    public List<Vector3> worldPathPoints = new List<Vector3>();

    //记录路线长度
    public float pathLength = -1;

    public TrafficCrossPath() {
    }
    /// <summary>
    /// Assigns the caller's list by reference, so later changes to that list show up in path.
    /// </summary>
    public TrafficCrossPath(List<TrafficCross> list) {
        pathLength = -1;
        this.path = list;
    }
    /// <summary>
    /// Any cached value of zero or below counts as unmeasured, so a genuine zero-length route is
    /// measured again on every call. The world points are preferred; the intersection chain is used
    /// only when worldPathPoints is empty.
    /// </summary>
    public float GetLength() {
        if (pathLength <= 0) {
            if (worldPathPoints.Count > 0) {
                pathLength = TrafficNavigation.GetPathLenght(worldPathPoints);
            }
            else {
                CaculateCrossPathLength();
            }
        }
        return pathLength;
    }
    /// <summary>
    /// Measures along the intersection chain only and overwrites any cached value, including one
    /// taken from world points.
    /// </summary>
    public void CaculateCrossPathLength() {
        pathLength = TrafficNavigation.GetPathLenght(this.path);
    }
    /// <summary>
    /// True only when the chain starts at the source cross and ends at the target cross. A
    /// one-element chain matches when both arguments are that cross, and an empty chain never
    /// matches.
    /// </summary>
    public bool CheckTrafficPath(TrafficCross sourceTraffic,TrafficCross targetTraffic) {
        bool returnValue = false;
        if (this.path.Count >= 1 && this.path[0] == sourceTraffic && this.path[this.path.Count - 1] == targetTraffic) {
            returnValue = true;
        }
        return returnValue;
    }

    /// <summary>
    /// Fills the segment lists and worldPathPoints from the navigation's source and target. It
    /// reads each point's nearest cross, road, control point and tf, so those must already be set.
    /// </summary>
    public void CaculatePath(TrafficNavigationPath navigation, bool roadPathChanged = false) {

        TrafficNavigationPoint source = navigation.sourcePoint;
        TrafficNavigationPoint target = navigation.targetPoint;


        //如果两点距离太近，则不用计算
        if (Vector3.Distance(source.navigationPosition, target.navigationPosition) < TrafficNavigation.staticDistanceThreshold) {

            // When the endpoints are closer than the threshold, the route becomes empty and the
            // length is reset. GetLength then falls back to the intersection chain.
            this.startSegmentPath.Clear();
            this.endSegmentPath.Clear();
            this.middleSegmentPath.Clear();
            this.availableCrossList.Clear();
            this.worldPathPoints.Clear();
            this.pathLength = -1;

            return;
        }
        
       
        bool supportInverse = navigation.supportInverse;
        
        // Both calls dereference the point's nearest cross, so it must not be null here. The
        // single-cross branch overwrites these flags with values taken against the remaining
        // cross.
        bool sourcePointFlag = source.IsPointOutConnect();
        bool targetPointFlag = target.IsPointInConnect();

        //如果路口路线被更改、

        if (roadPathChanged || (this.path.Count == 2 && path[0].AmbiguousConnectedCross(path[1]))) {
            //比如拐个大弯，然后射线检查出经过两个路口才回到公路上
            //（本质上是因为射线检查到，但是道路间没有联通，所以导致前置折线点多了不必要的部分）、
            this.availableCrossList.Clear();
            // Trimming happens on this copy, so path itself keeps the full chain.
            this.availableCrossList.AddRange(path);
            //查找首尾是否配套项路段
            if (availableCrossList.Count > 2 && availableCrossList[0].ConnectedCross(availableCrossList[availableCrossList.Count - 1])
                && availableCrossList[0].ConnectedCross(source.nearstRoad, target.nearstRoad)) {
                //如果首尾项配的路段，则不需要经过中间路段了
                for (int i = 1; i < availableCrossList.Count - 1; i--, i++ ) {
                    availableCrossList.RemoveAt(i);
                }
            }

         
            // A single cross that links both points' nearest roads is dropped. The empty list then
            // sends the code into the same-road branch below.
            if (availableCrossList.Count == 1) {
                //如果班图的末尾两个路口之间是相同的、即如果两个点在同一条路上
                TrafficCross cross = availableCrossList[0];

                if (cross.ConnectedCross(source.nearstRoad, target.nearstRoad)) {
                    //另外需要判断、如果在同一个平行路上的情况

                    availableCrossList.Remove(cross);
                }
            }
            else if (availableCrossList.Count == 2 && availableCrossList[0].AmbiguousConnectedCross(availableCrossList[1])) {

                // Roads that directly join the two crosses. Element [0] is read below, so at least
                // one such road must exist.
                List<CurvySpline> tempConnectedRoads = availableCrossList[0].ConnectedRoads(availableCrossList[1]);

                if (availableCrossList[0].ConnectedCross(source.nearstRoad, target.nearstRoad)) {

                    // The source road already leads straight onto the linking road, so no cross is
                    // needed.
                    if (availableCrossList[0].ConnectedCross(source.nearstRoad, tempConnectedRoads[0])) {
                        availableCrossList.Clear();
                    }
                    else {
                        // Compares the along-road gap with going the other way plus the linking
                        // road. Example: source tf 0.2, target tf 0.7, road length 100, link road
                        // 30 gives 50 against 80. Since 50 <= 80, the crosses are cleared and the
                        // points are treated as sharing a road.
                        if (Mathf.Abs(source.tf - target.tf) * source.nearstRoad.Length
                            <= (1f - Mathf.Abs(source.tf - target.tf)) * source.nearstRoad.Length + tempConnectedRoads[0].Length) {
                            availableCrossList.Clear();
                        }
                    }
                }
                else {
                    // For each of the two crosses, this estimates how far the source must travel
                    // to reach it and how far the target lies from it, using tf as the fraction
                    // along the road. Example: source tf 0.3 on a 100-long road gives 70 if the
                    // road leaves toward that cross, otherwise 30.
                    float sourceLength1 = 0f;
                    float targetLength1 = 0f;

                    float sourceLength2 = 0f;
                    float targetLength2 = 0f;

                    if (availableCrossList[0].IsPointOutConnect(source.nearstRoad)) {
                        sourceLength1 = (1f - source.tf) * source.nearstRoad.Length;
                    }
                    else {
                        sourceLength1 = source.tf * source.nearstRoad.Length;
                    }
                    if (availableCrossList[0].IsPointInConnect(target.nearstRoad)) {
                        targetLength1 = target.tf * target.nearstRoad.Length;
                    }
                    else {
                        targetLength1 = (1f - target.tf) * target.nearstRoad.Length;
                    }

                    if (availableCrossList[1].IsPointOutConnect(source.nearstRoad)) {
                        sourceLength2 = (1f - source.tf) * source.nearstRoad.Length;
                    }
                    else {
                        sourceLength2 = source.tf * source.nearstRoad.Length;
                    }
                    if (availableCrossList[1].IsPointInConnect(target.nearstRoad)) {
                        targetLength2 = target.tf * target.nearstRoad.Length;
                    }
                    else {
                        targetLength2 = (1f - target.tf) * target.nearstRoad.Length;
                    }

                    // Only the cross with the smaller total is kept. On a tie the first cross is
                    // removed.
                    if (sourceLength1 + targetLength1 < sourceLength2 + targetLength2) {
                        availableCrossList.RemoveAt(1);
                    }
                    else {
                        availableCrossList.RemoveAt(0);
                    }

                }

            }
            else if (availableCrossList.Count >= 2) {
                //如果首尾是同一个路段，则删掉重复路口
                TrafficCross cross1 = availableCrossList[availableCrossList.Count - 2];
                // cross1 is second-to-last and cross2 is second. If the target's road already
                // reaches cross1, the last cross is dropped, and likewise the first for the
                // source. With exactly two crosses, cross1 is the first and cross2 the last.
                TrafficCross cross2 = availableCrossList[1];

                if (target.ConnectedCross(cross1)) {
                    availableCrossList.Remove(availableCrossList[availableCrossList.Count - 1]);
                }
                if (source.ConnectedCross(cross2)) {
                    availableCrossList.Remove(availableCrossList[0]);
                }
            }
        }

        // Start and end are always rebuilt. Middle is cleared only when fewer than two crosses
        // remain; otherwise it keeps its old content unless roadPathChanged rebuilds it below.
        startSegmentPath.Clear();
        endSegmentPath.Clear();
        if (availableCrossList.Count < 2) {
            middleSegmentPath.Clear();
        }

        // No cross left: the route runs along the source and target roads directly.
        if (availableCrossList.Count == 0) {
            //同一条路
          
           

            if (source.IsPointInConnect() == source.nearstCross.IsPointInConnect(target.nearstRoad)) {

                //两个点的面朝向相同

                Vector3 worldNearstPoint = Vector3.zero;
                // Defaults to the source's own spot on its road; these are replaced by a
                // projection when the roads differ.
                float tf = source.tf;
                CurvySplineSegment nearstControlPoint = source.nearstControlPoint;

                if (source.nearstRoad != target.nearstRoad) {
                    // Projects the source onto the target's road so the control-point indices
                    // below compare on one spline.
                    nearstControlPoint = TrafficNavigation.GetNearestPoint(target.nearstRoad, source.navigationPosition, out worldNearstPoint, out tf);
                    if (TrafficNavigation.staticUseInveRoadPoint) {
                        // Overwrites the source's snapped road, control point, position and tf
                        // with that projection.
                        source.FreshInverRoadInfo(nearstControlPoint, worldNearstPoint, tf);
                    }
                }

                // The source lies at or before the target along the spline. Control points after
                // the source's segment up to the target's backward index are added, and none are
                // added if that range is empty.
                if (tf <= target.tf) {
                    //如果初始位置比终止位置低
                    //则补充路线节点
                    if (nearstControlPoint.ControlPointIndex + 1 <= target.pointIndexBackward) {
                        TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, nearstControlPoint.ControlPointIndex + 1,
                            target.pointIndexBackward);
                    }
                }
                else {
                    //支持逆行
                    if (supportInverse) {
                        // The source lies past the target. The route walks from the source's
                        // control point down to the target's forward index.
                        if (nearstControlPoint.ControlPointIndex >= target.pointIndexForward) {
                            TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, nearstControlPoint.ControlPointIndex,
                                target.pointIndexForward);
                        }
                    }
                    else {
                        // Without reversing, the route runs off the end of the source road,
                        // through the road on the far side of the source's cross, then from the
                        // start of the target road up to the target.
                        TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexForward, -1);
                        TrafficNavigation.AddPointToList(ref startSegmentPath, source.GetInverseConnectedRoad(), 0, -1);
                        TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, 0, target.pointIndexBackward);

                    }
                }
            }
            else {
                // The two points face opposite ways relative to the source's cross.
                if (supportInverse) {
                    Vector3 worldNearstPoint = Vector3.zero;
                    float tf = source.tf;
                    // Always projects onto the target road here, even when both points already
                    // share a road.
                    CurvySplineSegment nearstControlPoint = TrafficNavigation.GetNearestPoint(target.nearstRoad, source.navigationPosition, out worldNearstPoint,out tf);
                    if (TrafficNavigation.staticUseInveRoadPoint) {
                        source.FreshInverRoadInfo(nearstControlPoint, worldNearstPoint, tf);
                    }
                  
                    if (tf <= target.tf) {
                        //如果初始位置比终止位置低
                        //则补充路线节点
                        if (nearstControlPoint.ControlPointIndex + 1 <= target.pointIndexBackward) {
                            TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, nearstControlPoint.ControlPointIndex + 1,
                                target.pointIndexBackward);
                        }
                    }
                    else {
                        if (target.pointIndexForward <= nearstControlPoint.ControlPointIndex) {
                            TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, nearstControlPoint.ControlPointIndex,
                                target.pointIndexForward);

                        }
                    }
                }
                else {
                    // No reversing: the route runs forward along the source road, then from the
                    // start of the target road to the target.
                    TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexForward, -1);
                    TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, 0, target.pointIndexBackward);
                }
            }
        }
        else if (availableCrossList.Count == 1) {
            //只有一个路口可以连结
            sourcePointFlag = availableCrossList[0].IsPointOutConnect(source.nearstRoad);
            // Facing flags are taken against the single remaining cross rather than each point's
            // own nearest cross.
            targetPointFlag = availableCrossList[0].IsPointInConnect(target.nearstRoad);

            // In this branch both the source and target legs go into startSegmentPath, and
            // endSegmentPath stays empty.
            if (sourcePointFlag) {
                //源点的面朝路口内
                TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexForward, -1);
            }
            else {
                if (supportInverse) {//如果支持逆行
                    // Reversing is allowed, so the route runs backward from the source to the
                    // start of its road.
                    TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexBackward, 0);
                }
                else {
                    //否则、源点的面朝路口外
                    TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexForward, -1);
                    TrafficNavigation.AddPointToList(ref startSegmentPath, source.GetInverseConnectedRoad(), 0, -1);
                }
            }
            if (targetPointFlag) {//目标点的面朝路口内
                TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, 0, target.pointIndexBackward);
            }
            else {
                if (supportInverse) {//如果支持逆行
                    // Walks the target road from the -1 end index back down to the target.
                    TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, -1, target.pointIndexForward);
                }
                else {
                    //否则、目标点的面朝路口外
                    TrafficNavigation.AddPointToList(ref startSegmentPath, target.GetInverseConnectedRoad(), 0, -1);
                    TrafficNavigation.AddPointToList(ref startSegmentPath, target.nearstRoad, 0, target.pointIndexBackward);
                }
            }
        }
        else if (availableCrossList.Count >= 2) {
            //超过两个路口可连结

            TrafficCross startCross = availableCrossList[0];

            // The start leg depends only on how the source road meets the first cross.
            if (startCross.IsPointOutConnect(source.nearstRoad)) {//源点的面朝路口内
                TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexForward, -1);
            }
            else {

                if (supportInverse) {//如果支持逆行,大多数情况
                    TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexBackward, 0);
                }
                else {
                    //源点的面朝路口外
                    TrafficNavigation.AddPointToList(ref startSegmentPath, source.nearstRoad, source.pointIndexForward, -1);
                    // The road on the other side of startCross from the source's road is added
                    // whole.
                    TrafficNavigation.AddPointToList(ref startSegmentPath, startCross.GetInverseConnectedRoad(source.nearstRoad), 0, -1);
                }
            }

            // The end leg depends only on how the target road meets the last cross, and it goes
            // into endSegmentPath.
            TrafficCross endCross = availableCrossList[availableCrossList.Count - 1];
            if (endCross.IsPointInConnect(target.nearstRoad)) {//目标点的面朝路口内
                TrafficNavigation.AddPointToList(ref endSegmentPath, target.nearstRoad, 0, target.pointIndexBackward);
            }
            else {
                if (supportInverse) {//如果支持逆行
                    TrafficNavigation.AddPointToList(ref endSegmentPath, target.nearstRoad, -1, target.pointIndexForward);
                }
                else {
                    //目标点的面朝路口外
                    TrafficNavigation.AddPointToList(ref endSegmentPath, endCross.GetInverseConnectedRoad(target.nearstRoad), 0, -1);
                    TrafficNavigation.AddPointToList(ref endSegmentPath, target.nearstRoad, 0, target.pointIndexBackward);
                }
            }
        }

        //如果路口路线被更改、
        if (roadPathChanged) {
            //填充中间段
            this.middleSegmentPath.Clear();
            // Each adjacent pair of crosses contributes the whole of the first road that links
            // them. Middle segments are rebuilt only when roadPathChanged is true.
            for (int i = 0; i < availableCrossList.Count; i++) {
                if (i != availableCrossList.Count - 1) {
                    List<CurvySpline> roads = availableCrossList[i].ConnectedRoads(availableCrossList[i + 1]);
                    CurvySpline connectedRoad = roads[0];
                    TrafficNavigation.AddPointToList(ref middleSegmentPath, connectedRoad, 0, -1);
                }
            }
        }
        //填充世界坐标线路；
        worldPathPoints.Clear();
        // Resets the length so the next GetLength measures the new world points.
        pathLength = -1;

        // isSameRoad stays true only when no segments were built and the two snapped road
        // positions lie within the threshold. In that case the route is just the two navigation
        // positions.
        bool isSameRoad = true;
        if (startSegmentPath.Count > 0 || middleSegmentPath.Count > 0 || endSegmentPath.Count > 0
           || Vector3.Distance(source.nearstWorldPosition, target.nearstWorldPosition) > TrafficNavigation.staticDistanceThreshold) {
            isSameRoad = false;
        }

        //开始
        if (TrafficNavigation.staticShowBlockToRoadPath || isSameRoad) {
            // The raw navigation position is included when the off-road leg is shown, or when it
            // is the only thing to draw.
            worldPathPoints.Add(source.navigationPosition);
        }

        if (!isSameRoad) {
            // The snapped road positions bracket the segment points whenever there is a real road
            // route.
            TrafficNavigation.AddPointToList(ref worldPathPoints, source.nearstWorldPosition);
        }
        //起始段
        if (startSegmentPath.Count > 0) {
            TrafficNavigation.AddPointToList(ref worldPathPoints, startSegmentPath);
        }
        //中间段
        if (middleSegmentPath.Count > 0) {
            TrafficNavigation.AddPointToList(ref worldPathPoints, middleSegmentPath);
        }
        //结束段
        if (endSegmentPath.Count > 0) {
            TrafficNavigation.AddPointToList(ref worldPathPoints, endSegmentPath);
        }

        if (!isSameRoad) {
            TrafficNavigation.AddPointToList(ref worldPathPoints, target.nearstWorldPosition);
        }

        //结束
        if (TrafficNavigation.staticShowBlockToRoadPath || isSameRoad) {
            TrafficNavigation.AddPointToList(ref worldPathPoints, target.navigationPosition);
        }

        if (navigation.cullInversePointFlag) {
            // Culling uses the lane width and threshold from TrafficNavigation and runs only when
            // the navigation enables it.
            TrafficNavigation.CullInversePoint(ref worldPathPoints, TrafficNavigation.staticLaneWidth, TrafficNavigation.staticCullInverseThreshold);
        }
        

    }
}
