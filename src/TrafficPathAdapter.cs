/*
 * Builds linear Curvy splines from the TrafficInfoPoint graph in the scene. Points not flagged
 * isIn contribute their connnetPoints as unique start points. From each start, paths grow round by
 * round, following nextTrafficPoint or a single connection, or splitting into one copy per
 * connection. A path ends at a point that is not isIn and has no next point. Each finished path
 * becomes one spline, tracked in roads so ClearRoads can destroy it before a rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class TrafficPathAdapter : MonoBehaviour {

	public Transform roadParent;
    public List<CurvySpline> roads = new List<CurvySpline>();
    public float minPointOffset = 1;
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so the object takes
    /// the type name.
    /// </summary>
    void Reset()
    {
        this.gameObject.name = typeof(TrafficPathAdapter).ToString();
    }
    void Start () {
		
	}
	
	void Update () {
		
	}
    /// <summary>
    /// 清理曲线公路对象
    /// </summary>
    [ContextMenu("ClearRoads")]
    public void ClearRoads()
    {
        for (int i = 0; i < roads.Count; i++)
        {
            // Entries whose objects were already deleted are skipped, and the list is emptied
            // either way.
            if (roads[i] != null)
            {
                TrafficNavigation.DestroyObject(roads[i].gameObject);
            }
        }
        roads.Clear();
    }
    /// <summary>
    /// 从信息点创建曲线公路对象
    /// </summary>
    [ContextMenu("CreateRoadsFromInfoPoint")]
    public void CreateRoadsFromInfoPoint()
    {
        if (roadParent == null)
        {
            roadParent = this.transform;
        }
        TrafficInfoPoint[] points = GameObject.FindObjectsOfType<TrafficInfoPoint>();
        List<TrafficInfoPoint> pointList = new List<TrafficInfoPoint>();
        List<TrafficInfoPoint> inPointsList = new List<TrafficInfoPoint>();
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i].isIn)
            {
                continue;
            }
            pointList.Add(points[i]);
        }
        for (int i = 0; i < pointList.Count; i++)
        {


            for (int j = 0; j < pointList[i].connnetPoints.Length; j++)
            {
                // Start points are kept unique, since several points can connect to the same one.
                if (!inPointsList.Contains(pointList[i].connnetPoints[j]))
                {
                    inPointsList.Add(pointList[i].connnetPoints[j]);
                }
            }
        }
        List<List<TrafficInfoPoint>> finalPathList = new List<List<TrafficInfoPoint>>();
        Debug.Log(" In points Length:" + inPointsList.Count);
        for (int i = 0; i < inPointsList.Count; i++)
        {
            List<List<TrafficInfoPoint>> newPathList = new List<List<TrafficInfoPoint>>();
            List<List<TrafficInfoPoint>> buildPathList = new List<List<TrafficInfoPoint>>();
            List<List<TrafficInfoPoint>> pathList = new List<List<TrafficInfoPoint>>();
            List<TrafficInfoPoint> firstPath = new List<TrafficInfoPoint>();
            firstPath.Add(inPointsList[i]);
            pathList.Add(firstPath);
            // Each round extends every open path, and finished paths move to finalPathList. Rounds
            // stop when nothing changed, no path remains, or after 200 rounds. Paths still open
            // then are dropped, which bounds a cycle in the graph.
            int loopTolerate = 200;
            bool isChangePath = true;
            while (isChangePath && loopTolerate > 0 && pathList.Count > 0)
            {
                loopTolerate--;
                isChangePath = false;
                for (int j = 0; j < pathList.Count; j++)
                {
                    List<TrafficInfoPoint> tmpPath = pathList[j];
                    // If got last one the path is finished
                    if (IsRoadEndPoint(tmpPath[tmpPath.Count - 1]))
                    {
                        finalPathList.Add(tmpPath);
                        continue;
                    }
                    buildPathList.Clear();
                    buildPathList.Add(tmpPath);
                    isChangePath = true;
                    // GetNextPaths works on a one-path list so that a branch can replace the path
                    // with several copies.
                    GetNextPaths(ref buildPathList);
                    newPathList.AddRange(buildPathList);
                }
                pathList.Clear();
                pathList.AddRange(newPathList);
                newPathList.Clear();

            }

        }
        for (int i = 0; i < finalPathList.Count; i++)
        {
            CreateRoads(finalPathList[i], minPointOffset);
        }
    }
    /// <summary>
    /// 获取后续 并生成路径
    /// </summary>
    public void CreateRoads(List<TrafficInfoPoint> pointList, float minPointOffset = 1)
    {
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < pointList.Count; i++)
        {
            // A point closer than minPointOffset to the point before it in the input is skipped,
            // e.g. positions 0, 0.5 and 3 along one axis with offset 1 keep 0 and 3.
            if (i != 0 && Vector3.Distance(pointList[i].transform.position, pointList[i - 1].transform.position) < minPointOffset)
            {
                continue;
            }
            points.Add(pointList[i].transform.position);
        }

        CurvySpline road = new GameObject().AddComponent<CurvySpline>();
        road.name = "Road" + roads.Count;
        road.transform.parent = this.roadParent;
        roads.Add(road);
        road.Interpolation = CurvyInterpolation.Linear;
        road.Add(points.ToArray());
        road.Refresh();
        road.SetPivot(0, 0, 0, false);
    }

    public static void GetNextPaths(ref List<List<TrafficInfoPoint>> pathList)
    {

        for (int i = 0, count = pathList.Count; i < count; i++)
        {
            List<TrafficInfoPoint> pathRef = pathList[i];
            TrafficInfoPoint lastOne = pathRef[pathRef.Count - 1];
            // Copies appended below lie past count and wait for the next call, so each path
            // advances one point per call and the caller's round limit bounds a cycle.
            if (IsRoadEndPoint(lastOne))
            {
                continue;
            }
            // Have next one or just not next
            if (lastOne.nextTrafficPoint != null)
            {
                pathRef.Add(lastOne.nextTrafficPoint);
                continue;
            }
            // No Next maybe another or zero
            TrafficInfoPoint[] connectedPoints = pathRef[pathRef.Count - 1].connnetPoints;
            if (connectedPoints.Length == 1)// just another no next we did not need to copy which is faster
            {
                pathRef.Add(connectedPoints[0]);
            }
            else if (connectedPoints.Length > 0)// a lots hard to choose
            {
                // one transfrom to 2-n so I wanna remove this and copy them
                pathList.RemoveAt(i);
                // Removing the path shifts later entries down, so i-- revisits this slot; e.g. for
                // a path A, B where B connects to C and D, the copies A, B, C and A, B, D are
                // appended at the end.
                i--;
                count--;
                for (int j = 0; j < connectedPoints.Length; j++)
                {
                    List<TrafficInfoPoint> newPath = new List<TrafficInfoPoint>();
                    newPath.AddRange(pathRef);
                    newPath.Add(connectedPoints[j]);
                    pathList.Add(newPath);
                }
            }

        }
    }
    /// <summary>
    /// An isIn point with no next point and no connections is never an end, so its path stays open
    /// until the round limit.
    /// </summary>
    public static bool IsRoadEndPoint(TrafficInfoPoint lastOne)
    {
        return lastOne.isIn == false && lastOne.nextTrafficPoint == null;
    }
}
