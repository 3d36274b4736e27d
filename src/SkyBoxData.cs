/*
 * One skybox material tied to an anchor hour. timeRange holds the start (x), anchor (y) and end
 * (z); DayTimeData sets x and z from the neighbouring anchors. Both ends count as inside.
 */
using UnityEngine;
using System;

[Serializable]
public class SkyBoxData
{
    public Material skyBoxMaterial;
    public string name = string.Empty;
    /// <summary>
    /// 使用这个天空盒的时间范围
    /// </summary>
    public Vector3 timeRange = new Vector3(0, 12, 24);


    public SkyBoxData(Material targetSky, float time)
    {
        name = targetSky != null ? targetSky.name : string.Empty;
        skyBoxMaterial = targetSky;
        // Covers the whole day until the owning list recomputes the spans.
        timeRange = new Vector3(0, time, 24);
    }

    public bool InTimeRange(float time)
    {
        return timeRange.x <= time && timeRange.z >= time;
    }
}
