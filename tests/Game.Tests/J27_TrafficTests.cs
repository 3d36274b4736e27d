/*
 * Builds small traffic networks by hand and checks TrafficNavigation routing, NPC and mover
 * driving along lanes, and TrafficPathAdapter road building. World places five TrafficCross
 * objects and joins them with two-lane streets of linear Curvy splines. The lanes go into
 * trafficRoads in the order Street adds them, and every lane end carries a TrafficCrossPointInfo
 * listed under its crossing's direction. Routing tests take one frame after building, then compare
 * worldPathPoints with Near, which allows 0.5.
 */
using System.Collections.Generic;
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class J27_TrafficTests
{
    static TrafficCross Cross(float x, float z)
    {
        TrafficCross cross = new GameObject("Cross").AddComponent<TrafficCross>();
        cross.transform.position = new Vector3(x, 0, z);
        return cross;
    }

    // A lane: a linear spline through these points, as TrafficPathAdapter makes them.
    static CurvySpline Lane(Vector3 from, Vector3 to)
    {
        CurvySpline road = new GameObject("Road").AddComponent<CurvySpline>();
        // Linear interpolation keeps the lane straight between control points, so lengths and
        // positions along it are plain distances.
        road.Interpolation = CurvyInterpolation.Linear;
        // Three control points: both ends and the midpoint. The mover test aims at that midpoint
        // as ControlPoints[1].
        road.Add(from, (from + to) * 0.5f, to);
        return road;
    }

    static TrafficCrossPointInfo End(CurvySpline road, bool first)
    {
        // The info component goes on the first or last visible control point, the lane end that
        // meets a crossing.
        return (first ? road.FirstVisibleControlPoint : road.LastVisibleControlPoint).gameObject.AddComponent<TrafficCrossPointInfo>();
    }

    // A street from a to b: a lane each way, 2 units to either side, ending 5 units short of the crossings.
    static void Street(TrafficNavigation navigation, TrafficCross a, TrafficCross b)
    {
        Vector3 pa = a.transform.position, pb = b.transform.position, dir = (pb - pa).normalized;
        // Cross(up, dir) is dir turned to its right seen from above. For A to B, dir (1,0,0) gives
        // side (0,0,-2): A->B runs at z -2 from x 5 to 95, and B->A at z 2 from 95 to 5. For B to
        // C, side is (2,0,0): B->C runs at x 102 and C->B at x 98, from z 5 to 95 and back.
        Vector3 side = Vector3.Cross(Vector3.up, dir) * 2;
        CurvySpline ab = Lane(pa + dir * 5 + side, pb - dir * 5 + side);
        CurvySpline ba = Lane(pb - dir * 5 - side, pa + dir * 5 - side);
        TrafficCrossDirection atA = new TrafficCrossDirection(), atB = new TrafficCrossDirection();
        // Each crossing's direction holds both lane ends that touch it: at A the start of A->B and
        // the end of B->A, at B the other two.
        atA.allPoints.Add(End(ab, true));
        atA.allPoints.Add(End(ba, false));
        atB.allPoints.Add(End(ab, false));
        atB.allPoints.Add(End(ba, true));
        a.directions.Add(atA);
        b.directions.Add(atB);
        // trafficRoads runs A->B, B->A, B->C, C->B, then the D-E lanes. Later tests rely on
        // indexes 0 and 2 from this order.
        navigation.trafficRoads.Add(ab);
        navigation.trafficRoads.Add(ba);
    }

    // Crossings A (0,0), B (100,0), C (100,100) joined by streets A-B and B-C, and apart from them D-E.
    static TrafficNavigation World()
    {
        TrafficNavigation navigation = new GameObject("TrafficNavigation").AddComponent<TrafficNavigation>();
        TrafficCross a = Cross(0, 0), b = Cross(100, 0), c = Cross(100, 100), d = Cross(400, 0), e = Cross(500, 0);
        Street(navigation, a, b);
        Street(navigation, b, c);
        // D-E shares no crossing with the rest, so targets beside it cannot be reached from the
        // A-B-C streets.
        Street(navigation, d, e);
        navigation.crossList.AddRange(new[] { a, b, c, d, e });
        return navigation;
    }

    static Transform Point(string name, float x, float z)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.5f, "expected " + expected + ", got " + actual);
    }

    static bool Exceptions() { return Host.Log.Any(l => l.StartsWith("Exception")); }

    [Fact]
    public void J27_RouteFromTheCarAcrossTheCrossingsAndNoneToAnUnreachableTarget_NpcCarFollowsItsLane()
    {
        Host.Reset();
        TrafficNavigation navigation = World();
        // The car is 4 to the right of lane A->B, at z -6 against -2. The target is 1 to the left
        // of lane C->B at x 98. Apart lies beside the separate D-E street.
        Transform car = Point("Car", 20, -6), target = Point("Target", 97, 80), apart = Point("Apart", 450, -6);
        Host.Frame();

        List<Vector3> route = navigation.AddNavigation(car, target).crossPath.worldPathPoints;
        // Onto lane A->B beside the car, along it into crossing B, then up the B-C street to the target.
        Near(new Vector3(20, 0, -2), route[0]);
        Near(new Vector3(95, 0, -2), route[2]);
        Near(new Vector3(98, 0, 5), route[3]);
        Near(new Vector3(98, 0, 80), route[route.Count - 1]);
        Host.Run(2f);
        // Asked again 2 later, the route must give the same points.
        Assert.Equal(route, navigation.GetNavigationPath(car, target).crossPath.worldPathPoints);

        // An unreachable target gives an empty point list, both when added and when asked for
        // later.
        Assert.Empty(navigation.AddNavigation(car, apart).crossPath.worldPathPoints);
        Host.Run(2f);
        Assert.Empty(navigation.GetNavigationPath(car, apart).crossPath.worldPathPoints);
        Assert.False(Exceptions());

        // An NPC car drives to its lane's next point, then on along the lane.
        TrafficInfoPoint p1 = new GameObject("P1").AddComponent<TrafficInfoPoint>();
        TrafficInfoPoint p2 = new GameObject("P2").AddComponent<TrafficInfoPoint>();
        p1.transform.position = new Vector3(0, 0, 20);
        p2.transform.position = new Vector3(20, 0, 40);
        // p1 leads to p2, and the car starts at the origin heading for p1 at (0,0,20).
        p1.nextTrafficPoint = p2;
        GameObject npc = new GameObject("Npc");
        npc.AddComponent<Rigidbody>();
        NpcCar npcCar = npc.AddComponent<NpcCar>();
        npcCar.ray = npc.transform;
        npcCar.target = p1;
        Host.Run(3f);
        Assert.Same(p2, npcCar.target);
        float closest = float.MaxValue;
        // The frame step sits in the loop's iterator, so the distance is sampled over 300 frames
        // and the nearest approach must be under 6.
        for (int i = 0; i < 300; i++, Host.Frame()) closest = Mathf.Min(closest, Vector3.Distance(npc.transform.position, p2.transform.position));
        Assert.True(closest < 6);
        Assert.False(Exceptions());
    }

    static T Area<T>(float x, float z) where T : TrafficNavigationSpecialAreaRange
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.position = new Vector3(x, 0, z);
        BoxCollider box = go.AddComponent<BoxCollider>();
        // A 20 by 10 by 20 box centered on the object, covering x and z within 10 and y within 5.
        box.size = new Vector3(20, 10, 20);
        T area = go.AddComponent<T>();
        area.areaRangeList.Add(box);
        return area;
    }

    [Fact]
    public void J27_RouteIsRebuiltWhenTheTargetMoves()
    {
        Host.Reset();
        TrafficNavigation navigation = World();
        Transform car = Point("Car", 20, -6), target = Point("Target", 97, 80);
        Host.Frame();
        TrafficNavigationPath path = navigation.AddNavigation(car, target);
        target.position = new Vector3(60, 0, 6);
        Host.Frame();
        // Now on the A-B street: the route runs along its lane and no longer through B.
        List<Vector3> route = path.crossPath.worldPathPoints;
        Near(new Vector3(60, 0, 2), route[route.Count - 1]);
        Assert.All(route, p => Assert.True(p.x < 90));
    }

    [Fact]
    public void J27_SpecialAreaLeadsToItsNavigationPoint_SpecialRoadsKeepToTheirOwnRoads()
    {
        Host.Reset();
        TrafficNavigation navigation = World();
        // A target inside a special area is led to the area's navigation point.
        TrafficNavigationSpecialArea parking = Area<TrafficNavigationSpecialArea>(150, 50);
        // The parking box covers x 140 to 160 and z 40 to 60. Its entrance at (60,6) is beside
        // lane B->A at z 2, where the route must end.
        parking.navigationPoint = Point("Entrance", 60, 6);
        navigation.specialNavigationAreaList.Add(parking);
        // A target inside special roads between A and B takes the nearest of their roads, though B-C is nearer.
        TrafficNavigationSpecialRoads ramp = Area<TrafficNavigationSpecialRoads>(99, 20);
        ramp.crossPointList.Add(Point("AtA", 0, 0));
        ramp.crossPointList.Add(Point("AtB", 100, 0));
        navigation.specialAreaRoadList.Add(ramp);
        Transform car = Point("Car", 20, -6);
        Host.Frame();

        List<Vector3> toParking = navigation.AddNavigation(car, Point("Parked", 150, 50)).crossPath.worldPathPoints;
        Near(new Vector3(60, 0, 2), toParking[toParking.Count - 1]);
        List<Vector3> toRamp = navigation.AddNavigation(car, Point("OnRamp", 99, 20)).crossPath.worldPathPoints;
        Near(new Vector3(95, 0, 2), toRamp[toRamp.Count - 1]);

        // A storey above the parking, listed after it: a target up there is led to the upper storey's point.
        TrafficNavigationSpecialArea upper = Area<TrafficNavigationSpecialArea>(150, 50);
        // Lifted to y 10, the upper box spans y 5 to 15 and the lower one y -5 to 5, so a target
        // at y 10 is inside the upper one only.
        upper.transform.position = new Vector3(150, 10, 50);
        upper.navigationPoint = Point("UpperEntrance", 97, 80);
        navigation.specialNavigationAreaList.Add(upper);
        Transform upstairs = Point("ParkedUpstairs", 150, 50);
        upstairs.position = upper.transform.position;
        List<Vector3> toUpstairs = navigation.AddNavigation(car, upstairs).crossPath.worldPathPoints;
        Near(new Vector3(98, 0, 80), toUpstairs[toUpstairs.Count - 1]);
    }

    [Fact]
    public void J27_AtTheEndOfALaneAMoverTurnsIntoALaneLeavingTheCrossingNotBack()
    {
        Host.Reset();
        TrafficNavigation navigation = World();
        Host.Frame();
        SimpleMoveDemo mover = new GameObject("Mover").AddComponent<SimpleMoveDemo>();
        // The mover starts on lane A->B at x 40 and heads for its midpoint control point at
        // (50,0,-2).
        mover.transform.position = new Vector3(40, 0, -2);
        mover.targetPoint = navigation.trafficRoads[0].ControlPoints[1];
        mover.speed = 30;
        Host.Run(3f);
        // Lane A->B ends at B; of B's lanes out, B->A would turn back, so it goes on up B->C.
        Assert.Same(navigation.trafficRoads[2], mover.targetPoint.Spline);
    }

    static TrafficInfoPoint Info(string name, float x, float z, bool isIn, TrafficInfoPoint next = null)
    {
        TrafficInfoPoint point = new GameObject(name).AddComponent<TrafficInfoPoint>();
        point.transform.position = new Vector3(x, 0, z);
        point.isIn = isIn;
        point.nextTrafficPoint = next;
        return point;
    }

    [Fact]
    public void J27_LaneRoadsAreBuiltFromTheTrafficPoints()
    {
        Host.Reset();
        // A lane ends at a crossing, which leads on into two lanes.
        TrafficInfoPoint straightOn = Info("S1", 0, 10, true, Info("M1", 0, 50, true, Info("E2", 0, 90, false)));
        TrafficInfoPoint turn = Info("S2", 5, 5, true, Info("E3", 90, 5, false));
        // E1 ends a lane at the origin. Its connnetPoints are the lane starts beyond the crossing:
        // S1 straight on and S2 turning off to +x.
        Info("E1", 0, 0, false).connnetPoints = new[] { straightOn, turn };
        TrafficPathAdapter adapter = new GameObject("Adapter").AddComponent<TrafficPathAdapter>();
        adapter.CreateRoadsFromInfoPoint();

        Assert.Equal(2, adapter.roads.Count);
        // Road 0 follows S1, M1 and E2, spanning z 10 to 90 for a length of 80. Road 1 runs from
        // S2 to E3.
        Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 50), new Vector3(0, 0, 90) }, adapter.roads[0].ControlPoints.Select(p => p.position));
        Assert.Equal(80f, adapter.roads[0].Length, 3);
        Assert.Equal(new[] { new Vector3(5, 0, 5), new Vector3(90, 0, 5) }, adapter.roads[1].ControlPoints.Select(p => p.position));
    }

    [Fact]
    public void J27_AnNpcCarKeepsToTheGroundAndBrakesForABarrierAhead()
    {
        Host.Reset();
        GameObject ground = new GameObject("Ground");
        ground.layer = 9;
        ground.transform.position = new Vector3(0, -0.5f, 20);
        // The ground box is centered at y -0.5 with height 2, so its top is at y 0.5, the height
        // the car must hold.
        ground.AddComponent<BoxCollider>().size = new Vector3(20, 2, 60);
        GameObject barrier = new GameObject("Barrier");
        barrier.layer = 8;
        barrier.transform.position = new Vector3(0, 1, 6);
        // The barrier spans z 5 to 7 on the way to p1 at z 40. With rayDistance 4, the car must
        // stop between z 1 and 2.
        barrier.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        TrafficInfoPoint p1 = new GameObject("P1").AddComponent<TrafficInfoPoint>();
        p1.transform.position = new Vector3(0, 0, 40);
        GameObject npc = new GameObject("Npc");
        npc.AddComponent<Rigidbody>();
        NpcCar car = npc.AddComponent<NpcCar>();
        car.ray = npc.transform;
        car.target = p1;
        car.rayDistance = 4;
        // Bit masks select layers 9 and 8, matching the ground and barrier objects.
        car.groundLayer = 1 << 9;
        car.barrierLayer = 1 << 8;
        Host.Run(1f);
        Assert.Equal(0.5f, npc.transform.position.y, 3);
        Assert.Equal(0f, car.nowSpeed);
        float stoppedAt = npc.transform.position.z;
        Assert.InRange(stoppedAt, 1f, 2f);

        // Hiding the barrier clears the ray, and the car must pick up speed again.
        barrier.SetActive(false);
        Host.Run(1f);
        Assert.True(car.nowSpeed > 0 && npc.transform.position.z > stoppedAt);
    }

    [Fact]
    public void J27_TheRouteLengthFollowsTheRouteWhenTheTargetMovesAlongItsRoad_RightwardIsToTheRight()
    {
        Host.Reset();
        TrafficNavigation navigation = World();
        Transform car = Point("Car", 20, -6), target = Point("Target", 97, 80);
        Host.Frame();
        TrafficCrossPath route = navigation.AddNavigation(car, target).crossPath;
        float before = route.GetLength();
        // Moving the target along lane C->B from z 80 to 60 must keep the same path object and
        // shorten it. GetLength must also match the length summed from worldPathPoints.
        target.position = new Vector3(97, 0, 60);
        Host.Frame();
        Assert.Same(route, navigation.GetNavigationPath(car, target).crossPath);
        Assert.Equal(TrafficNavigation.GetPathLenght(route.worldPathPoints), route.GetLength(), 3);
        Assert.True(route.GetLength() < before);

        // The B-C lane on the right of the street runs north, so its right is east.
        CurvySpline northbound = navigation.trafficRoads[2];
        Near(Vector3.right, TrafficNavigation.TfToRightward(northbound, 0.5f));
    }

    [Fact]
    public async System.Threading.Tasks.Task J27_ALoopOfBranchingLanePointsStopsAtTheRoundLimit()
    {
        Host.Reset();
        // Two lane points lead into each other and each out to a lane end.
        TrafficInfoPoint a = Info("A", 0, 10, true), b = Info("B", 0, 30, true);
        a.connnetPoints = new[] { b, Info("EA", 10, 10, false) };
        b.connnetPoints = new[] { a, Info("EB", 10, 30, false) };
        Info("E0", 0, 0, false).connnetPoints = new[] { a };
        TrafficPathAdapter adapter = new GameObject("Adapter").AddComponent<TrafficPathAdapter>();

        // The build runs on a worker task raced against a 120000 ms delay, so a loop that never
        // ends fails the test instead of hanging it.
        System.Threading.Tasks.Task roads = System.Threading.Tasks.Task.Run(adapter.CreateRoadsFromInfoPoint);
        Assert.Same(roads, await System.Threading.Tasks.Task.WhenAny(roads, System.Threading.Tasks.Task.Delay(120000)));
        // Expected roads: A then its end EA, and A through B to EB. The way back from B to A is
        // not taken again.
        Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(10, 0, 10) }, adapter.roads[0].ControlPoints.Select(p => p.position));
        Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 30), new Vector3(10, 0, 30) }, adapter.roads[1].ControlPoints.Select(p => p.position));
    }
}
