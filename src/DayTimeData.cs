/*
 * Holds one weather preset as curves keyed by hour (0–24) and turns any hour into values for the
 * light, ambient light, skybox and water. SetData records the current scene as keys at one hour on
 * every curve at once, and DeleteData removes that hour from all of them, so the curves share the
 * same key hours. Skybox materials are not blended: each SkyBoxData owns the hours between the
 * midpoints to its neighbours, and these spans are rebuilt after every add or delete.
 * ApplyDataToCurrentScene reads the curves back and writes them to a Light and RenderSettings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DayTimeData
{
    public string name;
    public List<SunLightDirectionRange> sunLightDirectionRanges = new List<SunLightDirectionRange>();
    public ColorCurveData lightColorCurve = new ColorCurveData();
    public AnimationCurve intensityCurve = new AnimationCurve();
    public AnimationCurve shadowCurve = new AnimationCurve();
    public ColorCurveData skyColorCurve = new ColorCurveData();
    public AnimationCurve skyColorIntensityCurve = new AnimationCurve();
    public ColorCurveData skyBoxColorCurve = new ColorCurveData();
    public AnimationCurve skyBoxExposureCurve = new AnimationCurve();
    public List<SkyBoxData> skyBoxDatas = new List<SkyBoxData>();
    public ColorCurveData waterColorCurve = new ColorCurveData();

    /// <summary>
    /// Scene objects kept active only while this preset is the selected one; null entries are
    /// dropped the next time they are toggled.
    /// </summary>
    public List<GameObject> specialWeatherObject = new List<GameObject>();


    /// <summary>
    /// Returns the time of each key in the curve's key order; a curve with no keys gives an empty
    /// list.
    /// </summary>
    public List<float> GetTimeKeys(AnimationCurve curve)
    {
        List<float> res = new List<float>();
        for (int i = 0; i < curve.keys.Length; i++)
        {
            res.Add(curve.keys[i].time);
        }
        return res;
    }

    /// <summary>
    /// The first range in list order that contains the hour wins, so overlapping ranges resolve by
    /// position. With no match the sun turns linearly from -90 at hour 0 to 270 at hour 24: hour 6
    /// gives -90 + 360 * 0.25 = 0, and hour 12 gives 90.
    /// </summary>
    public float GetSundAngle(float nowTime)
    {
        for (int i = 0; i < sunLightDirectionRanges.Count; i++)
        {
            if (sunLightDirectionRanges[i].IsInTimeRange(nowTime))
            {
                return sunLightDirectionRanges[i].GetAngle(nowTime);
            }
        }

        return Mathf.Lerp(-90, 270, nowTime / 24);
    }

    /// <summary>
    /// 假如时间在起始时间和终止时间之外，取最近的颜色
    /// 主光源的颜色
    /// </summary>
    /// <param name="nowTime">当前的时间</param>
    /// <returns></returns>
    public Color GetLightColor(float nowTime)
    {
        return lightColorCurve.GetColor(nowTime);
    }

    /// <summary>
    /// 主光源的强度
    /// </summary>
    /// <param name="nowTime"></param>
    /// <returns></returns>
    public float GetLightIntensity(float nowTime)
    {
        return intensityCurve.Evaluate(nowTime);
    }

    /// <summary>
    /// 阴影的强度，假如为0的话，就渲染不出阴影
    /// </summary>
    /// <param name="nowTime"></param>
    /// <returns></returns>
    public float GetShadowStrenght(float nowTime)
    {
        return shadowCurve.Evaluate(nowTime);
    }

    /// <summary>
    /// 环境光的颜色
    /// </summary>
    /// <param name="nowTime"></param>
    /// <returns></returns>
    public Color GetSkyColor(float nowTime)
    {
        return skyColorCurve.GetColor(nowTime);
    }

    public float GetSkyColorIntensity(float nowTime)
    {
        return skyColorIntensityCurve.Evaluate(nowTime);
    }

    /// <summary>
    /// 天空盒整体的颜色
    /// </summary>
    /// <param name="nowTime"></param>
    /// <returns></returns>
    public Color GetSkyBoxColor(float nowTime)
    {
        return skyBoxColorCurve.GetColor(nowTime);
    }

    public float GetSkyBoxExposure(float nowTime)
    {

        // An exposure curve with no keys yields 1 instead of being evaluated.
        if (skyBoxExposureCurve.keys.Length > 0)
        {
            return skyBoxExposureCurve.Evaluate(nowTime);
        }
        else
        {
            return 1;
        }
    }

    public SkyBoxData GetSkyBoxData(float nowTime)
    {
        // The list is kept sorted by anchor hour and neighbouring spans share their midpoint edge,
        // so an hour exactly on a boundary goes to the earlier entry. Returns null when the list
        // is empty.
        for (int i = 0; i < skyBoxDatas.Count; i++)
        {
            if (skyBoxDatas[i].InTimeRange(nowTime))
            {
                return skyBoxDatas[i];
            }
        }
        return null;
    }

    private void AddSkyBoxData(float nowTime, Material skyBox)
    {
        SkyBoxData newData = null;
        // An entry whose anchor hour (timeRange.y) is within 0.01 of the given hour is reused and
        // gets the new material; otherwise a new entry is appended. In both cases the spans are
        // then recomputed.
        for (int i = 0; i < skyBoxDatas.Count; i++)
        {
            if (Mathf.Abs(skyBoxDatas[i].timeRange.y - nowTime) < 0.01f)
            {
                newData = skyBoxDatas[i];
                break;
            }
        }
        if (newData != null)
        {
            newData.skyBoxMaterial = skyBox;
            newData.name = skyBox != null ? skyBox.name : string.Empty;
            newData.timeRange.y = nowTime;
        }
        else
        {
            newData = new SkyBoxData(skyBox, nowTime);
            skyBoxDatas.Add(newData);
        }
        CaculateSkyBoxDataTimeRange();
    }

    private void DeleteSkyBoxData(float nowTime)
    {
        int deleteDataIndex = -1;
        // Matches the anchor hour exactly. When nothing matches, the list is still re-sorted and
        // its spans recomputed.
        for (int i = 0; i < skyBoxDatas.Count; i++)
        {
            if (skyBoxDatas[i].timeRange.y == nowTime)
            {
                deleteDataIndex = i;
                break;
            }
        }
        if (deleteDataIndex != -1)
        {
            skyBoxDatas.RemoveAt(deleteDataIndex);
        }
        CaculateSkyBoxDataTimeRange();
    }

    /// <summary>
    /// Sorts entries by anchor hour, then gives each one the span from the midpoint with its
    /// predecessor to the midpoint with its successor; the first starts at 0 and the last ends at
    /// 24. Example: anchors 6 and 18 give spans 0–12 and 12–24, and a single entry spans 0–24.
    /// </summary>
    private void CaculateSkyBoxDataTimeRange()
    {
        skyBoxDatas.Sort((a, b) =>
        {
            // Math.Sign turns the float difference into the -1, 0 or 1 the comparison needs, so
            // anchors less than one hour apart are not truncated to equal.
            return System.Math.Sign(a.timeRange.y - b.timeRange.y);
        });
        for (int i = 0; i < skyBoxDatas.Count; i++)
        {
            if (i == 0)
            {
                skyBoxDatas[i].timeRange.x = 0;
            }
            if (i == skyBoxDatas.Count - 1)
            {
                skyBoxDatas[i].timeRange.z = 24;
            }
            if (i != 0)
            {
                skyBoxDatas[i].timeRange.x = (skyBoxDatas[i - 1].timeRange.y + skyBoxDatas[i].timeRange.y) / 2;
            }
            if (i != skyBoxDatas.Count - 1)
            {
                skyBoxDatas[i].timeRange.z = (skyBoxDatas[i].timeRange.y + skyBoxDatas[i + 1].timeRange.y) / 2;
            }
        }
    }
    /// <summary>
    /// 湖水的颜色
    /// </summary>
    public Color GetWaterColor(float nowTime)
    {
        return waterColorCurve.GetColor(nowTime);
    }

    /// <summary>
    /// 显示或者关闭特殊天气效果
    /// </summary>
    /// <param name="flag"></param>
    public void ToggleSpecialWeatherEffect(bool flag)
    {
        for (int i = 0; i < specialWeatherObject.Count; i++)
        {
            if (specialWeatherObject[i] != null)
            {
                // SetActive is called only when the state actually changes.
                if (specialWeatherObject[i].activeSelf != flag)
                {
                    specialWeatherObject[i].SetActive(flag);
                }
            }
            else
            {
                Debug.LogError(name + "--> specialWeatherObject[" + i + "] is null");
                // The null entry is removed, and i steps back so that the element shifted into
                // this slot is not skipped.
                specialWeatherObject.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Replaces every curve with an empty one and empties the skybox and special-object lists. The
    /// name and sun-angle ranges are kept.
    /// </summary>
    public void ClearData()
    {
        lightColorCurve.Clear();
        skyColorCurve.Clear();
        skyBoxColorCurve.Clear();
        shadowCurve = new AnimationCurve();
        intensityCurve = new AnimationCurve();
        skyColorIntensityCurve = new AnimationCurve();
        skyBoxExposureCurve = new AnimationCurve();
        waterColorCurve.Clear();
        specialWeatherObject.Clear();
        skyBoxDatas.Clear();
    }

    /// <summary>
    /// Wraps the hour and writes a key at it on every curve. The sun's own colour, intensity and
    /// shadow strength are used, along with the ambient intensity currently in RenderSettings and
    /// the passed skybox, ambient and water values. A key already at that exact hour is replaced. A
    /// sun with shadows off records strength 0, which ApplyDataToCurrentScene later turns back into
    /// shadows off.
    /// </summary>
    public void SetData(float nowTime, Light sun, Material skyBox, Color skyBoxColor, float skyBoxExposure, Color skyColor, Color waterColor)
    {
        nowTime = RepeatDayTime(nowTime);
        Color lightColor = sun.color;
        float sunIntensity = sun.intensity;
        float sunShadowStrenght = sun.shadows == LightShadows.None ? 0 : sun.shadowStrength;
        lightColorCurve.AddColor(lightColor, nowTime);
        skyColorCurve.AddColor(skyColor, nowTime);
        AnimationCurveAddKey(ref skyColorIntensityCurve, nowTime, RenderSettings.ambientIntensity);
        skyBoxColorCurve.AddColor(skyBoxColor, nowTime);
        AnimationCurveAddKey(ref skyBoxExposureCurve, nowTime, skyBoxExposure);
        AnimationCurveAddKey(ref shadowCurve, nowTime, sunShadowStrenght);
        AnimationCurveAddKey(ref intensityCurve, nowTime, sunIntensity);
        waterColorCurve.AddColor(waterColor, nowTime);
        AddSkyBoxData(nowTime, skyBox);
    }

    /// <summary>
    /// Removes only keys whose time equals the wrapped hour exactly, on every curve and in the
    /// skybox list; any other hour leaves the data untouched.
    /// </summary>
    public void DeleteData(float nowTime)
    {
        nowTime = RepeatDayTime(nowTime);
        lightColorCurve.DeleteColor(nowTime);
        skyColorCurve.DeleteColor(nowTime);
        AnimationCurveDeleteKey(ref skyColorIntensityCurve, nowTime);
        skyBoxColorCurve.DeleteColor(nowTime);
        AnimationCurveDeleteKey(ref skyBoxExposureCurve, nowTime);
        AnimationCurveDeleteKey(ref shadowCurve, nowTime);
        AnimationCurveDeleteKey(ref intensityCurve, nowTime);
        waterColorCurve.DeleteColor(nowTime);
        DeleteSkyBoxData(nowTime);
    }

    /// <summary>
    /// The hour is used as given and is not wrapped here.
    /// </summary>
    public void ApplyDataToCurrentScene(float nowTime, Light light)
    {
        light.shadows = LightShadows.Soft;
        light.shadowStrength = GetShadowStrenght(nowTime);
        // A strength of zero or less turns shadows off entirely.
        if (light.shadowStrength <= 0)
        {
            light.shadows = LightShadows.None;
        }
        else
        {
            light.shadows = LightShadows.Soft;
        }

        light.intensity = GetLightIntensity(nowTime);
        light.color = GetLightColor(nowTime);


        RenderSettings.ambientSkyColor = GetSkyColor(nowTime);
        RenderSettings.ambientIntensity = GetSkyColorIntensity(nowTime);

        SkyBoxData skyBoxData = GetSkyBoxData(nowTime);
        // When no skybox entry covers the hour, the current skybox stays in place but still
        // receives this hour's tint and exposure.
        if (skyBoxData != null)
        {
            RenderSettings.skybox = skyBoxData.skyBoxMaterial;
        }
        if (RenderSettings.skybox != null)
        {
            RenderSettings.skybox.SetColor("_Tint", GetSkyBoxColor(nowTime));
            RenderSettings.skybox.SetFloat("_Exposure", GetSkyBoxExposure(nowTime));
        }
    }

    /// <summary>
    /// 使输入的DayTime变化到24以内，假如为负数，则输出24内的时间
    /// </summary>
    public static float RepeatDayTime(float nowTime)
    {
        // Shifts the hour by whole days. An input of exactly 24 stays 24 instead of becoming 0,
        // unlike the Mathf.Repeat used in NormalMode. For example, -1 becomes 23 and 25 becomes 1.
        while (nowTime < 0)
        {
            nowTime += 24;
        }
        while (nowTime > 24)
        {
            nowTime -= 24;
        }
        return nowTime;
    }

    /// <summary>
    /// Any key at exactly the same time is removed first, because AddKey will not add a key at a
    /// time that already has one. The new key gets tangent mode 21.
    /// </summary>
    public static void AnimationCurveAddKey(ref AnimationCurve curvy, float time, float value)
    {
        Keyframe keyframe = new Keyframe(time, value);
        keyframe.tangentMode = 21;
        AnimationCurveDeleteKey(ref curvy, time);
        curvy.AddKey(keyframe);
    }

    public static void AnimationCurveDeleteKey(ref AnimationCurve curvy, float time)
    {
        // Removes the last key whose time equals the given time exactly, and gives every key
        // tangent mode 21. With no match, no key is removed.
        int deleteKeyIndex = -1;
        Keyframe[] keys = curvy.keys;
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i].time == time)
            {
                deleteKeyIndex = i;
            }
            keys[i].tangentMode = 21;
        }
        curvy.keys = keys;
        if (deleteKeyIndex != -1)
        {
            curvy.RemoveKey(deleteKeyIndex);
        }
    }
}
