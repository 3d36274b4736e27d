/*
 * Runs passenger boarding and alighting at bus stops. At level start it seats an initial load;
 * when a stop mission begins it chooses who gets off and who gets on, builds door-based walking
 * paths, then orders and staggers the walkers. StartWalk drives the sequence: the get-off group is
 * prepared first (paths, speed scale, timing snapshot), then the get-on group, then optional
 * per-door waits so boarders follow alighters. Update counts door crossings through InBusSpace and
 * calls FinishWalk once CheckFinishState passes for both groups; FinishWalk restores car control
 * and completes the mission. checkFinishActionFlag marks an active stop and gates StartWalk,
 * SkipWalk, PlayVechileHit and Update.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Door index is the shared key: getInPathList, getOffPathList, the two inverse path lists and the
/// two door position lists are each indexed by the doorIndex stored on a person.
/// </summary>
public class BusRoadInfo : MonoBehaviour
{
    /// <summary>
    /// Seconds added after a door's last alighter ends before boarders at that door start. It is
    /// only added for doors where someone got off, and only when doorGetOnGetOffLimit is not
    /// ActionInSameTime.
    /// </summary>
    public float doorGetOnGetOffMinInterval = 3f;
    public Transform vehiclePeopleParent;
    public DoorGetOnGetOffLimit doorGetOnGetOffLimit = DoorGetOnGetOffLimit.ActionInSameTime;
    /// <summary>
    /// ActionInSameTime leaves boarders' delays as computed, so both groups move at once.
    /// </summary>
    public enum DoorGetOnGetOffLimit
    {
        ActionInSameTime,
        //相同門要等下車完成後，方可進場
        RequireGetOffFirstInSameDoor,
        //所有門要等下車完成後，方可進場
        RequireGetOffAllTheDoor,
    }

    /// <summary>
    /// The numeric values are used as a sign multiplier in OrderCompare. Ascending puts shorter
    /// walks first within a door; Descending puts longer walks first.
    /// </summary>
    public enum PathSortOrder
    {
        Ascending = 1,
        Descending = -1,
    }
    public PathSortOrder getOnPathSortOrder = PathSortOrder.Ascending;
    public List<PathInfo> getInPathList = new List<PathInfo>();
    /// <summary>
    /// Per-door lead-in paths that are put in front of the normal get-in path for boarders standing
    /// on the bus's left side (negative local x).
    /// </summary>
    public List<PathInfo> getInInverseInitPathList = new List<PathInfo>();
    /// <summary>
    /// Per-door points InBusSpace measures boarders against; a boarder within its threshold of its
    /// door's point counts as inside.
    /// </summary>
    public List<Transform> inDoorPositionList = new List<Transform>();

    /// <summary>
    /// Set by CheckFinishState to the last person in the checked list still holding up completion;
    /// null when nobody is.
    /// </summary>
    public DancePeople inActionPeople;
    public PathSortOrder getOffPathSortOrder = PathSortOrder.Descending;
    public List<PathInfo> getOffPathList = new List<PathInfo>();
    /// <summary>
    /// Per-door path appended after the get-off path when the chosen drop-off point lies on the
    /// bus's left side.
    /// </summary>
    public List<PathInfo> getOffInverseInitPathList = new List<PathInfo>();
    /// <summary>
    /// Per-door points for alighters; an alighter counts as inside until it comes within its
    /// threshold of this point.
    /// </summary>
    public List<Transform> outDoorPositionList = new List<Transform>();
    /// <summary>
    /// Passed to WalkToTarget as the special flag for boarders on the left side; every other walker
    /// passes -1.
    /// </summary>
    public int inverseSkipCount = 0;
    /// <summary>
    /// Everyone currently on the bus. Boarders are added when their walk starts, and alighters are
    /// removed as soon as they are chosen.
    /// </summary>
    public List<DancePeople> currentPeoplelist = new List<DancePeople>();
    public List<DancePeople> currentMissionGetOnList = new List<DancePeople>();
    public List<DancePeople> currentMissionGetOffList = new List<DancePeople>();
    public GetOnBusNode getOnMission;
    public GetOffBusNode getOffMission;
    public GetOnAndOffBusNode getOnAndOffMission;
    /// <summary>
    /// The larger of the running boarded and alighted counts.
    /// </summary>
    public int totalMissionPeopleCount { get { return Mathf.Max(totalGetOnCount, totalGetOffCount); } }
    /// <summary>
    /// Starts from the initial load and grows in Update each time a boarder first counts as inside.
    /// </summary>
    public int totalGetOnCount = 0;
    public int totalGetOffCount = 0;
    /// <summary>
    /// Formatted as alighted/boarded, for example "2/7".
    /// </summary>
    public string PeopleInfoStr { get { return totalGetOffCount + "/" + totalGetOnCount; } }
    //動畫動作之間的最小間隔
    public float minInterval = 1f;
    //動畫動作之間的最大間隔
    public float maxInterval = 1f;
    /// <summary>
    /// A named, ordered list of waypoints. For door paths, GetDoorIndex measures against point 0,
    /// and InitLevel spawns people at the last point.
    /// </summary>
    [Serializable]
    public class PathInfo
    {
        public string name = string.Empty;
        public List<Transform> pathPoints = new List<Transform>();
    }

    public MissionNode currentBusMission;
    /// <summary>
    /// Once set to true it is never reset in this class, so every later stop waits in
    /// CheckFinishState for all walks to end.
    /// </summary>
    public bool requireAllFinsishWalk = false;
    /// <summary>
    /// Cached once, on the first StartWalk that finds a candidate: the final mission among the
    /// get-on, get-off and combined lists, judged by sibling order.
    /// </summary>
    public MissionNode requireAllFinishWallMission = null;
    /// <summary>
    /// True from StartWalk until FinishWalk.
    /// </summary>
    public bool checkFinishActionFlag = false;
    // Use this for initialization
    void Start()
    {
        InitLevel();
    }
    /// <summary>
    /// Builds the starting passenger load. It spawns initCount random people at the end of random
    /// non-empty get-in paths, parents them to the vehicle, moves as many as the seat manager gives
    /// seats for onto those seats, then registers all of them as passengers and as boarded.
    /// </summary>
    public void InitLevel()
    {
        GameDataEditor.GDEUserDataData userData = Main.Sington().GetUserData();
        GameDataEditor.GDELevelDataData levelData = Main.Sington().GetNowLevelData(userData.nowlevel);
        // On early levels, up to forbiddenSkipLevelCount, the seat manager blocks its last seats
        // before anyone is seated.
        if (seatManager != null && userData.nowlevel <= userData.forbiddenSkipLevelCount) seatManager.ForbiddenLastSeats(0.5f);


        int initCount = 0;
        // The free-mode preference counts as on only when it is stored as 1; any other or missing
        // value uses the level's own count.
        if (PlayerPrefs.GetInt(ModeInfo.GetSington().IsFreeMode, 0) == 1)
        {
            initCount = userData.freeModeInitPeopleCount;
        }
        else
        {
            initCount = levelData.initPeopleCount;
        }

        if (initCount > 0)
        {
            List<DancePeople> tempPeoplelist = new List<DancePeople>();
            for (int i = 0; i < initCount; i++)
            {
                DancePeople people = Instantiate(PeoplePrefabLoader.GetSington().RandomDancePeoplePrefab());

                // Paths with no points are dropped, so they can never be chosen as a spawn spot.
                List<PathInfo> validInitList = new List<PathInfo>();
                validInitList.AddRange(getInPathList);
                for (int k = 0; k < validInitList.Count; k++)
                {
                    if (validInitList[k].pathPoints.Count <= 0)
                    {
                        validInitList.RemoveAt(k);
                        k--;
                    }
                }

                //目前所有路徑的開頭都要一樣，所以得看最後一個點
                PathInfo validInitPath = validInitList[UnityEngine.Random.Range(0, validInitList.Count * 100) % validInitList.Count];
                // The person is placed on the ground below the path's final point and faces the
                // same way.
                Transform seatedPoint = validInitPath.pathPoints[validInitPath.pathPoints.Count - 1];
                people.transform.position = people.GetGroundPosition(seatedPoint.position);
                people.transform.rotation = seatedPoint.rotation;
                // InBusSpace treats this pair of states (None after GetOn) as already inside, so
                // the starting load counts as on board.
                people.preWalkingState = DancePeople.WalkingState.GetOn;
                people.walkingState = DancePeople.WalkingState.None;
                tempPeoplelist.Add(people);

            }
            SetStudentParent(tempPeoplelist, true);



            if (seatManager != null)
            {
                // People are paired with seats by list index; PlaySeated switches each seated
                // person to the sitting pose.
                List<BusSeatPosition> targetSeats = seatManager.GetSeatPositionList(true, initCount);
                for (int seatIndex = 0; seatIndex < targetSeats.Count; seatIndex++)
                {
                    targetSeats[seatIndex].people = tempPeoplelist[seatIndex];
                    Transform targetSeat = targetSeats[seatIndex].seatedStatePotiion != null ? targetSeats[seatIndex].seatedStatePotiion : targetSeats[seatIndex].transform;
                    tempPeoplelist[seatIndex].transform.position = targetSeat.position;
                    tempPeoplelist[seatIndex].transform.rotation = targetSeat.rotation;
                    tempPeoplelist[seatIndex].PlaySeated();
                }
            }
            currentPeoplelist.AddRange(tempPeoplelist);
            // Initial passengers count as boarded, so PeopleInfoStr starts at 0/initCount.
            totalGetOnCount += initCount;
        }
    }
    [ContextMenu("PlayVechileHit")]
    public void PlayVechileHit()
    {
        // Ignored while a stop is in progress, when there is no seat manager, or when the bus is
        // empty; otherwise one sound plays for the whole group.
        if (checkFinishActionFlag || seatManager == null || currentPeoplelist.Count <= 0) return;
        MasterAudio.PlaySound("PeopleScream");
        for (int i = 0; i < currentPeoplelist.Count; i++)
        {
            currentPeoplelist[i].PlayVechileHit();
        }
    }
    public void StartWalk(GetOnBusNode targetNode)
    {
        // A get-on node that also carries a GetOnAndOffBusNode component is handled as a combined
        // stop, which leaves getOnMission null so StartWalkOn and FinishWalk take the combined
        // branch.
        getOnAndOffMission = targetNode.gameObject.GetComponent<GetOnAndOffBusNode>();

        if (getOnAndOffMission != null)
        {
            getOnMission = null;
        }
        else
        {
            getOnMission = targetNode;
        }
        getOffMission = null;
        currentBusMission = targetNode;
        StartWalk();
    }
    public void StartWalk(GetOffBusNode targetNode)
    {
        getOnMission = null;
        getOffMission = targetNode;
        getOnAndOffMission = null;
        currentBusMission = targetNode;
        StartWalk();
    }

    /// <summary>
    /// Starts a stop using whichever mission fields the overloads set. It runs only when no stop is
    /// already active. Alighters are set up before boarders, because the door waits at the end read
    /// the alighters' final walk and delay times.
    /// </summary>
    [ContextMenu("StartWalk")]
    public void StartWalk()
    {
        if (checkFinishActionFlag) return;
        currentMissionGetOnList.Clear();
        getOnSeatPositionList.Clear();
        currentMissionGetOffList.Clear();
        getOffSeatPositionList.Clear();
        // Set before anything else runs so that a second call, or SkipWalk, sees the stop as
        // active.
        checkFinishActionFlag = true;
        // The skip button is enabled one second later under a DOTween id, so the car is already
        // locked before skipping becomes possible.
        DOVirtual.DelayedCall(1f, () =>
        {
            CarParkGameRule.single.ToggleSkipButton(true); //改為這樣，時機會對齊在進站完成鎖住車避免其他操作後

        }).SetId("ToggleSkipButton");

        // The final mission is found once: the last entry of each mission list is compared, and
        // the one with the highest sibling index wins. Reaching that mission turns on the
        // all-walks-must-end rule.
        if (!requireAllFinsishWalk)
        {
            if (requireAllFinishWallMission == null)
            {
                if (CarParkGameRule.single.getOnMissionList.Count > 0)
                {
                    requireAllFinishWallMission = CarParkGameRule.single.getOnMissionList[CarParkGameRule.single.getOnMissionList.Count - 1];
                }
                if (CarParkGameRule.single.getOffMissionList.Count > 0)
                {
                    var candidat = CarParkGameRule.single.getOffMissionList[CarParkGameRule.single.getOffMissionList.Count - 1];
                    if (requireAllFinishWallMission == null)
                    {
                        requireAllFinishWallMission = candidat;
                    }
                    else if (candidat.transform.GetSiblingIndex() > requireAllFinishWallMission.transform.GetSiblingIndex())
                    {
                        requireAllFinishWallMission = candidat;
                    }
                }
                if (CarParkGameRule.single.getOnAndOffMissionList.Count > 0)
                {
                    var candidat = CarParkGameRule.single.getOnAndOffMissionList[CarParkGameRule.single.getOnAndOffMissionList.Count - 1];
                    if (requireAllFinishWallMission == null)
                    {
                        requireAllFinishWallMission = candidat;
                    }
                    else if (candidat.transform.GetSiblingIndex() > requireAllFinishWallMission.transform.GetSiblingIndex())
                    {
                        requireAllFinishWallMission = candidat;
                    }
                }
            }
            if (requireAllFinishWallMission != null)
            {
                if (getOnMission == requireAllFinishWallMission || getOffMission == requireAllFinishWallMission || getOnAndOffMission == requireAllFinishWallMission)
                {
                    requireAllFinsishWalk = true;
                }
            }

        }

        UITween.ShowTween("OpenBusDoor");
        CarParkGameRule.single.CarControl = false;
        CarParkGameRule.single.decreaseTime = false;
        CarParkGameRule.single.ChangeGetOnBusCamera();
        SoundsStmosphere.Instance.OpenBusDoor();
        // The speed scale is clamped after StartWalkOff has already computed delays, and the
        // timing snapshot records the values as they stand at that point.
        StartWalkOff();
        ClampAnimationLenght(currentMissionGetOffList);
        sortedWalkOffTimeList.Clear();
        for (int i = 0; i < currentMissionGetOffList.Count; i++)
        {
            sortedWalkOffTimeList.Add(GetTimeInfo(currentMissionGetOffList[i]));
            currentMissionGetOffList[i].gameObject.SetActive(true);
        }

        StartWalkOn();
        ClampAnimationLenght(currentMissionGetOnList);
        sortedWalkOnTimeList.Clear();
        for (int i = 0; i < currentMissionGetOnList.Count; i++)
        {
            sortedWalkOnTimeList.Add(GetTimeInfo(currentMissionGetOnList[i]));
            currentMissionGetOnList[i].gameObject.SetActive(true);
        }
        // Example: door 0 alighters end at 8 s and door 1 has none. With the minimum interval of
        // 3, RequireGetOffFirstInSameDoor delays door 0 boarders by 11 s and leaves door 1 at 0.
        // RequireGetOffAllTheDoor delays both doors by 11 s.
        if (doorGetOnGetOffLimit != DoorGetOnGetOffLimit.ActionInSameTime)
        {
            List<float> doorDelayTimeList = GetDoorDelayTimeList(getOffPathList, currentMissionGetOffList);

            if (doorGetOnGetOffLimit == DoorGetOnGetOffLimit.RequireGetOffAllTheDoor)
            {
                // Every door takes the latest alighter end time. When no one gets off, all entries
                // stay 0 and no interval is added.
                float doorDelayTime = Mathf.Max(doorDelayTimeList.ToArray());
                for (int i = 0; i < doorDelayTimeList.Count; i++)
                {
                    doorDelayTimeList[i] = doorDelayTime;
                }
            }
            //把時間+上最小間隔
            for (int i = 0; i < doorDelayTimeList.Count; i++)
            {
                if (doorDelayTimeList[i] > 0) doorDelayTimeList[i] += doorGetOnGetOffMinInterval;
            }
            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                // The wait is added on top of the staggered delay each boarder already has from
                // CaculateWalkDelayTime.
                currentMissionGetOnList[i].delayTime += doorDelayTimeList[currentMissionGetOnList[i].doorIndex];
            }
        }

    }
    /// <summary>
    /// Returns one entry per door path: the latest walktime + delayTime among the people using that
    /// door, or 0 for a door nobody uses.
    /// </summary>
    static List<float> GetDoorDelayTimeList(List<PathInfo> doorPathList, List<DancePeople> actionPeopleList)
    {
        List<float> resultList = new List<float>();
        for (int i = 0; i < doorPathList.Count; i++)
        {
            resultList.Add(0f);
        }
        for (int k = 0; k < actionPeopleList.Count; k++)
        {
            DancePeople people = actionPeopleList[k];
            // Each person's doorIndex must be a valid index into doorPathList.
            resultList[actionPeopleList[k].doorIndex] = Mathf.Max(resultList[people.doorIndex], people.walktime + people.delayTime);
        }
        return resultList;
    }
    /// <summary>
    /// 把動畫時間壓在一定範圍內，並找出行走百分比 .如果應用在走路動畫，衝出的數值要給"走路動畫的seectSpeedScale"
    /// </summary>
    public float maxAnimationLength = 10;
    /// <summary>
    /// The x and y values are the lower and upper bounds of the shared speed scale. With
    /// maxAnimationLength 10, a longest walk of 15 s gives 1.5, clamped to 1.2; 8 s gives 0.8,
    /// raised to 1.
    /// </summary>
    public Vector2 animationLimitSpeedScale = new Vector2(1f, 1.2f);
    /// <summary>
    /// Gives the whole group a single SpeedScale, based on the longest walk time plus delay
    /// measured along each person's current walkPoints. An empty list assigns nothing.
    /// </summary>
    void ClampAnimationLenght(List<DancePeople> actionList)
    {
        float targetSpeedScale = 0;

        /*因為會共用走路時間，抓的demo內容為最長時間*/
        float maxWalkTime = float.MinValue;
        for (int i = 0; i < actionList.Count; i++)
        {
            float people_walktime = actionList[i].CaculateWalkTime(actionList[i].walkPoints);
            maxWalkTime = Mathf.Max(maxWalkTime, people_walktime + actionList[i].delayTime);
        }
        /*因為會共用走路時間，抓的demo內容為最長時間*/

        targetSpeedScale = Mathf.Clamp(maxWalkTime / maxAnimationLength, animationLimitSpeedScale.x, animationLimitSpeedScale.y);
        for (int i = 0; i < actionList.Count; i++)
        {
            actionList[i].SpeedScale = targetSpeedScale;
        }
    }
    /// <summary>
    /// Sets up the boarders from the active get-on or combined mission. It assigns doors, records
    /// passengers, walks everyone once to get walk times, sorts them by door and walk time,
    /// re-issues each walk with the seat path appended, staggers the start times, and parents them
    /// to the bus.
    /// </summary>
    void StartWalkOn()
    {
        currentMissionGetOnList.Clear();
        getOnSeatPositionList.Clear();
        int on_number = 0;
        List<DancePeople> onGroup = new List<DancePeople>();
        // 新增 GetOnAndOffBusNode 的判斷
        PeoplePositions targetPositions = null;
        // A plain get-on mission takes precedence over a combined one; with neither, nobody
        // boards.
        if (getOnMission != null)
        {
            on_number = getOnMission.waitPeopleCount;
            onGroup.AddRange(getOnMission.getInList);
            targetPositions = getOnMission.peoplePositions;
        }
        else if (getOnAndOffMission != null)
        {
            on_number = getOnAndOffMission.waitPeopleCount;
            onGroup.AddRange(getOnAndOffMission.getInList);
            targetPositions = getOnAndOffMission.peoplePositions;
        }

        // The wait count only decides whether boarding happens; the mission's whole getInList is
        // used.
        if (on_number > 0)
        {

            currentMissionGetOnList.AddRange(onGroup);
            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                currentMissionGetOnList[i].doorIndex = GetDoorIndex(true, currentMissionGetOnList[i].transform);
            }

            if (seatManager != null)
            {
                // The seat manager receives the list by ref and may reorder it; the returned seats
                // pair with people by index.
                getOnSeatPositionList = seatManager.GetWalkOnSeatPositionList(ref currentMissionGetOnList);
            }
            currentPeoplelist.AddRange(currentMissionGetOnList);

            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                List<Transform> path = new List<Transform>();
                int specialInverseFlag = -1;
                // Boarders on the left side first walk the door's inverse lead-in path, which goes
                // into the walk time.
                if (CheckLeftOfBus(currentMissionGetOnList[i].transform))
                {
                    path.AddRange(getInInverseInitPathList[currentMissionGetOnList[i].doorIndex].pathPoints);
                    specialInverseFlag = inverseSkipCount;
                }
                path.AddRange(GetPath(true, currentMissionGetOnList[i], targetPositions));
                currentMissionGetOnList[i].walktime = currentMissionGetOnList[i].CaculateWalkTime(path.ToArray(), currentMissionGetOnList[i].transform);
                // This first walk sets the walk time that the sort below uses.
                currentMissionGetOnList[i].WalkToTarget(path, DancePeople.WalkingState.GetOn, 100f, specialInverseFlag);
            }
            // After sorting, seat i in getOnSeatPositionList is matched to whoever now stands at
            // position i.
            SortStudentOrder(ref currentMissionGetOnList, getOnPathSortOrder);

            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {
                //這裡的時間基本上可以套用預設的
                List<Transform> path = new List<Transform>();
                int specialInverseFlag = -1;
                if (CheckLeftOfBus(currentMissionGetOnList[i].transform))
                {
                    specialInverseFlag = inverseSkipCount;
                }
                // Each person's current walkPoints serve as the base path, and the seat path is
                // added after them.
                path.AddRange(currentMissionGetOnList[i].walkPoints);
                /// 座位判斷
                if (seatManager != null)
                {
                    path.AddRange(getOnSeatPositionList[i].getOnPath);
                    getOnSeatPositionList[i].people = currentMissionGetOnList[i];
                }

                currentMissionGetOnList[i].WalkToTarget(path, DancePeople.WalkingState.GetOn, 100f, specialInverseFlag);
            }
            // Delays are computed in sorted order, so each door's queue is staggered from its
            // shortest walk (Ascending) or its longest walk (Descending).
            CaculateWalkDelayTime(currentMissionGetOnList);


        }

        // Runs even when nobody boards; an empty list is a no-op.
        SetStudentParent(currentMissionGetOnList, true);
    }
    /// <summary>
    /// Sets up the alighters for the active get-off or combined mission. It picks people from
    /// occupied seats or at random, builds paths out of the bus, sorts and staggers them, hands the
    /// list to the mission's getOutList, and re-parents them off the vehicle.
    /// </summary>
    void StartWalkOff()
    {
        currentMissionGetOffList.Clear();
        getOffSeatPositionList.Clear();
        int off_number = 0;
        PeoplePositions targetPositions = null;
        // A plain get-off mission takes precedence over a combined one.
        if (getOffMission != null)
        {
            off_number = getOffMission.peopleNumber;
            targetPositions = getOffMission.peoplePositions;
        }
        else if (getOnAndOffMission != null)
        {
            off_number = getOnAndOffMission.getOffPeopleNumber;
            targetPositions = getOnAndOffMission.peoplePositions;
        }
        if (off_number > 0)
        {
            if (seatManager != null)
            {
                getOffSeatPositionList = seatManager.GetWalkOffSeatPositionList(off_number);
            }
            // When seats supply people, the door comes from the seat. Otherwise random passengers
            // are drawn and each is given the get-off door nearest to them.
            if (getOffSeatPositionList.Count > 0)
            {
                for (int i = 0; i < getOffSeatPositionList.Count; i++)
                {
                    currentMissionGetOffList.Add(getOffSeatPositionList[i].people);
                    currentPeoplelist.Remove(getOffSeatPositionList[i].people);
                    getOffSeatPositionList[i].people.doorIndex = getOffSeatPositionList[i].getOffDoorIndex;
                }
            }
            else
            {
                currentMissionGetOffList.AddRange(RandomGetOffPeople(off_number));
                for (int i = 0; i < currentMissionGetOffList.Count; i++)
                {
                    currentMissionGetOffList[i].doorIndex = GetDoorIndex(false, currentMissionGetOffList[i].transform);
                }
            }
            // GetPath also claims a drop-off point for each person, so each call uses up one free
            // position.
            for (int i = 0; i < currentMissionGetOffList.Count; i++)
            {
                List<Transform> path = new List<Transform>();
                path.AddRange(GetPath(false, currentMissionGetOffList[i], targetPositions));
                currentMissionGetOffList[i].walktime = currentMissionGetOffList[i].CaculateWalkTime(path.ToArray());
                currentMissionGetOffList[i].WalkToTarget(path, DancePeople.WalkingState.GetOff, 100f);
            }

            // With seats, the sort works on a copy so currentMissionGetOffList keeps the same
            // order as getOffSeatPositionList.
            List<DancePeople> comparingList = null;
            if (seatManager != null)
            {
                comparingList = new List<DancePeople>();
                comparingList.AddRange(currentMissionGetOffList);
            }
            else
            {
                comparingList = currentMissionGetOffList;
            }
            SortStudentOrder(ref comparingList, getOffPathSortOrder);
            /// 只要有座位判斷就會是全部都false
            if (seatManager != null)
            {
                // The outside paths are taken in sorted order but attached by seat order: the
                // person in seat i receives the i-th sorted path after the walk from that seat to
                // the door.
                List<List<Transform>> onwalkpath = new List<List<Transform>>();
                for (int i = 0; i < comparingList.Count; i++)
                {
                    List<Transform> path_before = new List<Transform>();
                    path_before.AddRange(comparingList[i].walkPoints);
                    onwalkpath.Add(path_before);
                }
                for (int i = 0; i < currentMissionGetOffList.Count; i++)
                {
                    //這裡的時間無論如何都會需要重算
                    List<Transform> path = new List<Transform>();
                    // The walk time covers only the walk from the seat to the door, and the seat
                    // is freed.
                    path.AddRange(getOffSeatPositionList[i].getOffPath);
                    /// 座位判斷
                    getOffSeatPositionList[i].people = null;
                    //僅是需要算出下座位者，到下車點需要多少時間
                    currentMissionGetOffList[i].walktime = currentMissionGetOffList[i].CaculateWalkTime(path.ToArray());
                    path.AddRange(onwalkpath[i]);
                    currentMissionGetOffList[i].WalkToTarget(path, DancePeople.WalkingState.GetOff, 100f);
                }
                // The final order uses the seat manager's own sort setting, and
                // CaculateWalkDelayTime staggers people in that order.
                SortStudentOrder(ref currentMissionGetOffList, seatManager.getOffPathSortOrder);
            }
            CaculateWalkDelayTime(currentMissionGetOffList);
        }

        // The mission receives a copy of the chosen alighters, and it is replaced even when the
        // list is empty.
        if (getOffMission != null)
        {
            getOffMission.getOutList.Clear();
            getOffMission.getOutList.AddRange(currentMissionGetOffList);
        }
        else if (getOnAndOffMission != null)
        {
            getOnAndOffMission.getOutList.Clear();
            getOnAndOffMission.getOutList.AddRange(currentMissionGetOffList);
        }
        // Alighters are moved back under the loader's transform so they no longer move with the
        // bus.
        SetStudentParent(currentMissionGetOffList, false);
    }
    /// <summary>
    /// Staggers start times per door. The list must be grouped by door, since each change of door
    /// restarts at 0.01. Example with minInterval and maxInterval of 1: the previous person walks 5
    /// s with delay 0.01 and ends at 5.01; the current person walks 4 s, so the wait is 1.01, plus
    /// 1 gives 2.01, capped at 0.01 + 1 = 1.01.
    /// </summary>
    void CaculateWalkDelayTime(List<DancePeople> actionList)
    {
        int lastActionDoorIdx = -1;
        for (int i = 0; i < actionList.Count; i++)
        {
            if (i == 0)
            {
                actionList[i].delayTime = 0.01f;
                lastActionDoorIdx = actionList[i].doorIndex;
            }
            else if (actionList[i].doorIndex != lastActionDoorIdx)
            {
                actionList[i].delayTime = 0.01f;
                lastActionDoorIdx = actionList[i].doorIndex;
            }
            else
            {
                float lastActionEndTime = actionList[i - 1].walktime + actionList[i - 1].delayTime;
                float waitTime = lastActionEndTime - actionList[i].walktime;
                actionList[i].delayTime = Mathf.Clamp(waitTime + minInterval, 0.01f, actionList[i - 1].delayTime + maxInterval);
            }
        }
        // Delays are stretched by each person's SpeedScale as it stands when this runs.
        for (int i = 0; i < actionList.Count; i++)
        {
            actionList[i].delayTime = actionList[i].delayTime * actionList[i].SpeedScale;
        }
    }
    /// <summary>
    /// Sorts in place by door index ascending, then by walk time in the given direction.
    /// </summary>
    public void SortStudentOrder(ref List<DancePeople> peopleList, PathSortOrder targetOrder)
    {
        int sortOrderSign = (int)targetOrder;
        peopleList.Sort((DancePeople a, DancePeople b) =>
        {
            return OrderCompare(sortOrderSign, a, b);
        });
    }

    static int OrderCompare(int sortOrderSign, DancePeople a, DancePeople b)
    {
        if (a.doorIndex != b.doorIndex)
        {
            return a.doorIndex - b.doorIndex;
        }
        else
        {
            // Walk times are compared in truncated hundredths, so times less than 0.01 apart can
            // tie. List.Sort is unstable, so tied people have no guaranteed order.
            return sortOrderSign * ((int)(a.walktime * 100) - (int)(b.walktime * 100));

        }


    }
    /// <summary>
    /// 上下車時的父物件，由GetOnAndOffBusNode.cs那隻檔案執行
    /// </summary>
    public void SetStudentParent(List<DancePeople> peopleList, bool getOnFlag)
    {
        for (int i = 0; i < peopleList.Count; i++)
        {
            SetStudentParent(peopleList[i], getOnFlag);
        }
    }
    /// <summary>
    /// When boarding, the first resolved parent is cached in vehiclePeopleParent: the field itself
    /// if set, else the seat manager, else the player's car.
    /// </summary>
    public void SetStudentParent(DancePeople people, bool getOnFlag)
    {
        if (getOnFlag)
        {
            if (vehiclePeopleParent == null && seatManager != null) vehiclePeopleParent = seatManager.transform;
            if (vehiclePeopleParent == null) vehiclePeopleParent = CarParkGameRule.single.userCar.transform;
            people.transform.SetParent(vehiclePeopleParent);
        }
        else
        {
            // People who get off are re-parented under the prefab loader.
            people.transform.SetParent(PeoplePrefabLoader.GetSington().transform);
        }
    }
    /// <summary>
    /// True when the point lies on the negative local-x side of this object's transform.
    /// </summary>
    bool CheckLeftOfBus(Transform targetPosition)
    {
        return transform.InverseTransformPoint(targetPosition.position).x < 0;
    }

    /// <summary>
    /// Ends a stop. It undoes StartWalk's locks on the UI, car, timer, camera and sound, removes
    /// the one active mission from the main targets and completes it, then clears all three mission
    /// references.
    /// </summary>
    public void FinishWalk()
    {
        checkFinishActionFlag = false;
        UITween.HideTween("OpenBusDoor");
        CarParkGameRule.single.CarControl = true;
        CarParkGameRule.single.ToggleSkipButton(false);
        //====暫時改成這樣，由於GetOffBusNode.cs那隻檔案會ReBuild字典
        CarParkGameRule.single.decreaseTime = true;
        //====暫時改成這樣，由於GetOffBusNode.cs那隻檔案會ReBuild字典

        CarParkGameRule.single.ResetCamera();
        SoundsStmosphere.Instance.CloseBusDoor();

        if (getOnMission != null)
        {
            CarParkGameRule.single.ingameMission.mainTarget.Remove(getOnMission.transform);
            getOnMission.MissionComplete();
        }
        else if (getOffMission != null)
        {
            CarParkGameRule.single.ingameMission.mainTarget.Remove(getOffMission.transform);
            getOffMission.MissionComplete();
        }
        else if (getOnAndOffMission != null)
        {
            CarParkGameRule.single.ingameMission.mainTarget.Remove(getOnAndOffMission.transform);

            getOnAndOffMission.MissionComplete();
        }
        getOnMission = null;
        getOffMission = null;
        getOnAndOffMission = null;
    }


    /// <summary>
    /// Only acts during an active stop. It skips the walks of people still in an action state;
    /// completion is still left to Update.
    /// </summary>
    public void SkipWalk()
    {
        if (!checkFinishActionFlag) return;
        for (int i = 0; i < currentMissionGetOnList.Count; i++)
        {
            if (currentMissionGetOnList[i].InActionState())
            {
                currentMissionGetOnList[i].SkipWalk();
            }
        }

        for (int i = 0; i < currentMissionGetOffList.Count; i++)
        {
            if (currentMissionGetOffList[i].InActionState())
            {
                currentMissionGetOffList[i].SkipWalk();
            }
        }
    }

    /// <summary>
    /// Packs x = door, y = walk time, z = delay and w = y + z, each truncated to hundredths. For
    /// example, walk 3.456 and delay 1.019 give 3.45, 1.01 and 4.46.
    /// </summary>
    public Vector4 GetTimeInfo(DancePeople people)
    {
        Vector4 info = new Vector4(people.doorIndex, GetFormatFloat(people.walktime), GetFormatFloat(people.delayTime), 0);
        info.w = info.z + info.y;
        return info;
    }

    /// <summary>
    /// Truncates toward zero: 1.239 gives 1.23 and -1.239 gives -1.23.
    /// </summary>
    public float GetFormatFloat(float value)
    {
        return (int)(value * 100) / 100f;
    }
    /// <summary>
    /// 取得當額乘客的路徑
    /// </summary>
    /// <param name="getInFlag">是否為上車模式</param>
    /// <param name="targetPeople">乘客</param>
    /// <returns>路徑</returns>
    public List<Transform> GetPath(bool getInFlag, DancePeople targetPeople, PeoplePositions positions)
    {
        List<Transform> path = new List<Transform>();



        // A boarder's path is just the door's get-in points; the lead-in and seat parts are added
        // by StartWalkOn.
        if (getInFlag)
        {
            path.AddRange(getInPathList[targetPeople.doorIndex].pathPoints);
        }
        else
        {
            path.AddRange(getOffPathList[targetPeople.doorIndex].pathPoints);
            Transform off_bus_Position = null;

            // The candidates are a copy, so filtering does not change the positions' own free
            // list.
            List<Transform> emptyGetOffPosition = new List<Transform>();
            emptyGetOffPosition.AddRange(positions.emptyGetOffPosition);
            for (int i = 0; i < emptyGetOffPosition.Count; i++)
            {
                // getInFlag is false here, so doors are matched against getOffPathList. Only free
                // points nearest to this person's door stay as candidates.
                if (GetDoorIndex(getInFlag, emptyGetOffPosition[i]) != targetPeople.doorIndex)
                {
                    emptyGetOffPosition.RemoveAt(i);
                    i--;
                }
            }

            // When no free point suits this door, a random get-off point is used and nothing is
            // marked as used.
            if (emptyGetOffPosition.Count == 0)
            {
                off_bus_Position = positions.RandomGetOffPosition();
            }
            else
            {
                off_bus_Position = emptyGetOffPosition[positions.RandomEmptyIndex(emptyGetOffPosition)];
                // The chosen point moves from the free list to the used list, so later alighters
                // cannot pick it.
                positions.UsePosiiton(off_bus_Position, ref positions.emptyGetOffPosition, ref positions.usedGetOffPositionList);
            }

            // Drop-off points on the left side get the door's inverse path before the final point.
            if (CheckLeftOfBus(off_bus_Position))
            {
                path.AddRange(getOffInverseInitPathList[targetPeople.doorIndex].pathPoints);
            }

            path.Add(off_bus_Position);
        }
        return path;
    }
    public int GetDoorIndex(bool getInFlag, Transform targetPoint)
    {
        return GetDoorIndex((getInFlag) ? getInPathList : getOffPathList, targetPoint);
    }
    /// <summary>
    /// Returns the door whose first path point is nearest on the horizontal plane, skipping empty
    /// paths. It returns -1 when no path has points.
    /// </summary>
    public static int GetDoorIndex(List<PathInfo> dootPathList, Transform targetPoint)
    {
        int result = -1;
        float minDistance = float.MaxValue;
        Vector3 offset = Vector3.one;

        for (int i = 0; i < dootPathList.Count; i++)
        {
            if (dootPathList[i].pathPoints.Count > 0)
            {
                offset = targetPoint.position - dootPathList[i].pathPoints[0].position;
                offset.y = 0;
                if (offset.magnitude < minDistance)
                {
                    result = i;
                    minDistance = offset.magnitude;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Counts the passenger entries that are not null; Unity objects that have been destroyed also
    /// compare equal to null.
    /// </summary>
    public int PassagerNumber()
    {

        int passagerNumber = 0;
        for (int i = 0; i < currentPeoplelist.Count; i++)
        {

            if (currentPeoplelist[i] != null)
            {
                passagerNumber++;
            }
        }
        return passagerNumber;
    }
    /// <summary>
    /// Decides whether a person counts as inside the bus and stores the result on the person.
    /// Seated people from the initial load count as inside. Boarders count once they are within
    /// their threshold of the in-door point. Alighters count until they come within their threshold
    /// of the out-door point. Idle people in any other state are outside.
    /// </summary>
    public bool InBusSpace(DancePeople people)
    {
        bool inBusSpace = false;
        float offset = 0;
        //==特製處理不符合邏輯的結果
        if (people.walkingState == DancePeople.WalkingState.None && people.preWalkingState == DancePeople.WalkingState.GetOn)
        {
            inBusSpace = true;
        }
        //==特製處理不符合邏輯的結果

        if (!inBusSpace && people.walkingState != DancePeople.WalkingState.None)
        {
            {
                offset = float.MaxValue;
                if (people.walkingState == DancePeople.WalkingState.GetOn)
                {

                    // doorIndex must be valid for inDoorPositionList; it is set by GetDoorIndex or
                    // by the seat.
                    offset = people.GetDistanceOffset(inDoorPositionList[people.doorIndex]);
                    if (offset <= people.thresholdValue)
                    {
                        inBusSpace = true;
                    }
                }
                else if (people.walkingState == DancePeople.WalkingState.GetOff)
                {
                    offset = people.GetDistanceOffset(outDoorPositionList[people.doorIndex]);
                    if (offset >= people.thresholdValue)
                    {
                        inBusSpace = true;
                    }
                }
            }
        }
        people.inBusSpace = inBusSpace;
        return inBusSpace;
    }

    /// <summary>
    /// While a stop is active and has walkers, it counts a boarder once on the outside-to-inside
    /// change and an alighter once on the inside-to-outside change. Then it finishes the stop once
    /// both non-empty groups pass CheckFinishState.
    /// </summary>
    public void Update()
    {
        if (checkFinishActionFlag && (currentMissionGetOnList.Count > 0 || currentMissionGetOffList.Count > 0))
        {
            for (int i = 0; i < currentMissionGetOnList.Count; i++)
            {

                bool tempFlag = currentMissionGetOnList[i].inBusSpace;
                InBusSpace(currentMissionGetOnList[i]);

                if (!tempFlag && currentMissionGetOnList[i].inBusSpace) totalGetOnCount++;
            }

            for (int i = 0; i < currentMissionGetOffList.Count; i++)
            {
                bool tempFlag = currentMissionGetOffList[i].inBusSpace;
                InBusSpace(currentMissionGetOffList[i]);
                if (tempFlag && !currentMissionGetOffList[i].inBusSpace) totalGetOffCount++;
            }

            // Either group failing its check keeps the stop open until a later frame.
            if (currentMissionGetOnList.Count > 0 && !CheckFinishState(currentMissionGetOnList, true)) return;
            if (currentMissionGetOffList.Count > 0 && !CheckFinishState(currentMissionGetOffList, false)) return;

            FinishWalk();
        }
    }

    /// <summary>
    /// Finished means boarders are all inside and alighters are all outside. When
    /// requireAllFinsishWalk is set, no one may still be acting. Without that flag, the get-on
    /// check also needs at least one boarder who has stopped acting.
    /// </summary>
    bool CheckFinishState(List<DancePeople> actionList, bool getOnFlag)
    {
        inActionPeople = null;
        bool finishFlag = true;
        int finishCount = 0;
        for (int i = 0; i < actionList.Count; i++)
        {
            bool inBusSpace = actionList[i].inBusSpace;
            // Under the all-finish rule, anyone still acting blocks completion even if already on
            // the correct side.
            if (requireAllFinsishWalk && actionList[i].InActionState())
            {
                inActionPeople = actionList[i];
                finishFlag = false;
            }
            else if (getOnFlag != inBusSpace)
            {
                inActionPeople = actionList[i];
                finishFlag = false;
            }
            if (!actionList[i].InActionState()) finishCount++;
        }
        // This extra condition applies only to boarders; alighters pass once all of them are
        // outside.
        if (getOnFlag && !requireAllFinsishWalk)
        {
            if (finishCount < 1) finishFlag = false;
        }

        return finishFlag;
    }

    /// <summary>
    /// Removes count random people from the passenger list and returns them. A count of zero or
    /// less, or a count above the passenger total, takes everyone.
    /// </summary>
    public List<DancePeople> RandomGetOffPeople(int count)
    {
        if (count <= 0 || count > currentPeoplelist.Count)
        {
            count = currentPeoplelist.Count;
        }
        List<DancePeople> tempList = new List<DancePeople>();
        if (currentPeoplelist.Count > 0)
        {
            DancePeople temp;
            for (int i = 0; i < count; i++)
            {
                // The range is a multiple of the list size, so taking the remainder gives each
                // current index the same chance.
                temp = currentPeoplelist[UnityEngine.Random.Range(0, currentPeoplelist.Count * 100) % currentPeoplelist.Count];
                currentPeoplelist.Remove(temp);
                tempList.Add(temp);
            }
        }
        return tempList;
    }


    /* 自動計算排序時間使用 */
    public List<Vector4> sortedWalkOnTimeList = new List<Vector4>();
    /// <summary>
    /// Filled by StartWalk from GetTimeInfo. The get-on values are recorded before the per-door
    /// waits are added.
    /// </summary>
    public List<Vector4> sortedWalkOffTimeList = new List<Vector4>();
    /* 自動計算排序時間使用 */
    public List<BusSeatPosition> getOffSeatPositionList = new List<BusSeatPosition>();
    /// <summary>
    /// Filled by StartWalkOn; index i is the seat of the boarder at position i after sorting.
    /// </summary>
    public List<BusSeatPosition> getOnSeatPositionList = new List<BusSeatPosition>();
    /// <summary>
    /// Optional. When it is null, nobody is seated, alighters are chosen at random, and the vehicle
    /// parent falls back to the player's car.
    /// </summary>
    public BusSeatManager seatManager;
}
