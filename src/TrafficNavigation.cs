/*
 * Keeps navigation routes between pairs of transforms on a road network of Curvy splines joined at
 * TrafficCross junctions, and supplies the static geometry, search and drawing helpers those
 * routes use. Road, junction and special-area lists are gathered from parent transforms and
 * initialized in Start. Each Update that has both roads and navigations re-resolves every
 * registered TrafficNavigationPath: endpoints that moved are snapped to a nearest junction and
 * road, a junction-to-junction route is taken from the crossPathList cache or found by a
 * breadth-first search, and the shortest candidate is handed to the path to compute. Searches
 * normally look only at nearby junctions, but every forceAllCrossTimeInterval seconds an
 * all-junction pass is forced. Inspector tuning values are copied into static fields each frame
 * for the static helpers, and several static scratch lists are shared by all instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

using FluffyUnderware.Curvy;

/// <summary>
/// 交通道路管理
/// </summary>
public class TrafficNavigation : MonoBehaviour
{
    /// <summary>
    /// Static mirrors of inspector tuning values, read by static code. UpdateStaticConfigureValues
    /// overwrites them at the end of every Update, so until then they hold these defaults, which
    /// match the instance field defaults.
    /// </summary>
    public static float staticDistanceThreshold = 10;
    public static float staticCullInverseThreshold = 30;
    public static float staticLaneWidth = 3.5f;
    public static int staticNearCrossCount = 10;
    public static bool staticShowBlockToRoadPath = false;
    public static bool staticUseInveRoadPoint = true;

    public bool showBlockToRoadPath;
    /// <summary>
    /// Parents whose children the Fresh methods scan; a null parent leaves the matching list
    /// untouched.
    /// </summary>
    public Transform roadParent;
    public Transform crossParent;
    public Transform specialAreaRoadParent;
    public Transform specialNavigationAreaParent;
    /// <summary>
    /// Templates copied into each new navigation's world and minimap drawing settings by
    /// AddNavigation.
    /// </summary>
    public TrafficWorldNavigationItems worldNavigationPathConfigure;
    public TrafficMapNavigationItems mapNavigationPathConfigure;

    /// <summary>
    /// Instance tuning values. Five of these, together with showBlockToRoadPath, are published to
    /// the statics each frame; the move offset and the two inverse flags are instead copied onto
    /// each navigation when AddNavigation creates it.
    /// </summary>
    public float closeDistanceThreshold = 10;
    public float cullInverseThreshold = 30;
    public float singleLaneWidth = 3.5f;
    public int nearCrossCount = 10;
    public bool useInveRoadPoint = true;
    public float pointRecaculateMoveOffset = 1;
    public bool supportInverse = true;
    public bool cullInversePointFlag = true;

    /// <summary>
    /// Scene data the searches run over, filled by GetRoadsAndCross and prepared by InitTraffic.
    /// Update does nothing while trafficRoads is empty.
    /// </summary>
    public List<CurvySpline> trafficRoads = new List<CurvySpline>();
    public List<TrafficCross> crossList = new List<TrafficCross>();
    public List<TrafficNavigationSpecialRoads> specialAreaRoadList = new List<TrafficNavigationSpecialRoads>();
    public List<TrafficNavigationSpecialArea> specialNavigationAreaList = new List<TrafficNavigationSpecialArea>();

    /// <summary>
    /// Countdown for the forced full junction search. Starting at 1 makes the first forced AllCross
    /// pass happen about one second into play, then once every forceAllCrossTimeInterval seconds
    /// (120 by default).
    /// </summary>
    public float forceAllCrossTimeInterval = 120;
    private float forceAllCrossTimeLeft = 1;
    /// <summary>
    /// Search mode for ordinary updates: NearCross takes roads from the single nearest junction,
    /// AllCross from all nearby junctions (see UpdateNavigationPoint).
    /// </summary>
    public TrafficCrossSearchOption crossSearchType = TrafficCrossSearchOption.NearCross;
    public List<TrafficNavigationPath> targetNavigationList = new List<TrafficNavigationPath>();
    /// <summary>
    /// Cache of junction-to-junction routes. After CacheCrossPathList succeeds for every pair it is
    /// laid out row by row, the route from junction i to junction j sitting at index i *
    /// crossList.Count + j, which GetNearstCrossPath tries before scanning. Self routes may also be
    /// appended on demand.
    /// </summary>
    public List<TrafficCrossPath> crossPathList = new List<TrafficCrossPath>();

    /// <summary>
    /// Shared scratch lists: the two caches receive the areas found to contain the last queried
    /// position, and tempEmptyCrossList is the working pool of GetNearstCross, so those calls must
    /// not overlap.
    /// </summary>
    static public List<TrafficNavigationSpecialRoads> cacheInRangeRoads = new List<TrafficNavigationSpecialRoads>();
    static public List<TrafficNavigationSpecialArea> cacheInRangeAreas = new List<TrafficNavigationSpecialArea>();
    static List<TrafficCross> tempEmptyCrossList = new List<TrafficCross>();

    /// <summary>
    /// Publishes inspector values to the statics. It runs after the navigation update in Update, so
    /// an edit made in play mode affects searches from the following frame on.
    /// </summary>
    [ContextMenu("UpdateStaticConfigureValues")]
    void UpdateStaticConfigureValues()
    {
        staticDistanceThreshold = closeDistanceThreshold;
        staticCullInverseThreshold = cullInverseThreshold;
        staticLaneWidth = singleLaneWidth;
        staticNearCrossCount = nearCrossCount;
        staticShowBlockToRoadPath = showBlockToRoadPath;
        staticUseInveRoadPoint = useInveRoadPoint;
    }

    /// <summary>
    /// Initializes roads, junctions and special roads from the lists as they already are; the lists
    /// must be filled beforehand, for example through GetRoadsAndCross in the editor.
    /// </summary>
    void Start()
    {
        InitTraffic();
    }

    private void Update()
    {
        // Without roads or without any registered navigation the frame is skipped, including the
        // static refresh.
        if (trafficRoads.Count <= 0 || targetNavigationList.Count <= 0)
        {
            return;
        }
        // Most frames use crossSearchType; on the frame the countdown expires a full AllCross pass
        // runs instead.
        var option = CheckUseAllCrossList() ? TrafficCrossSearchOption.AllCross : crossSearchType;
        UpdateNavigationPath(option);
        UpdateStaticConfigureValues();
    }

    /// <summary>
    /// Counts forceAllCrossTimeLeft down by the frame time and returns true once, on the frame it
    /// reaches zero, resetting it to the interval. Example: with 1 left and 0.6 s frames, the first
    /// frame leaves 0.4, the second reaches -0.2, returns true and resets to 120.
    /// </summary>
    bool CheckUseAllCrossList()
    {
        bool b = false;
        if (forceAllCrossTimeLeft > 0)
        {
            forceAllCrossTimeLeft -= Time.deltaTime;
        }
        if (forceAllCrossTimeLeft <= 0)
        {
            b = true;
            forceAllCrossTimeLeft = forceAllCrossTimeInterval;
        }
        return b;
    }

    /// <summary>
    /// Runs the four Fresh methods; InitTraffic still has to run afterwards to rename and prepare
    /// what was found.
    /// </summary>
    [ContextMenu("GetRoadsAndCross")]
    public void GetRoadsAndCross()
    {
        FreshRoadList();
        FreshCrossList();
        FreshSpecialRoadList();
        FreshSpecialNavigationArea();
    }

    /// <summary>
    /// Replaces the list with every CurvySpline on roadParent and its active descendants; the next
    /// three methods do the same for their own parent and component type.
    /// </summary>
    public void FreshRoadList()
    {
        if (roadParent != null)
        {
            trafficRoads.Clear();
            trafficRoads.AddRange(roadParent.GetComponentsInChildren<CurvySpline>());
        }
    }

    public void FreshCrossList()
    {
        if (crossParent != null)
        {
            crossList.Clear();
            crossList.AddRange(crossParent.GetComponentsInChildren<TrafficCross>());
        }
    }

    public void FreshSpecialRoadList()
    {
        if (specialAreaRoadParent != null)
        {
            specialAreaRoadList.Clear();
            specialAreaRoadList.AddRange(specialAreaRoadParent.GetComponentsInChildren<TrafficNavigationSpecialRoads>());
        }
    }

    public void FreshSpecialNavigationArea()
    {
        if (specialNavigationAreaParent != null)
        {
            specialNavigationAreaList.Clear();
            specialNavigationAreaList.AddRange(specialNavigationAreaParent.GetComponentsInChildren<TrafficNavigationSpecialArea>());
        }
    }

    /// <summary>
    /// Renames every road, junction and special road by its list index, rebuilds the splines, and
    /// initializes junctions before special roads, which receive the full junction list in Init. In
    /// play mode each spline component is disabled after its refresh.
    /// </summary>
    [ContextMenu("InitTraffic")]
    public void InitTraffic()
    {
        for (int i = 0; i < trafficRoads.Count; i++)
        {
            trafficRoads[i].name = "TrafficRoad_" + i;
            // Marks the whole spline dirty and refreshes it, so cached spline geometry is rebuilt
            // before any search reads it.
            trafficRoads[i].SetDirtyAll(true, true);
            trafficRoads[i].Refresh();
            if (Application.isPlaying)
            {
                trafficRoads[i].enabled = false;
            }
        }
        for (int i = 0; i < crossList.Count; i++)
        {
            crossList[i].name = typeof(TrafficCross).ToString() + "_" + i;
            crossList[i].InitTrafficCross();
        }
        for (int i = 0; i < specialAreaRoadList.Count; i++)
        {
            specialAreaRoadList[i].name = "SpecialRoads_" + i;
            specialAreaRoadList[i].Init(crossList);
        }
    }

    /// <summary>
    /// Precomputes a route for every ordered pair of junctions, self pairs included, which means
    /// N*N searches for N junctions. Pairs are appended in i-major order, so when every search
    /// succeeds the entry for (i, j) lands at i * N + j, the layout GetNearstCrossPath indexes
    /// directly; a failed pair is only logged, shifting later entries so their lookups fall back to
    /// the linear scan.
    /// </summary>
    [ContextMenu("CacheCrossPathList")]
    public void CacheCrossPathList()
    {
        // Cleared first so each search below runs against the cache as rebuilt so far, not against
        // old entries.
        crossPathList.Clear();
        for (int i = 0; i < crossList.Count; i++)
        {
            // Junctions are reinitialized before any search walks their connections.
            crossList[i].InitTrafficCross();
        }
        for (int i = 0; i < crossList.Count; i++)
        {
            for (int j = 0; j < crossList.Count; j++)
            {
                // For i == j the search itself appends the one-junction route to crossPathList, so
                // AddNearstCrossPath then finds it and does not add it a second time.
                var crossPath = SearchNearstCrossPath(crossList[i], crossList[j], crossList, 10);
                if (crossPath != null)
                {
                    AddNearstCrossPath(crossPath);
                }
                else
                {
                    Debug.LogError("Can not find cross path : " + crossList[i].name + " --> " + crossList[j].name);
                }
            }
        }
    }

    /// <summary>
    /// Deletes near-collinear control points from every road with the default 1 degree tolerance.
    /// </summary>
    [ContextMenu("RemoveStraightPoints")]
    public void RemoveStraightPoints()
    {
        for (int i = 0; i < trafficRoads.Count; i++)
        {
            RemoveStraightPoints(trafficRoads[i]);
        }
    }

    #region Path
    [ContextMenu("ToggleNavigation")]
    public void ToggleNavigation()
    {
        ToggleNavigation(!enabled);
    }

    /// <summary>
    /// Disabling the component also stops Update, so cleared paths stay cleared; enabling
    /// recomputes every navigation at once with a full AllCross search instead of waiting for the
    /// next frame.
    /// </summary>
    public void ToggleNavigation(bool flag)
    {
        enabled = flag;
        if (flag)
        {
            //Update
            UpdateNavigationPath(TrafficCrossSearchOption.AllCross);
        }
        else
        {
            //Clear
            for (int i = 0; i < targetNavigationList.Count; i++)
            {
                targetNavigationList[i].ClearNavigationPath();
            }
        }
    }

    /// <summary>
    /// 添加导航
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    public TrafficNavigationPath AddNavigation(Transform source, Transform target, NavigationOption option = NavigationOption.Both)
    {
        // Returns the existing navigation when one already joins the same source and target
        // transforms, changing only its option. Otherwise a new one gets this component's move
        // offset and inverse flags plus copies of the drawing configurations, has its route
        // computed, and is then registered for per-frame updates. Null ends log an error and
        // return null.
        if (source == null || target == null)
        {
            Debug.LogError("Error: Empty Targets ");
            return null;
        }
        TrafficNavigationPath navigaiton = GetNavigationPath(source, target);
        if (navigaiton == null)
        {
            navigaiton = new TrafficNavigationPath(source, target);
            navigaiton.sourcePoint.moveOffset = pointRecaculateMoveOffset;
            navigaiton.targetPoint.moveOffset = pointRecaculateMoveOffset;
            navigaiton.supportInverse = supportInverse;
            navigaiton.cullInversePointFlag = cullInversePointFlag;
            navigaiton.worldNavigation = new TrafficWorldNavigationItems(worldNavigationPathConfigure);
            navigaiton.mapNavigation = new TrafficMapNavigationItems(mapNavigationPathConfigure);
            // The route is computed before the navigation joins the list, so an exception here
            // leaves the list unchanged.
            UpdateNavigationPath(navigaiton, crossList, crossSearchType);
            targetNavigationList.Add(navigaiton);
        }
        navigaiton.navigationOption = option;
        return navigaiton;
    }
    
    /// <summary>
    /// Swaps either endpoint transform, leaving an end as it is when its argument is null, then
    /// reruns the update with the normal search mode. The navigation is dereferenced before any
    /// check, so it must not be null.
    /// </summary>
    public TrafficNavigationPath ChangeNavigationPoint(TrafficNavigationPath navigation, Transform newSource, Transform newTarget)
    {
        if (newSource != null)
        {
            navigation.sourcePoint.point = newSource;
        }
        if (newTarget != null)
        {
            navigation.targetPoint.point = newTarget;
        }
        UpdateNavigationPath(navigation, crossList, crossSearchType);
        return navigation;
    }

    /// <summary>
    /// Moves minimap drawing to another map and reruns the update for this navigation.
    /// </summary>
    public TrafficNavigationPath ChangeNavigationMapParent(TrafficNavigationPath navigation, MiniMap map)
    {
        navigation.mapNavigation.map = map;
        UpdateNavigationPath(navigation, crossList, crossSearchType);
        return navigation;
    }

    /// <summary>
    /// 删除路径
    /// </summary>
    /// <param name="source"></param>
    public void DeleteNavigation(Transform source, Transform target)
    {
        // Repeats the source/target lookup once per entry in the list and deletes whatever it
        // finds; once the matching navigation is gone, later lookups return null, which the other
        // overload ignores.
        for (int i = targetNavigationList.Count; i > 0; i--)
        {
            var navigation = GetNavigationPath(source, target);
            DeleteNavigation(navigation);
        }
    }

    public void DeleteNavigation(TrafficNavigationPath navigation)
    {
        if (navigation == null)
        {
            return;
        }
        // The drawn path is cleared even for a navigation that is not registered; removal from the
        // list follows only if it is.
        navigation.ClearNavigationPath();
        if (targetNavigationList.Contains(navigation))
        {
            targetNavigationList.Remove(navigation);
        }
    }

    /// <summary>
    /// 通过获等级和链接点来得到最近的路线
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    public TrafficNavigationPath GetNavigationPath(Transform source, Transform target)
    {
        // Linear scan returning the first navigation whose source and target transforms are the
        // same objects as the arguments, or null.
        for (int i = 0; i < targetNavigationList.Count; i++)
        {
            TrafficNavigationPath path = targetNavigationList[i];
            if (path.sourcePoint.point == source
                && path.targetPoint.point == target)
            {
                return path;
            }
        }
        return null;
    }

    /// <summary>
    /// Updates every registered navigation against the full junction list with the given option.
    /// </summary>
    void UpdateNavigationPath(TrafficCrossSearchOption searchOption)
    {
        for (int i = 0; i < targetNavigationList.Count; i++)
        {
            UpdateNavigationPath(targetNavigationList[i], crossList, searchOption);
        }
    }
    
    /// <summary>
    /// Refreshes one navigation. A point-cross error forces AllCross for this call; each endpoint
    /// is re-snapped only when it reports a position change; the route is searched again when there
    /// is no candidate yet or a cross or road change is reported, otherwise the path is just
    /// recomputed from the current route. A null navigation or endpoint logs an error, the latter
    /// also clearing the drawn path.
    /// </summary>
    void UpdateNavigationPath(TrafficNavigationPath navigation, List<TrafficCross> allCrossList, TrafficCrossSearchOption option)
    {
        if (navigation == null)
        {
            Debug.LogError("Error: Null Navigation");
            return;
        }
        if (navigation.IsNullPoint())
        {
            navigation.ClearNavigationPath();
            Debug.LogError("Error: Null Navigation Point");
            return;
        }
        if (navigation.CheckPointCrossError())
        {
            option = TrafficCrossSearchOption.AllCross;
        }
        var sourcePointChangeflag = navigation.sourcePoint.CheckPositionChange();
        var targetPointChangeflag = navigation.targetPoint.CheckPositionChange();
        if (sourcePointChangeflag)
        {
            UpdateNavigationPoint(navigation.sourcePoint, allCrossList, specialAreaRoadList, option);
        }
        if (targetPointChangeflag)
        {
            UpdateNavigationPoint(navigation.targetPoint, allCrossList, specialAreaRoadList, option);
        }
        if (navigation.matchPaths.Count == 0 || navigation.CheckNavigationCrossChange() || navigation.CheckNavigationRoadChange())
        {
            UpdateNearstPath(navigation, allCrossList);
        }
        else
        {
            navigation.CaculatePath(false);
        }
        // Endpoint info is refreshed last, after the change checks above have been evaluated with
        // the newly snapped data.
        if (sourcePointChangeflag)
        {
            navigation.sourcePoint.FreshInfo();
        }
        if (targetPointChangeflag)
        {
            navigation.targetPoint.FreshInfo();
        }
    }
    
    /// <summary>
    /// Snaps one endpoint onto the network. Inside a special road area, that area supplies the
    /// candidate junctions, the nearest junction and the nearest road; otherwise the
    /// staticNearCrossCount junctions nearest to navigationPosition are collected and a road is
    /// chosen among them. In both cases the segment under the chosen tf is stored last. A null
    /// point transform leaves all data unchanged.
    /// </summary>
    void UpdateNavigationPoint(TrafficNavigationPoint point
        , List<TrafficCross> allCrossList
        , List<TrafficNavigationSpecialRoads> specialRoadList
        , TrafficCrossSearchOption option)
    {
        //重置导航点数据
        if (point.point != null)
        {
            // Area membership is tested with PointPosition, while the junction and road search
            // below uses navigationPosition.
            point.specialRoad = CheckSpeicalAreaRange(specialAreaRoadList, point.PointPosition);
            if (point.specialRoad != null)
            {
                //在临时联通区时，按临时联通区处理
                point.nearRangeCrossList.Clear();
                point.nearRangeCrossList.AddRange(point.specialRoad.connectCrossList);
                point.nearstCross = point.specialRoad.GetNearstCross(point.PointPosition);
                point.nearstRoad = point.specialRoad.GetNearstRoad(point.PointPosition, ref point.nearstWorldPosition, ref point.tf);
            }
            else
            {
                //寻找导航点添加检测范围内的范围
                point.specialArea = CheckSpeicalAreaRange(specialNavigationAreaList, point.PointPosition);
                //只有在限制范围时读取专属检测范围的最近道路和最近路口
                point.nearRangeCrossList.Clear();
                // The returned list is the same list passed by ref, filled nearest first, so
                // element 0 is the single nearest junction.
                point.nearRangeCrossList = GetNearstCross(ref point.nearRangeCrossList, allCrossList, point.navigationPosition, staticNearCrossCount);
                point.nearstCross = point.nearRangeCrossList[0];
                // AllCross picks the closest road over all nearby junctions. If that road is not
                // connected to the nearest junction, the endpoint is re-homed to a junction of
                // that road, and the flag passed to GetTrafficCross depends on the normalized
                // spline position tf: tf 0.3 or exactly 0.5 passes true, tf 0.8 passes false.
                if (option == TrafficCrossSearchOption.AllCross)
                {
                    point.nearstRoad = GetNearstRoad(point.nearRangeCrossList, point.navigationPosition, ref point.nearstWorldPosition, ref point.tf);
                    if (!point.nearstCross.ConnectedRoads(point.nearstRoad))
                    {
                        if (point.tf <= 0.5f)
                        {
                            point.nearstCross = TrafficCross.GetTrafficCross(point.nearstRoad, true);
                        }
                        else
                        {
                            point.nearstCross = TrafficCross.GetTrafficCross(point.nearstRoad, false);
                        }
                    }
                }
                else
                {
                    // Near search considers only roads of the single nearest junction that head
                    // toward the point, and returns null when every such road faces away.
                    point.nearstRoad = GetNearstRoad(point.nearstCross, point.navigationPosition, ref point.nearstWorldPosition, ref point.tf);
                }
            }
            //记录到分区线央
            point.nearstControlPoint = RoadPathTfToSegment(point.nearstRoad, point.tf);
        }
    }

    /// <summary>
    /// 刷新最近路径
    /// </summary>
    /// <returns></returns>
    void UpdateNearstPath(TrafficNavigationPath targetNavigation, List<TrafficCross> allCrossList)
    {
        // Rebuilds the candidate routes from scratch. The forward route between the two nearest
        // junctions is searched first; when supportInverse is false, three more candidates use
        // each endpoint's ConnectedCross in place of its nearest junction. Failed searches return
        // null and are dropped, the shortest candidate is moved to the front, and it is passed to
        // CaculatePath, or null when nothing was found.
        TrafficNavigationPoint sourcePoint = targetNavigation.sourcePoint;
        TrafficNavigationPoint targetPoint = targetNavigation.targetPoint;
        targetNavigation.matchPaths.Clear();
        //用正向路径 初始化最近路径
        targetNavigation.matchPaths.Add(SearchNearstCrossPath(sourcePoint.nearstCross, targetPoint.nearstCross, crossList, 10));
        if (!targetNavigation.supportInverse)
        {
            //匹配逆向方向的路径
            targetNavigation.matchPaths.Add(SearchNearstCrossPath(sourcePoint.ConnectedCross(), targetPoint.nearstCross, crossList, 10));
            targetNavigation.matchPaths.Add(SearchNearstCrossPath(sourcePoint.nearstCross, targetPoint.ConnectedCross(), crossList, 10));
            targetNavigation.matchPaths.Add(SearchNearstCrossPath(sourcePoint.ConnectedCross(), targetPoint.ConnectedCross(), crossList, 10));
        }
        //没有找到的路线不参与匹配
        targetNavigation.matchPaths.RemoveAll(p => p == null);
        //更新导航路径信息(最近匹配路线长度、端点方向)
        GetNearstCrossPath(targetNavigation, targetNavigation.matchPaths, false);
        TrafficCrossPath newPath = targetNavigation.matchPaths.Count > 0 ? targetNavigation.matchPaths[0] : null;
        targetNavigation.CaculatePath(newPath, targetNavigation.supportInverse);
    }

    /// <summary>
    /// 寻找最近路线
    /// 使用是根据遍历交叉口，寻找下一最近的交叉口来实现搜索的
    /// </summary>
    /// <param name="sourceTraffic"></param>
    /// <param name="targetTraffic"></param>
    /// <returns></returns>
    TrafficCrossPath SearchNearstCrossPath(TrafficCross sourceTraffic, TrafficCross targetTraffic, List<TrafficCross> allCrossList, int mathchCount = 10)
    {
        // A cached route in either direction is returned at once, a reversed copy being built for
        // the backward case. Otherwise a breadth-first expansion from the source junction adds one
        // junction per step and collects routes that reach the target until at least mathchCount
        // exist or the search runs out. The routes are trimmed and measured, and the shortest is
        // returned, or null when none reached the target.
        TrafficCrossPath path = GetNearstCrossPath(sourceTraffic, targetTraffic);
        if (path != null)
        {
            return path;
        }
        else
        {
            //寻找可能是反向的路径
            path = GetNearstCrossPath(targetTraffic, sourceTraffic);
            if (path != null)
            {
                TrafficCrossPath inversePath = new TrafficCrossPath();
                inversePath.path.AddRange(path.path);
                inversePath.path.Reverse();
                return inversePath;
            }
        }
        //筛选循环的路径，重复则添加至预选路径
        List<TrafficCross> initList = new List<TrafficCross>();
        initList.Add(sourceTraffic);

        List<TrafficCross> allCrossListCountCache = new List<TrafficCross>();
        List<TrafficCrossPath> matchList = new List<TrafficCrossPath>();

        List<List<TrafficCross>> nextPathList = new List<List<TrafficCross>>();
        List<List<TrafficCross>> searchPathList = new List<List<TrafficCross>>();
        //Get next paths
        //获取下一次搜索的路径集合
        List<List<TrafficCross>> matchPaths = new List<List<TrafficCross>>();
        // The pool holds N copies of each of the N junctions. GetNextPaths removes one copy
        // whenever a route steps onto a junction, so across all branches a junction can be entered
        // at most N times. Example: with 4 junctions the pool has 16 entries, 4 per junction.
        int count = allCrossList.Count;
        //初始寻找路径允许和总节点一样
        for (int i = 0; i < count; i++)
        {
            allCrossListCountCache.AddRange(allCrossList);
        }
        GetNextPaths(ref searchPathList, initList, ref allCrossListCountCache);
        matchPaths.AddRange(searchPathList);
        //寻找指定的路径

        for (bool findpathFlag = true; findpathFlag && count > 0 && matchList.Count < mathchCount; count--)
        {
            // Each pass of the enclosing loop extends every open route by one junction. The loop
            // ends after N passes, after a pass that extended nothing, or once mathchCount matches
            // have been collected.
            nextPathList.Clear();
            findpathFlag = false;

            for (int i = 0; i < matchPaths.Count; i++)
            {
                List<TrafficCross> crossPath = matchPaths[i];
                // Routes longer than half the junction count plus one are abandoned: with 10
                // junctions, a route of more than 6 junctions is neither matched nor extended.
                if (crossPath.Count > allCrossList.Count / 2 + 1)
                {
                    continue;
                }
                // A route containing the target is recorded and not extended further; the inner
                // break fires only once more than twice mathchCount matches exist.
                if (crossPath.Contains(targetTraffic))
                {
                    matchList.Add(new TrafficCrossPath(crossPath));
                    if (matchList.Count > mathchCount * 2) break;
                }
                else
                {
                    findpathFlag = true;
                    //获取下一组路径
                    GetNextPaths(ref searchPathList, crossPath, ref allCrossListCountCache);
                    nextPathList.AddRange(searchPathList);
                }
            }
            matchPaths.Clear();
            matchPaths.AddRange(nextPathList);
        }
        //裁切匹配产生的无效节点
        GetMatchPaths(ref matchList, targetTraffic);
        //计算路径长度
        for (int i = 0; i < matchList.Count; i++)
        { matchList[i].CaculateCrossPathLength(); }
        //预设取第0个，寻找最近长度的路线
        return GetNearstCrossPath(matchList);
    }

    /// <summary>
    /// 直接通过trafficcross寻找
    /// </summary>
    /// <param name="sourceTraffic"></param>
    /// <param name="targetTraffic"></param>
    /// <returns></returns>
    TrafficCrossPath GetNearstCrossPath(TrafficCross sourceTraffic, TrafficCross targetTraffic)
    {
        // Looks up a cached route from source to target. It first tries the row-major slot
        // sourceIndex * N + targetIndex (source 2 and target 3 among 5 junctions gives slot 13)
        // and keeps it only if that entry starts at source and ends at target; otherwise the whole
        // cache is scanned. A junction asked for itself gets a one-junction route appended to the
        // cache; any other miss returns null.
        int sourceIndex = crossList.IndexOf(sourceTraffic);
        // A junction missing from crossList gives index -1, so the product may be negative or name
        // an unrelated slot; the range and endpoint checks below reject both.
        int targetIndex = (sourceTraffic == targetTraffic) ? sourceIndex : crossList.IndexOf(targetTraffic);
        int mapIndex = sourceIndex * crossList.Count + targetIndex;
        if (mapIndex >= 0 && mapIndex < crossPathList.Count)
        {
            TrafficCrossPath path = crossPathList[mapIndex];
            // The empty branch keeps mapIndex for a matching entry; any other entry discards the
            // direct index in favour of the scan.
            if (path.path[0] == sourceTraffic && path.path[path.path.Count - 1] == targetTraffic)
            {
            }
            else
            {
                mapIndex = -1;
            }
        }
        else
        {
            mapIndex = -1;
        }
        if (mapIndex == -1
            && crossPathList.Count > 0)
        {
            for (int i = 0; i < crossPathList.Count; i++)
            {
                TrafficCrossPath path = crossPathList[i];
                if (path.path[0] == sourceTraffic && path.path[path.path.Count - 1] == targetTraffic)
                {
                    mapIndex = i;
                    break;
                }
            }
        }
        TrafficCrossPath myPath = null;
        if (mapIndex != -1)
        {
            myPath = crossPathList[mapIndex];
        }
        if (myPath == null && sourceTraffic == targetTraffic)
        {
            //路口自身
            myPath = new TrafficCrossPath();
            myPath.path.Add(sourceTraffic);
            crossPathList.Add(myPath);
        }
        return myPath;
    }
    
    /// <summary>
    /// Appends a route only if no cached route already joins its first and last junctions; for a
    /// self route that lookup creates and caches its own one-junction route, so the argument is not
    /// added.
    /// </summary>
    void AddNearstCrossPath(TrafficCrossPath crossPath)
    {
        if (GetNearstCrossPath(crossPath.path[0], crossPath.path[crossPath.path.Count - 1]) == null)
        {
            crossPathList.Add(crossPath);
        }
    }
    #endregion

    #region Range Area
    /// <summary>
    /// 检测是否在特殊路口区域内，若在，把目标设置到特殊连接区域
    /// </summary>
    /// <param name="allAreaList"></param>
    /// <param name="position"></param>
    /// <param name="specialArea">输出的范围</param>
    /// <returns></returns>
    public static TrafficNavigationSpecialRoads CheckSpeicalAreaRange(List<TrafficNavigationSpecialRoads> allAreaList, Vector3 position)
    {
        // Returns the special road area chosen for the position and leaves every containing area
        // in cacheInRangeRoads.
        return CheckSpeicalAreaRange<TrafficNavigationSpecialRoads>(allAreaList, position, ref cacheInRangeRoads);
    }

    /// <summary>
    /// 检测是否在特殊区域内
    /// </summary>
    /// <param name="allAreaList"></param>
    /// <param name="position"></param>
    /// <param name="specialArea">输出的范围</param>
    /// <returns></returns>
    public static TrafficNavigationSpecialArea CheckSpeicalAreaRange(List<TrafficNavigationSpecialArea> allAreaList, Vector3 position)
    {
        // Returns the special navigation area chosen for the position and leaves every containing
        // area in cacheInRangeAreas.
        return CheckSpeicalAreaRange<TrafficNavigationSpecialArea>(allAreaList, position, ref cacheInRangeAreas);
    }

    /// <summary>
    /// Gathers every area passing CheckInArea with flag true; none gives null and one is returned
    /// as is. With several, the first that also passes with flag false wins; failing that,
    /// candidates are sorted by transform height and the highest is taken when the position is at
    /// or above it, otherwise the lowest. Example: candidates at y 0 and 10 with the position at y
    /// 4 give the one at 0.
    /// </summary>
    public static T CheckSpeicalAreaRange<T>(List<T> allAreaList, Vector3 position, ref List<T> inAreaRange) where T: TrafficNavigationSpecialAreaRange
    {
        inAreaRange.Clear();
        T inRange = null;
        for (int i = 0; i < allAreaList.Count; i++)
        {
            if (allAreaList[i].CheckInArea(position, true))
            {
                inAreaRange.Add(allAreaList[i]);
            }
        }
        if (inAreaRange.Count == 1)
        {
            inRange = inAreaRange[0];
        }
        else if (inAreaRange.Count > 1)
        {
            //已存在在范围内
            for (int j = 0; j < inAreaRange.Count; j++)
            {
                if (inAreaRange[j].CheckInArea(position, false))
                {
                    inRange = inAreaRange[j];
                    break;
                }
            }
            if (inRange == null)
            {
                // The comparer returns the sign of a minus b, so order is ascending height, and
                // the by-ref list stays in that order afterwards.
                inAreaRange.Sort(delegate (T a, T b)
                {
                    return Math.Sign(a.transform.position.y - b.transform.position.y);//对整型排序。 
                });
                if (position.y >= inAreaRange[inAreaRange.Count - 1].transform.position.y)
                {
                    inRange = inAreaRange[inAreaRange.Count - 1];
                }
                else
                {
                    inRange = inAreaRange[0];
                }
            }
        }
        return inRange;
    }
    #endregion

    #region Base Path Function
    /// <summary>
    /// 获取下一次搜索的路径
    /// </summary>
    /// <param name="lastcrossTrafficList"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static void GetNextPaths(ref List<List<TrafficCross>> pathList, List<TrafficCross> path, ref List<TrafficCross> emptyPoints)
    {
        // Extends a route one step. Each junction connected to the route's last junction that is
        // not already on the route and still has a copy in the pool yields a new route with it
        // appended, and one copy leaves the pool. pathList is cleared first, so callers must copy
        // results before the next call; the route must not be empty.
        pathList.Clear();
        //根据最后一个路线检测下一次搜寻的新路线
        List<TrafficCross> nextList = path[path.Count - 1].ConnectedCross();
        for (int i = 0; i < nextList.Count; i++)
        {
            if (!path.Contains(nextList[i]) && emptyPoints.Contains(nextList[i]))
            {
                List<TrafficCross> crossPath = new List<TrafficCross>();
                crossPath.AddRange(path);
                crossPath.Add(nextList[i]);
                pathList.Add(crossPath);
                emptyPoints.Remove(nextList[i]);
            }
        }
    }

    /// <summary>
    /// 获得最终的匹配结果
    /// </summary>
    /// <param name="pathList"></param>
    /// <param name="targetTraffic"></param>
    public static void GetMatchPaths(ref List<TrafficCrossPath> pathList, TrafficCross targetTraffic)
    {
        // Drops routes that never reach the target and trims each remaining route after its last
        // occurrence of the target, so A, B, T, C becomes A, B, T. The index steps back after a
        // removal so the next route is not skipped.
        for (int i = 0; i < pathList.Count; i++)
        {
            List<TrafficCross> path = pathList[i].path;
            if (path[path.Count - 1] == targetTraffic || path.Contains(targetTraffic))
            {
                //移除循环中的冗余节点
                for (int j = path.Count - 1; j > 0; j--)
                {
                    if (path[j] != targetTraffic)
                    {
                        path.RemoveAt(j);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                pathList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 获取最近的导航路径
    /// </summary>
    /// <param name="sourceTraffic"></param>
    /// <param name="targetTraffic"></param>
    /// <param name="pathList"></param>
    /// <returns></returns>
    public static void GetNearstCrossPath(TrafficNavigationPath navigation, List<TrafficCrossPath> pathList, bool clearList = true)
    {
        //sortList按照长度排序从短到长(实际上短到长)
        int getCount = navigation.matchPathCount;
        // Measures every candidate, by CaculateCrossPathLength when supportInverse is true,
        // otherwise by CaculatePath on the navigation followed by setting pathLength to -1. If
        // pathList is the navigation's own list, its shortest entry by GetLength moves to the
        // front. Otherwise up to navigation.matchPathCount of the shortest move from pathList into
        // matchPaths in increasing length, after matchPaths is cleared when clearList is true.
        if (clearList)
        {
            navigation.matchPaths.Clear();
        }
        int startcount = navigation.matchPaths.Count;
        getCount = Mathf.Clamp(getCount, 1, pathList.Count);
        if (navigation.supportInverse)
        {
            for (int i = 0; i < pathList.Count; i++)
            {
                TrafficCrossPath crossPath = pathList[i];
                crossPath.CaculateCrossPathLength();
            }
        }
        else
        {
            for (int i = 0; i < pathList.Count; i++)
            {
                TrafficCrossPath crossPath = pathList[i];
                crossPath.CaculatePath(navigation, true);
                crossPath.pathLength = -1;
            }
        }
        if (navigation.matchPaths == pathList && pathList.Count > 0)
        {
            TrafficCrossPath sortpath = GetNearstCrossPath(navigation.matchPaths);
            navigation.matchPaths.Remove(sortpath);
            navigation.matchPaths.Insert(0, sortpath);
        }
        else
        {
            while (navigation.matchPaths.Count < startcount + getCount
                && pathList.Count > 0)
            {
                int index = GetNearstCrossPathIndex(pathList);
                navigation.matchPaths.Add(pathList[index]);
                pathList.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// 最近路径
    /// </summary>
    /// <param name="pathList"></param>
    /// <returns></returns>
    public static TrafficCrossPath GetNearstCrossPath(List<TrafficCrossPath> pathList)
    {
        // Shortest route by GetLength, or null for an empty list.
        int index = GetNearstCrossPathIndex(pathList);
        return index >= 0 ? pathList[index] : null;
    }

    /// <summary>
    /// Linear scan for the smallest GetLength; a tie keeps the earlier entry, and -1 means no entry
    /// was shorter than float.MaxValue, as with an empty list.
    /// </summary>
    private static int GetNearstCrossPathIndex(List<TrafficCrossPath> pathList)
    {
        float min = float.MaxValue;
        float length = 0;
        int index = -1;
        for (int i = 0; i < pathList.Count; i++)
        {
            length = pathList[i].GetLength();
            if (length < min)
            {
                index = i;
                min = length;
            }
        }
        return index;
    }
    #endregion

    #region Traffic Function
    /// <summary>
    /// 获取距离最近的路口(NearCount)
    /// </summary>
    /// <param name="position"></param>
    public static List<TrafficCross> GetNearstCross(ref List<TrafficCross> targetList, List<TrafficCross> rangeCrossList, Vector3 position, int count)
    {
        // Fills targetList with up to count junctions from rangeCrossList, nearest first, by
        // repeatedly taking the nearest from the shared pool; count is clamped to the number
        // available. When picked plus remaining junctions equal count, the rest is appended in
        // original order unsorted: with 3 junctions and count 10, count becomes 3, the nearest is
        // picked, and the other two follow as listed.
        tempEmptyCrossList.Clear();
        tempEmptyCrossList.AddRange(rangeCrossList);
        targetList.Clear();
        count = Mathf.Clamp(count, 1, tempEmptyCrossList.Count);
        while (targetList.Count < count && tempEmptyCrossList.Count > 0)
        {
            TrafficCross nearstCross = GetNearstCross(tempEmptyCrossList, position);
            if (nearstCross != null)
            {
                targetList.Add(nearstCross);
                tempEmptyCrossList.Remove(nearstCross);
            }
            //当筛选完成后，还没有足够的路口
            if (targetList.Count + tempEmptyCrossList.Count == count)
            {
                targetList.AddRange(tempEmptyCrossList);
                tempEmptyCrossList.Clear();
            }
        }
        return targetList;
    }
    
    /// <summary>
    /// Plain 3D distance to each junction's transform; a tie keeps the earlier junction and an
    /// empty list gives null.
    /// </summary>
    public static TrafficCross GetNearstCross(List<TrafficCross> targetCrossList, Vector3 position)
    {
        float minDistance = float.MaxValue;
        float distance = 0;
        TrafficCross nearstCross = null;
        for (int i = 0; i < targetCrossList.Count; i++)
        {
            distance = Vector3.Distance(position, targetCrossList[i].transform.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                nearstCross = targetCrossList[i];
            }
        }
        return nearstCross;
    }

    /// <summary>
    /// Tranffic function
    /// 获取最近的道路
    /// </summary>
    /// <returns></returns>
    public static CurvySpline GetNearstRoad(List<CurvySpline> roads, Vector3 position)
    {
        // Convenience overloads that discard the nearest point and tf of the full search.
        float tf = 0;
        Vector3 posiotion = Vector3.one;
        return GetNearstRoad(roads, position, ref posiotion, ref tf);
    }

    /// <summary>
    /// Tranffic function
    /// 获取最近的道路
    /// </summary>
    /// <returns></returns>
    public static CurvySpline GetNearstRoad(List<CurvySpline> roads, Vector3 position, ref Vector3 nearstWorldPosition)
    {
        float tf = 0;
        return GetNearstRoad(roads, position, ref nearstWorldPosition, ref tf);
    }

    /// <summary>
    /// Tranffic function
    /// 获取最近的道路
    /// </summary>
    /// <returns></returns>
    public static CurvySpline GetNearstRoad(List<CurvySpline> roads, Vector3 position, ref Vector3 nearstWorldPosition, ref float tf)
    {
        // Closest road over all given roads, measured from the point GetNearestPointTF reports on
        // each spline. The ref outputs are written only when a closer road is found, so with an
        // empty list they keep the caller's values and null is returned.
        CurvySpline nearstRoad = null;
        float shortestDistance = float.MaxValue;
        float distance = 0;
        float nearestTf = 0;
        Vector3 nearestPoint = Vector3.zero;
        for (int i = 0; i < roads.Count; i++)
        {
            nearestTf = GetNearestPointTF(roads[i], position, out nearestPoint);
            distance = Vector3.Distance(nearestPoint, position);
            if (shortestDistance > distance)
            {
                shortestDistance = distance;
                tf = nearestTf;
                nearstWorldPosition = nearestPoint;
                nearstRoad = roads[i];
            }
        }
        return nearstRoad;
    }
    
    /// <summary>
    /// Runs the per-junction road search for each junction and keeps the closest result across all
    /// of them.
    /// </summary>
    public static CurvySpline GetNearstRoad(List<TrafficCross> crossList, Vector3 position, ref Vector3 nearstWorldPosition, ref float tf)
    {
        CurvySpline nearstRoad = null;
        float shortestDistance = float.MaxValue;
        float distance = 0;
        float nearestTf = 0;
        Vector3 nearestPoint = Vector3.zero;
        for (int i = 0; i < crossList.Count; i++)
        {
            CurvySpline road = GetNearstRoad(crossList[i], position, ref nearestPoint, ref nearestTf);
            distance = Vector3.Distance(nearestPoint, position);
            if (shortestDistance > distance)
            {
                shortestDistance = distance;
                tf = nearestTf;
                nearstWorldPosition = nearestPoint;
                nearstRoad = road;
            }
        }
        return nearstRoad;
    }

    /// <summary>
    /// Considers the spline of every control point in the junction's directions, but only if that
    /// road heads toward the position: the segment's horizontal forward, reversed when it is not
    /// the spline's first control point, must be within 90 degrees of the horizontal direction from
    /// junction to position. For a point due east of the junction, a road whose outgoing direction
    /// points west is skipped. The accepted road with the nearest point wins.
    /// </summary>
    public static CurvySpline GetNearstRoad(TrafficCross cross, Vector3 position, ref Vector3 nearstWorldPosition, ref float tf)
    {
        CurvySpline nearstRoad = null;
        float shortestDistance = float.MaxValue;
        float distance = 0;
        float nearestTf = 0;
        Vector3 nearestPoint = Vector3.zero;
        float angle = 0;
        Vector3 cross2Position = Vector3.zero;
        Vector3 segmentForward = Vector3.zero;
        for (int i = 0; i < cross.directions.Count; i++)
        {
            var allPoints = cross.directions[i].allPoints;
            for (int o = 0; o < allPoints.Count; o++)
            {
                var segment = allPoints[o].controlPoint;
                CurvySpline road = segment.Spline;
                cross2Position = position - cross.transform.position;
                cross2Position.y = 0;
                segmentForward = segment.IsFirstControlPoint ? segment.transform.forward : -segment.transform.forward;
                segmentForward.y = 0;
                angle = Vector3.Angle(cross2Position, segmentForward);
                if (angle > 90)
                {
                    //不是正导向的道路，跳过
                    continue;
                }

                //查找最近的路线
                nearestTf = GetNearestPointTF(road, position, out nearestPoint);
                distance = Vector3.Distance(nearestPoint, position);
                if (shortestDistance > distance)
                {
                    shortestDistance = distance;
                    tf = nearestTf;
                    nearstWorldPosition = nearestPoint;
                    nearstRoad = road;
                }
            }
        }
        return nearstRoad;
    }
    #endregion

    #region DataBase Class
    /// <summary>
    /// 计算路径长度（worldpoint)
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static float GetPathLenght(List<Vector3> path)
    {
        // Sums horizontal segment lengths and ignores height, so (0,0,0) to (3,5,4) counts as 5;
        // fewer than two points give 0.
        float length = 0;
        Vector3 sub;
        for (int i = 0; i < path.Count; i++)
        {
            if (i != 0)
            {
                sub = path[i] - path[i - 1];
                sub.y = 0;
                length += sub.magnitude;
            }
        }
        return length;
    }

    /// <summary>
    /// 长度
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static float GetPathLenght(List<TrafficCross> path)
    {
        // Approximates a junction route's length: each consecutive pair adds the full Length of
        // the first road connecting them, tried with flag true and then false, or their horizontal
        // distance when no road connects them.
        float length = 0;
        Vector3 d;
        for (int i = 0; i < path.Count; i++)
        {
            if (i != 0)
            {
                //寻找连接点的线央长度
                List<CurvySpline> connect = path[i - 1].ConnectedRoads(path[i], true);
                if (connect.Count == 0)
                {
                    connect = path[i - 1].ConnectedRoads(path[i], false);
                }
                if (connect.Count > 0)
                {
                    length += connect[0].Length;
                }
                else
                {

                    d = path[i].transform.position - path[i - 1].transform.position;
                    d.y = 0;
                    length += d.magnitude;
                }
            }
        }
        return length;
    }
    #endregion

    #region Base Function
    /// <summary>
    /// Only the first segment goes through the distance filter of the next overload; the rest are
    /// appended even when close together.
    /// </summary>
    public static void AddPointToList(ref List<Vector3> list, List<CurvySplineSegment> segmentList)
    {
        if (segmentList.Count > 0)
        {
            AddPointToList(ref list, segmentList[0].transform.position);
        }
        for (int i = 1; i < segmentList.Count; i++)
        {
            list.Add(segmentList[i].transform.position);
        }
    }

    /// <summary>
    /// 添加点到列表
    /// </summary>
    /// <param name="list"></param>
    /// <param name="position"></param>
    public static void AddPointToList(ref List<Vector3> list, Vector3 position, float minOffset = 1)
    {
        // Adds the position unless it lies within minOffset (default 1) of the last entry; an
        // empty list always accepts it.
        if (list.Count == 0 || (Vector3.Distance(list[list.Count - 1], position) >= minOffset))
        {
            list.Add(position);
        }
    }

    /// <summary>
    /// Adds control points from startIndex to endIndex inclusive, walking backward when start
    /// exceeds end; -1 for either index means the last control point. Example: start 5 and end 2
    /// give sign -1 and add 5, 4, 3, 2; equal indices add one point. Bounds are clipped to the
    /// spline, a start outside them adds nothing, and errors are logged rather than thrown.
    /// </summary>
    public static void AddPointToList(ref List<CurvySplineSegment> list, CurvySpline road, int startIndex, int endIndex)
    {
        if (endIndex == -1)
        {
            endIndex = road.ControlPointCount - 1;
        }
        if (startIndex == -1)
        {
            startIndex = road.ControlPointCount - 1;
        }
        int sign = Mathf.Clamp(endIndex - startIndex, -1, 1);
        if (sign == 0)
        {
            sign = 1;
        }
        try
        {
            int max = Mathf.Min(Mathf.Max(startIndex, endIndex), road.ControlPointCount - 1);
            int min = Mathf.Max(Mathf.Min(startIndex, endIndex), 0);
            for (int i = startIndex; min <= i && i <= max; i += sign)
            {
                list.Add(road.ControlPoints[i]);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Add Point List Error: " + e.Message);
        }
    }

    /// <summary>
    /// 对路径进行剔除
    /// </summary>
    public static void CullInversePoint(ref List<Vector3> list, float laneWidth, float cullDistanceThreshold)
    {
        //从尾部开始顺向扫描，剔除首段的路径
        if (list.Count >= 3)
        {
            // Checks the first three points, then the last three. The middle point of a triple is
            // removed when both its gaps are below cullDistanceThreshold and it is closer than one
            // lane width to the end point, farther from the third point than the end point is, or
            // bends under 135 degrees. Example: a 90 degree kink near the start removes list[1].
            // At most one point goes at each end.
            Vector3 p0 = list[0];
            Vector3 p1 = list[1];
            Vector3 p2 = list[2];
            if (Vector3.Distance(p0, p1) < cullDistanceThreshold
                && Vector3.Distance(p1, p2) < cullDistanceThreshold)
            {
                if (Vector3.Distance(p0, p1) < laneWidth * 1
                    || Vector3.Distance(p2, p1) > Vector3.Distance(p2, p0) //提琴弓一样的弯弯
                    || Vector3.Angle(p0 - p1, p2 - p1) < 135//不同方向的偏转
                    )
                {
                    list.RemoveAt(1);
                }
            }
        }
        if (list.Count >= 3)
        {
            Vector3 p0 = list[list.Count - 1];
            Vector3 p1 = list[list.Count - 2];
            Vector3 p2 = list[list.Count - 3];
            if (Vector3.Distance(p0, p1) < cullDistanceThreshold
                && Vector3.Distance(p1, p2) < cullDistanceThreshold)
            {
                if (Vector3.Distance(p0, p1) < laneWidth * 1 //过短
                    || Vector3.Distance(p2, p1) > Vector3.Distance(p2, p0) //提琴弓一样的弯弯
                    || Vector3.Angle(p0 - p1, p2 - p1) < 135//不同方向的偏转
                    )
                {
                    list.RemoveAt(list.Count - 2);
                }
            }
        }
    }

    /// <summary>
    /// 剔除直线节点
    /// </summary>
    /// <param name="road"></param>
    /// <param name="maxAngle"></param>
    public static void RemoveStraightPoints(CurvySpline road, float maxAngle = 1)
    {
        // Deletes each interior control point whose incoming and outgoing edges differ by at most
        // maxAngle degrees, keeping both ends; a null road does nothing. After a deletion the
        // index steps back so the point that moved into slot i is checked against its new
        // neighbours.
        if (road == null)
        {
            return;
        }
        for (int i = 0; i < road.ControlPointCount; i++)
        {
            if (i != 0 && i != road.ControlPointCount - 1)
            {
                float angle = Vector3.Angle((road.ControlPoints[i].transform.position - road.ControlPoints[i - 1].transform.position),
                    (road.ControlPoints[i + 1].transform.position - road.ControlPoints[i].transform.position));
                //xyz偏差小于1则判定为直线
                if (angle <= maxAngle)
                {
                    road.Delete(road.ControlPoints[i]);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// 销毁物体(供应编辑器)
    /// </summary>
    /// <param name="obj"></param>
    public static void DestroyObject(UnityEngine.Object obj)
    {
        // Destroy defers removal and suits play mode, while edit-mode code needs DestroyImmediate.
        if (Application.isPlaying)
        {
            Destroy(obj);
        }
        else
        {
            DestroyImmediate(obj);
        }
    }

    /// <summary>
    /// 获取标准化距离（世界坐标版,只有x,z）
    /// </summary>
    /// <param name="road"></param>
    /// <param name="worldPosition"></param>
    /// <param name="worldnearstPosition"></param>
    /// <returns></returns>
    public static float GetNearestPointTF(CurvySpline road, Vector3 worldPosition, out Vector3 worldnearstPosition)
    {
        // Thin wrapper over TrafficNavigationRoadAdapter, where the spline math lives; the
        // wrappers below it, through TfToRightward, forward the same way.
        return TrafficNavigationRoadAdapter.GetNearestPointTF(road, worldPosition, out worldnearstPosition);
    }

    /// <summary>
    /// 获取最近的分段
    /// </summary>
    /// <param name="road"></param>
    /// <param name="worldPosition"></param>
    /// <param name="worldnearstPosition"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static CurvySplineSegment GetNearestPoint(CurvySpline road, Vector3 worldPosition, out Vector3 worldnearstPosition, out float tf)
    {
        return TrafficNavigationRoadAdapter.GetNearestPoint(road, worldPosition, out worldnearstPosition, out tf);
    }

    /// <summary>
    /// 按TF获取所在分段
    /// </summary>
    /// <param name="road"></param>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static CurvySplineSegment RoadPathTfToSegment(CurvySpline road, float tf)
    {
        return TrafficNavigationRoadAdapter.TfToSegment(road, tf);
    }

    /// <summary>
    /// 获取世界位置
    /// </summary>
    /// <param name="road"></param>
    /// <param name="localPosition"></param>
    /// <returns></returns>
    public static Vector3 RoadPathWorldPosition(CurvySpline road, float tf)
    {
        return TrafficNavigationRoadAdapter.WorldPosition(road, tf);
    }

    /// <summary>
    /// 获取世界位置
    /// </summary>
    /// <param name="road"></param>
    /// <param name="localPosition"></param>
    /// <returns></returns>
    public static Vector3 RoadPathWorldPosition(CurvySpline road, Vector3 localPosition)
    {
        return TrafficNavigationRoadAdapter.WorldPosition(road, localPosition);
    }

    /// <summary>
    /// 获取路径的局部坐标
    /// </summary>
    /// <param name="road"></param>
    /// <param name="worldPosition"></param>
    /// <returns></returns>
    public static Vector3 RoadPathLocalPosition(CurvySpline road, Vector3 worldPosition)
    {
        return TrafficNavigationRoadAdapter.LocalPosition(road, worldPosition);
    }

    public static Vector3 TfToUpward(CurvySpline road, float tf)
    {
        return TrafficNavigationRoadAdapter.TfToUpward(road, tf);
    }

    public static Vector3 TfToForward(CurvySpline road, float tf)
    {
        return TrafficNavigationRoadAdapter.TfToForward(road, tf);
    }

    public static Vector3 TfToRightward(CurvySpline road, float tf)
    {
        return TrafficNavigationRoadAdapter.TfToRightward(road, tf);
    }

    /// <summary>
    /// Tests the position in the box's local space, so the transform's rotation and scale apply; a
    /// null box gives false. With ignoreUp the upper y bound is skipped, so points above the box
    /// still count.
    /// </summary>
    public static bool CheckInRange(BoxCollider area, Vector3 position, bool ignoreUp)
    {
        bool inRange = false;
        if (area != null)
        {
            Vector3 localPos = area.transform.InverseTransformPoint(position);
            inRange = CheckInRange(localPos, area.center, area.size, ignoreUp);
        }
        return inRange;
    }

    public static bool CheckInRange(Vector3 position, Vector3 centerOffset, Vector3 size, bool ignoreUp)
    {
        return CheckInRange(position.x, centerOffset.x, size.x)
            && CheckInRange(position.y, centerOffset.y, size.y, ignoreUp)
            && CheckInRange(position.z, centerOffset.z, size.z);
    }

    /// <summary>
    /// Per-axis test against an interval centred on centerOffset with half-width |size| / 2, bounds
    /// inclusive: center 0 and size 4 accept -2 to 2 and reject 2.5. Each flag drops one bound.
    /// </summary>
    public static bool CheckInRange(float position, float centerOffset, float size, bool ignoreUpLimit = false, bool ignoreDownLimit = false)
    {
        //检测下限
        if (!ignoreDownLimit)
        {
            if (position < centerOffset)
            {
                if (position - centerOffset < -Mathf.Abs(size / 2))
                {
                    return false;
                }
            }
        }
        if (!ignoreUpLimit)
        {
            if (position > centerOffset)
            {
                if (position - centerOffset > Mathf.Abs(size / 2))
                {
                    return false;
                }
            }
        }
        return true;
    }
    #endregion

    #region DrawLine
    /// <summary>
    /// Places one pooled marker per point, growing the pool with new instances of itemPrefab,
    /// replacing destroyed entries, and hiding any surplus at the end. In straight mode the last
    /// point gets no marker, and each other marker faces the next point and is stretched along z by
    /// segment length over lengthUnit: prefab z scale 1, lengthUnit 2 and a 10-unit segment give z
    /// scale 5. Otherwise markers keep the prefab scale.
    /// </summary>
    public static void DrawNavigiationPathItems(List<Vector3> positionList, Transform itemParent, ref List<GameObject> items, GameObject itemPrefab, float lengthUnit, bool straightItemFlag)
    {
        for (int i = 0; i < positionList.Count; i++)
        {
            if (straightItemFlag && i == positionList.Count - 1)
            {
                continue;
            }
            GameObject item = null;
            // Items are handled in index order, so the instance added here lands at index i.
            if (items.Count <= i)
            {
                //生成
                item = Instantiate(itemPrefab);
                items.Add(item);
            }
            item = items[i];
            if (item == null)
            {
                item = Instantiate(itemPrefab);
                items[i] = item;
            }
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }
            if (item.transform.parent != itemParent)
            {
                item.transform.parent = itemParent;
            }
            item.transform.position = positionList[i];
            if (straightItemFlag)
            {
                // i + 1 exists because the last index is skipped in straight mode.
                Vector3 nextPoint = positionList[i + 1] - positionList[i];
                item.transform.forward = nextPoint.normalized;
                //长度单位
                Vector3 lscale = itemPrefab.transform.localScale;
                lscale.z *= nextPoint.magnitude / lengthUnit;
                item.transform.localScale = lscale;
            }
            else
            {
                item.transform.localScale = itemPrefab.transform.localScale;
            }
        }
        ClampNavigiationPathWorldItems(positionList.Count, ref items, straightItemFlag);
    }

    /// <summary>
    /// Minimap version: markers are UI Images parented to map.map, placed with WorldToMapPosition
    /// and turned with WorldForwardToMapUp; straight mode stretches y instead of z, and every scale
    /// is multiplied by map.scale. The prefab needs an Image component.
    /// </summary>
    public static void DrawNavigiationPathItems(List<Vector3> positionList, MiniMap map, ref List<Image> items, GameObject itemPrefab, float lengthUnit, bool straightItemFlag)
    {
        //最后一个点不生成标志
        for (int i = 0; i < positionList.Count; i++)
        {
            if (straightItemFlag
                && i == positionList.Count - 1)
            {
                continue;
            }
            Image item = null;
            if (items.Count <= i)
            {
                //生成
                item = Instantiate(itemPrefab).GetComponent<Image>();
                items.Add(item);
            }
            item = items[i];
            if (item == null)
            {
                item = Instantiate(itemPrefab).GetComponent<Image>();
                items[i] = item;
            }
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }
            if (item.transform.parent != map.map)
            {
                item.transform.parent = map.map;
            }
            item.rectTransform.anchoredPosition = map.WorldToMapPosition(positionList[i]);
            if (straightItemFlag)
            {
                Vector3 nextPoint = positionList[i + 1] - positionList[i];
                map.WorldForwardToMapUp(item.transform, nextPoint);
                //长度单位
                Vector3 lscale = itemPrefab.transform.localScale;
                lscale.y *= nextPoint.magnitude / lengthUnit;
                item.transform.localScale = lscale * map.scale;
            }
            else
            {
                item.transform.localScale = itemPrefab.transform.localScale * map.scale;
            }
        }
        ClampNavigiationPathItems<Image>(positionList.Count, ref items, straightItemFlag);
    }

    /// <summary>
    /// Acts on pool entries past those in use, which is positionCount minus one in straight mode:
    /// with 5 points, 4 markers stay and index 4 onward is hidden, or destroyed and removed when
    /// destroyFlag is set. Null entries in that range are removed from the list.
    /// </summary>
    public static void ClampNavigiationPathWorldItems(int positionCount, ref List<GameObject> items, bool straightItemFlag, bool destroyFlag = false)
    {
        int offset = straightItemFlag ? positionCount - 1 : positionCount;
        if (offset < 0)
        {
            offset = 0;
        }
        if (offset >= items.Count)
        {
            return;
        }
        for (int i = offset; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                if (destroyFlag)
                {
                    Destroy(items[i].gameObject);
                    items.RemoveAt(i);
                    i--;
                }
                else
                {
                    if (items[i].gameObject.activeSelf)
                    {
                        items[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                items.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Generic counterpart for component pools; null entries past the used range are left in the
    /// list.
    /// </summary>
    public static void ClampNavigiationPathItems<T>(int positionCount, ref List<T> items, bool straightItemFlag, bool destroyFlag = false) where T: Component
    {
        int offset = straightItemFlag ? positionCount - 1 : positionCount;
        if (offset < 0)
        {
            offset = 0;
        }
        if (offset >= items.Count)
        {
            return;
        }
        for (int i = offset; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                if (destroyFlag)
                {
                    Destroy(items[i].gameObject);
                    items.RemoveAt(i);
                    i--;
                }
                else
                {
                    if (items[i].gameObject.activeSelf)
                    {
                        items[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws in green with gizmos: the route's world points joined in order with a sphere at each,
    /// plus a line from each endpoint's navigation position to its snapped road point when a road
    /// was found. It must run where gizmo drawing is allowed.
    /// </summary>
    private static void DrawLine(TrafficNavigationPath path)
    {
        List<Vector3> list = path.crossPath.worldPathPoints;
        Gizmos.color = Color.green;
        for (int i = 0; i < list.Count; i++)
        {
            if (i != 0)
            {
                Gizmos.DrawLine(list[i - 1], list[i]);
            }
            ControlPointGizmo(list[i], true);
        }
        //绘制起始路径
        if (path.sourcePoint.nearstRoad != null)
        {
            Gizmos.DrawLine(path.sourcePoint.navigationPosition, path.sourcePoint.nearstWorldPosition);
        }
        if (path.targetPoint.nearstRoad != null)
        {
            Gizmos.DrawLine(path.targetPoint.navigationPosition, path.targetPoint.nearstWorldPosition);
        }
    }

    /// <summary>
    /// 控制点
    /// </summary>
    /// <param name="p"></param>
    /// <param name="selected"></param>
    public static void ControlPointGizmo(Vector3 p, bool selected)
    {
        // store matrix
        Matrix4x4 mx = Gizmos.matrix;
        // Draws in world space by switching to the identity matrix and restores the caller's
        // matrix afterwards; the radius is DTUtility.GetHandleSize at p times the global control
        // point gizmo size, times 1.3 when selected and 1.1 otherwise.
        Gizmos.matrix = Matrix4x4.identity;
        float factor = (selected ? 1.3f : 1.1f);
        Gizmos.DrawSphere(p, FluffyUnderware.DevTools.DTUtility.GetHandleSize(p) * factor * CurvyGlobalManager.GizmoControlPointSize);
        Gizmos.matrix = mx;
    }
    #endregion
}
