/*
 * Runs the bus passenger flow in a scene put together by hand: a bus with one door and six seats,
 * stops whose park boxes react to the bus's ParkCube, and fixed points where people wait or get
 * off. Each test starts with Host.Reset, and most then call InGame.Build. Each test adds its
 * objects, then alternates Host.Run or Host.Frame with checks on node names, counters, seats and
 * UI. Bus must run before a stop is built, because it registers its BusRoadInfo on InGame.Rule.
 * Park relies on the center trigger that ParkBox creates. The file also covers the skip button,
 * school cut scenes, waving hands, a person's second walk and a parked group ending.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J23_PassengerTests
{
    /// <summary>
    /// Makes a bare named GameObject at world position (x, 0, z). The parent is attached first with
    /// worldPositionStays false, and the world-space position is assigned afterwards, so the given
    /// coordinates hold whatever the parent's own transform is.
    /// </summary>
    static Transform Point(string name, float x, float z, Transform parent = null)
    {
        Transform t = new GameObject(name).transform;
        if (parent != null) t.SetParent(parent, false);
        t.position = new Vector3(x, 0, z);
        return t;
    }

    /// <summary>
    /// Keeps the points in the given order. With no points it gives the empty inverse init paths
    /// that Bus registers.
    /// </summary>
    static BusRoadInfo.PathInfo Path(params Transform[] points)
    {
        return new BusRoadInfo.PathInfo { pathPoints = points.ToList() };
    }

    // A park box at a stop: its center and four sides take the bus's ParkCube.
    public static ParkArea ParkBox(Transform parent)
    {
        ParkArea area = InGame.Add<ParkArea>("ParkArea", parent);
        area.center = InGame.Add<ParkTriger>("center", area.transform);
        // Four side triggers, side0 to side3. Tests reach them by index, as the parking tests do
        // with Sides[2].
        area.Sides = Enumerable.Range(0, 4).Select(i => InGame.Add<ParkTriger>("side" + i, area.transform)).ToArray();
        // RestInfo is only the default info prefab. The gas parking test expects its node to show
        // a GasInfo one instead.
        area.parkinfo = (GameObject)Resources.Load("LoadBar/RestInfo");
        return area;
    }

    // The bus with one door (door at x 1 and 2, seats along the aisle) and six seats.
    static BusRoadInfo Bus()
    {
        new GameObject("Sounds").AddComponent<SoundsStmosphere>().humanSounds = new GameObject("Human").AddComponent<AudioSource>();
        Transform bus = InGame.Rule.userCar.transform;
        // The BusRoadInfo sits on the ParkCube's object, which is the same object Park sends into
        // a box's center trigger.
        BusRoadInfo info = InGame.ParkCube.gameObject.AddComponent<BusRoadInfo>();
        // Boarding walks from DoorOut at x 2 to DoorIn at x 1, and getting off walks the reverse.
        // The seat paths start at Aisle, at x 0.
        Transform outside = Point("DoorOut", 2, 0, bus), inside = Point("DoorIn", 1, 0, bus), aisle = Point("Aisle", 0, 0, bus);
        info.getInPathList.Add(Path(outside, inside));
        // The get-in, inverse init, door and get-off lists are filled side by side, so index 0
        // means the single door in each of them.
        info.getInInverseInitPathList.Add(Path());
        info.inDoorPositionList.Add(inside);
        info.getOffPathList.Add(Path(inside, outside));
        info.getOffInverseInitPathList.Add(Path());
        info.outDoorPositionList.Add(outside);
        info.seatManager = InGame.Add<BusSeatManager>("Seats", bus);
        // Seat i stands at z -1 - i, so the seats run from z -1 to -6 with index 0 at the front. A
        // seat's on-path goes aisle then seat, and its off-path leads back to the aisle.
        for (int i = 0; i < 6; i++)
        {
            BusSeatPosition seat = InGame.Add<BusSeatPosition>("Seat" + i, info.seatManager.transform);
            seat.transform.position = new Vector3(0, 0, -1 - i);
            seat.getOnPath.AddRange(new[] { aisle, seat.transform });
            seat.getOffPath.AddRange(new[] { aisle });
            info.seatManager.seatPositionList.Add(seat);
        }
        // Registered on the rule only after all door and seat lists are filled.
        InGame.Rule.busRoadInfo = info;
        return info;
    }

    static PeoplePositions Positions(Transform parent, string kind, int count)
    {
        PeoplePositions positions = InGame.Add<PeoplePositions>("Positions", parent);
        // Kind "in" fills the empty get-in list and any other kind fills the get-off list. Points
        // sit at x 5 with z = i - 1, so three points land at z -1, 0 and 1.
        List<Transform> list = kind == "in" ? positions.emptyGetInPosition : positions.emptyGetOffPosition;
        for (int i = 0; i < count; i++) list.Add(Point(kind + i, 5, i - 1, positions.transform));
        return positions;
    }

    static void Park(ParkArea area)
    {
        // Parking is simulated by sending the ParkCube into the center trigger. The 3 second run
        // gives the box time to register it before the caller's checks.
        area.center.SendMessage("OnTriggerEnter", InGame.ParkCube);
        Host.Run(3f);
    }

    static GetOnBusNode Stop()
    {
        // A stop that expects three passengers, with its own park box and three waiting points.
        GetOnBusNode stop = InGame.Node<GetOnBusNode>("Stop1");
        stop.waitPeopleCount = 3;
        stop.parkAre = ParkBox(stop.transform);
        stop.peoplePositions = Positions(stop.transform, "in", 3);
        return stop;
    }

    [Fact]
    public void J23_ThreeBoardAtTheStopThenTwoGetOff()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        BusRoadInfo info = Bus();
        GetOnBusNode stop = Stop();
        GetOffBusNode last = InGame.Node<GetOffBusNode>("Stop2");
        last.peopleNumber = 2;
        last.busStation = new GameObject("Station");
        last.parkAre = ParkBox(last.transform);
        last.peoplePositions = Positions(last.transform, "off", 2);
        // A short run lets the nodes start. Stop1 should have three people waiting, show its box,
        // and be the only entry in getOnMissionList.
        Host.Run(0.1f);
        Assert.Equal(3, stop.getInList.Count);
        Assert.True(stop.isActive && stop.parkAre.gameObject.activeSelf);
        Assert.Equal(new[] { stop }, rule.getOnMissionList);

        // Parking starts boarding: the driver loses control, the skip button appears and the
        // camera switches to the GetOnBus view.
        Park(stop.parkAre);
        Assert.True(info.checkFinishActionFlag);
        Assert.False(rule.userCar.canControl);
        Assert.True(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        Assert.Equal("GetOnBus", rule.followCamera.nowFollowData.name);
        // 30 is enough for three people to walk the door and aisle paths. Afterwards control and
        // the usual camera come back, and the node name gains the Done suffix.
        Host.Run(30f);
        Assert.Equal("Camera", rule.followCamera.nowFollowData.name);
        Assert.Equal(3, info.totalGetOnCount);
        // The counter reads 0/3 after boarding and 2/3 once two have left at Stop2.
        Assert.Equal("0/3", rule.uiCtrl.peopleCountText.text);
        Assert.Equal("Stop1--Done", stop.name);
        Assert.True(rule.userCar.canControl);
        // The first levels seat people in the front half only.
        Assert.Equal(stop.getInList.OrderBy(p => p.GetInstanceID()), info.seatManager.seatPositionList.Take(3).Select(s => s.people).OrderBy(p => p.GetInstanceID()));
        Assert.All(info.seatManager.seatPositionList.Skip(3), s => Assert.Null(s.people));
        Assert.True(last.isActive);

        Park(last.parkAre);
        Host.Run(30f);
        Assert.Equal("2/3", rule.uiCtrl.peopleCountText.text);
        Assert.Equal("Stop2--Done", last.name);
        Assert.Equal(2, last.getOutList.Count);
        // One passenger is still aboard, so five of the six seats are empty. PassagerNumber gives
        // that remaining 1, which is 3 boarded minus 2 off.
        Assert.Equal(5, info.seatManager.seatPositionList.Count(s => s.people == null));
        Assert.Equal(1, info.PassagerNumber());
    }

    [Fact]
    public void J23_TheSkipButtonSeatsEveryoneAtOnce()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        BusRoadInfo info = Bus();
        GetOnBusNode stop = Stop();
        Host.Run(0.1f);
        Park(stop.parkAre);
        // Right after parking nobody has boarded yet, so the skip button is pressed while the
        // count is still 0.
        Assert.Equal(0, info.totalGetOnCount);
        rule.uiCtrl.skipWalkingAnimationButton.onClick.Invoke();
        // One frame after the click, all three must be counted, the stop done and the button
        // hidden again.
        Host.Frame();
        Assert.Equal(3, info.totalGetOnCount);
        Assert.Equal("Stop1--Done", stop.name);
        Assert.False(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
    }
    [Fact]
    public void J23_SchoolCutSceneShowsTheStudentsAndTheSkipButtonEndsIt()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        InitLevelDataNode node = InGame.Node<InitLevelDataNode>("School");
        FinishSchool school = InGame.Add<FinishSchool>("FinishSchool");
        school.peopleload = PeoplePrefabLoader.GetSington();
        // Three students for four places, so one place stays empty. The camera tween moves x from
        // 0 to 10 over 2, then z from 0 to 10 over 2.
        school.animationStudentCount = 3;
        FinishSchoolAnimationPoint point = InGame.Add<FinishSchoolAnimationPoint>("SchoolPoint", school.transform);
        point.targetCamera = InGame.Add<Camera>("SchoolCamera", point.transform);
        point.targetCamera.enabled = false;
        point.cameraTween = point.targetCamera.gameObject.AddComponent<LPCameraTween>();
        point.cameraTween.animList.Add(new AnimationInfo(0) { _StartPosition = new Vector3(0, 5, 0), _EndPosition = new Vector3(10, 5, 0), durationTime = 2 });
        point.cameraTween.animList.Add(new AnimationInfo(1) { _StartPosition = new Vector3(10, 5, 0), _EndPosition = new Vector3(10, 5, 10), durationTime = 2 });
        for (int i = 0; i < 4; i++) point.studentPosition.Add(Point("Place" + i, i, 10, point.transform));
        school.schoolPoints.Add(point);
        // The skip button is hidden first, so its later appearance can only come from the cut
        // scene.
        rule.uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(false);
        Host.Run(0.1f);
        Assert.False(rule.userCar.canControl);
        Host.Run(0.5f);
        List<DancePeople> students = school.nowStudents.ToList();
        Assert.Equal(3, students.Count);
        Assert.All(students, s => Assert.True(s.gameObject.activeInHierarchy));
        Assert.True(point.targetCamera.enabled);
        Assert.False(rule.followCamera.gameObject.activeSelf);
        Assert.False(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        // rule.time must be unchanged 2 later, so the level clock is held while the cut scene
        // plays. By then the skip button has appeared.
        float time = rule.time;
        Host.Run(2f);
        Assert.Equal(time, rule.time);
        Assert.True(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        Host.Run(0.5f);
        // An x between 2 and 8 puts the camera partway along the first leg of the tween.
        Assert.InRange(point.targetCamera.transform.position.x, 2f, 8f);

        rule.uiCtrl.skipWalkingAnimationButton.onClick.Invoke();
        Host.Frame();
        // Assert.False on a Unity object passes once the object is destroyed, so all three
        // students must be gone after the skip.
        Assert.All(students, s => Assert.False(s));
        Assert.False(point.targetCamera.enabled);
        Assert.True(rule.followCamera.gameObject.activeSelf);
        Assert.False(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        Assert.True(rule.userCar.canControl);
        Assert.Equal("School--Done", node.name);
        Host.Run(1f);
        // One second after control returns, rule.time is levelTime minus about 1, so the clock
        // restarts from a full levelTime after the cut scene.
        Assert.InRange(rule.time, rule.levelTime - 1.1f, rule.levelTime - 0.9f);
    }

    [Fact]
    public void J23_WithTheDoorAtTheStartOfItsPathAllThreeBoard()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        BusRoadInfo info = Bus();
        // The door is the outer step, the first point of the door's path.
        info.inDoorPositionList[0] = info.getInPathList[0].pathPoints[0];
        GetOnBusNode stop = Stop();
        Host.Run(0.1f);
        Park(stop.parkAre);
        Host.Run(30f);
        // Boarding must log no line starting with Exception, even with the door at the path's
        // first point.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        Assert.Equal(3, info.totalGetOnCount);
        Assert.Equal("Stop1--Done", stop.name);
    }

    [Fact]
    public void J23_AnyWaitingPassengerMayWaveAndAnEmptyStopWavesNone()
    {
        Host.Reset();
        InGame.Build();
        GetOnBusNode stop = Stop();
        GetOnBusNode empty = Stop();
        // The second stop has nobody waiting.
        empty.waitPeopleCount = 0;
        Host.Run(0.1f);
        HandUP[] hands = new[] { stop, empty }.Select(s => { HandUP h = InGame.Add<HandUP>("HandUp", s.transform); h.getOnBusNode = s; return h; }).ToArray();
        // With waitPeopleCount 0 there is no one to wave, and the trigger must leave HandUpFlag
        // false.
        hands[1].SendMessage("OnTriggerEnter", InGame.Body);
        Assert.False(hands[1].HandUpFlag);
        // Thirty enter and exit pairs give the wave many chances. Afterwards the third waiting
        // person, index 2, must be in the HandUp animator state, so the wave is not kept to the
        // front of the list.
        for (int i = 0; i < 30; i++)
        {
            hands[0].SendMessage("OnTriggerEnter", InGame.Body);
            hands[0].SendMessage("OnTriggerExit", InGame.Body);
        }
        Assert.True(stop.getInList[2].CheckAnimatorState("HandUp"));
    }

    [Fact]
    public void J23_APersonWalksASecondPathWithTheOldWalk()
    {
        Host.Reset();
        DancePeople person = Object.Instantiate(PeoplePrefabLoader.GetSington().RandomDancePeoplePrefab());
        person.WalkToTarget(new[] { Point("A", 0, 2), Point("B", 0, 4) }, false);
        Host.Run(8f);
        // The first walk must have ended before the second walk, with new points, is given.
        Assert.False(person.InActionState());
        Transform end = Point("D", 10, 2);
        person.WalkToTarget(new[] { Point("C", 10, 0), end }, false);
        Host.Run(8f);
        Assert.False(person.InActionState());
        // The second walk must end within 1.5 of its own last point D, not where the first walk
        // stopped.
        Assert.True(Vector3.Distance(end.position, person.transform.position) < 1.5f);
    }

    [Fact]
    public void J23_AParkedGroupIsDoneWhenAllItsPeopleHaveGone()
    {
        Host.Reset();
        InGame.Build();
        GameObject group = new GameObject("Group");
        ParkArea area = ParkBox(group.transform);
        BusParkMission mission = area.gameObject.AddComponent<BusParkMission>();
        mission.list = Enumerable.Range(0, 5).Select(i => Object.Instantiate(PeoplePrefabLoader.GetSington().RandomDancePeoplePrefab())).ToList();
        Host.Frame();
        Park(area);
        // Parking alone does not end the group: Unity's bool check on the object stays true while
        // it exists.
        Assert.True(group);
        // Their walk onto the bus ends with them hidden.
        mission.list.ForEach(p => p.gameObject.SetActive(false));
        Host.Frame();
        // One frame after all five are inactive, the group object is destroyed.
        Assert.False(group);
    }

    [Fact]
    public void J23_ASecondSchoolStopShowsItsStudentsToo()
    {
        Host.Reset();
        InGame.Build();
        InitLevelDataNode first = InGame.Node<InitLevelDataNode>("School1");
        InGame.Node<InitLevelDataNode>("School2");
        FinishSchool school = InGame.Add<FinishSchool>("FinishSchool");
        school.peopleload = PeoplePrefabLoader.GetSington();
        school.animationStudentCount = 3;
        FinishSchoolAnimationPoint point = InGame.Add<FinishSchoolAnimationPoint>("SchoolPoint", school.transform);
        point.targetCamera = InGame.Add<Camera>("SchoolCamera", point.transform);
        point.cameraTween = point.targetCamera.gameObject.AddComponent<LPCameraTween>();
        // One school point with a 1 second tween serves both school nodes.
        point.cameraTween.animList.Add(new AnimationInfo(0) { durationTime = 1 });
        for (int i = 0; i < 3; i++) point.studentPosition.Add(Point("Place" + i, i, 10, point.transform));
        school.schoolPoints.Add(point);
        Host.Run(3f);
        // Within 3 the first school shows three students. Two later School1 is done, and three
        // students are present again for School2.
        Assert.Equal(3, school.nowStudents.Count);
        Host.Run(2f);
        Assert.Equal("School1--Done", first.name);
        Assert.Equal(3, school.nowStudents.Count);
    }
}
