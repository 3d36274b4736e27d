/*
 * Extends the area marker with the crossings and splines that belong to it. Init maps each placed
 * cross point to the nearest TrafficCross in the given list. It then asks every pair of those
 * crosses for the roads joining them and collects them in connectRoads. The two lookup methods
 * search only these crosses and roads, so Init must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// 特殊车道拓展
/// </summary>
public class TrafficNavigationSpecialRoads : TrafficNavigationSpecialAreaRange
{
    public bool inited = false;
    public bool requireEntranceCross = false;//找道路蓝图点时是否需要 入口方向
    public List<TrafficCross> connectCrossList = new List<TrafficCross>();
    public List<CurvySpline> connectRoads = new List<CurvySpline>();
    public List<Transform> crossPointList = new List<Transform>();

    /// <summary>
    /// 收集道路
    /// </summary>
    public void Init(List<TrafficCross> allCross)
    {
        // In play mode a finished Init is skipped, but a null cross point leaves connectCrossList
        // shorter than crossPointList, so the counts differ and later calls rebuild.
        if (crossPointList.Count == connectCrossList.Count && connectRoads.Count > 0 && inited && Application.isPlaying) { return; }
        connectCrossList.Clear();
        for (int i = 0; i < crossPointList.Count; i++)
        {
            if (crossPointList[i] != null)
            {
                connectCrossList.Add(TrafficNavigation.GetNearstCross(allCross, crossPointList[i].transform.position));
            }
            else
            {
                Debug.LogError(gameObject.name + " --> Have Null Traffic Point At :" + i, gameObject);
            }
        }
        connectRoads.Clear();
        for (int i = 0; i < connectCrossList.Count; i++)
        {
            // Each unordered pair is visited once, e.g. three crosses give three pairs and six
            // ConnectedRoads calls.
            for (int j = i + 1; j < connectCrossList.Count; j++)
            {
                connectCrossList[i].ConnectedRoads(connectCrossList[j], ref connectRoads);
                connectCrossList[i].ConnectedRoads(connectCrossList[j], ref connectRoads, false);
            }
        }
        inited = true;
    }
    /// <summary>
    /// 获取notice点所属的cross点 可用于导航点的判定 轨迹规划起点
    /// </summary>
    public TrafficCross GetNearstCross(Vector3 position)
    {
        return TrafficNavigation.GetNearstCross(connectCrossList, position);
    }
    /// <summary>
    /// 坐标下个最近的车道
    /// </summary>
    public CurvySpline GetNearstRoad(Vector3 position, ref Vector3 nearstWorldPosition, ref float tf)
    {
        return TrafficNavigation.GetNearstRoad(connectRoads, position, ref nearstWorldPosition, ref tf);
    }
}
