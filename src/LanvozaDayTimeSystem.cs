/*
 * Drives the scene from the active preset datas[index]. In play mode, Init selects the preset and
 * takes the starting hour from the persistent clock, from PlayerPrefs or from the inspector. After
 * half a second it runs NormalMode, which FixedUpdate then repeats to advance the hour and apply
 * the sun angle, light, ambient light, skybox and water. In editor mode, Update instead pushes the
 * inspector fields straight to the scene, and designers record or delete keys at the current hour.
 * FreshEditorInspectorField copies scene values back into those fields so they hold the applied
 * values when the mode changes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 日夜系统
/// </summary>
[ExecuteInEditMode]
public class LanvozaDayTimeSystem : MonoBehaviour
{
    /// <summary>
    /// 当前的时刻
    /// </summary>
    public float nowTime = 0;

    /// <summary>
    /// Holds the inspector hour from Init. OnDestroy writes it back, so a run that follows local or
    /// saved time leaves the field as it was.
    /// </summary>
    private float _nowTime = 0;

    /// <summary>
    /// 切换时间的速度
    /// </summary>
    public float changeSpeed = 1;
    /// <summary>
    /// 切换时间的间隔
    /// </summary>
    public int updateIntervalCount = 10;

    #region fields
    /// <summary>
    /// 处于编辑模式
    /// </summary>
    public bool isEditorMode;
    /// <summary>
    /// 阳光源
    /// </summary>
    public Light sun;
    /// <summary>
    /// 光线
    /// </summary>
    public Color sunColor;
    /// <summary>
    /// 光线强度
    /// </summary>
    public float lightIntensity;
    /// <summary>
    /// 阴影效果
    /// </summary>
    public float shadowStrength;
    /// <summary>
    /// 天空盒材质
    /// </summary>
    public Material skyBox;
    /// <summary>
    /// 天空盒颜色
    /// </summary>
    public Color skyBoxColor;
    /// <summary>
    /// 天空盒曝光度
    /// </summary>
    public float skyBoxColorExposure;
    /// <summary>
    /// 环境光颜色
    /// </summary>
    public Color skyColor;
    /// <summary>
    /// 环境光亮度
    /// </summary>
    public float skyColorIntensity;
    /// <summary>
    /// 湖面材质
    /// </summary>
    public Material water;
    /// <summary>
    /// 湖面颜色属性
    /// </summary>
    public string waterColorPropertyName = "_HorizonColor";
    /// <summary>
    /// 湖面颜色
    /// </summary>
    public Color waterColor = Color.blue;

    #endregion

    /// <summary>
    /// One preset per weather; index selects the active one.
    /// </summary>
    public List<DayTimeData> datas = new List<DayTimeData>();

    public int index = 0;
    public DayTimeData nowData = null;
    public Vector3 nowLightAngle;


    public enum TimeInitType
    {
        /// <summary>
        /// 本地时间
        /// </summary>
        LocalTime,
        /// <summary>
        /// 上次退出的时间，一般是进度的时间
        /// </summary>
        LastTime,
        /// <summary>
        /// 场上默认的
        /// </summary>
        FieldValue,
    }
    public TimeInitType timeInitType;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Runs once, and only in play mode; later calls and edit-mode calls return immediately.
        if (_initFlag || !Application.isPlaying)
        {
            return;
        }
        _initFlag = true;
        // Builds always run in normal mode, even if the flag was saved as on.
        if (!Application.isEditor && isEditorMode)
        {
            isEditorMode = false;
        }
        ChangeDayTimeData(index);
        if (timeInitType != TimeInitType.FieldValue)
        {
            // Saved here so OnDestroy can restore the inspector hour.
            _nowTime = nowTime;
            switch (timeInitType)
            {
                case TimeInitType.LocalTime:
                    if (DayTimeSystemClock.GetSington() != null)
                    {
                        // The clock copies this system's speed and interval and writes its own
                        // hour (local time on first use) into nowTime. From then on the clock
                        // follows this system.
                        DayTimeSystemClock.GetSington().Init(this);
                    }
                    else
                    {
                        nowTime = DayTimeSystemClock.GetNowLocalTime();
                    }
                    break;
                case TimeInitType.LastTime:
                    // Uses the saved hour, or the current inspector value if nothing was saved.
                    nowTime = GetPlayerPrefsNowTime(nowTime);
                    break;
                default:
                    break;
            }

        }
        // The final true makes the 0.5 s delay ignore Time.timeScale, so the first NormalMode
        // fires even while the game is paused.
        DOVirtual.DelayedCall(0.5f,
             () =>
             {
                 NormalMode();
             },
             true);
    }

    private static LanvozaDayTimeSystem sington;

    private void Awake()
    {
        // The last instance to run Awake becomes the static one; in editor mode Init is skipped in the
        // editor, while a build always runs it.
        sington = this;
        if (!isEditorMode || !Application.isEditor)
        {
            Init();
        }
    }

    private float GetPlayerPrefsNowTime(float defaultValue)
    {
        return PlayerPrefs.GetFloat("LanvozaDayTimeSystem_NowTime", defaultValue);
    }

    private void SetPlayerPrefsNowTime(float targetValue)
    {
        PlayerPrefs.SetFloat("LanvozaDayTimeSystem_NowTime", targetValue);
    }

    void FixedUpdate()
    {
        // The gate uses Time.frameCount, so every fixed step taken in a frame whose count is a
        // multiple of updateIntervalCount runs NormalMode.
        if (!isEditorMode && Time.frameCount % updateIntervalCount == 0)
        {
            NormalMode();
        }
    }

    void Update()
    {
        if (isEditorMode)//方便编辑
        {
            EditorMode();
        }
    }

    public void AddTime()
    {
        // Moves one hour ahead and applies the change at once; NormalMode then wraps the hour into
        // 0–24.
        nowTime++;
        NormalMode();
    }

    private void EditorMode()
    {
        // Uses the same default sweep as GetSundAngle rather than the preset's angle ranges. It
        // applies the inspector fields unchanged, so the scene shows what
        // GetNowTimeColorSettingValue would record.
        nowTime = DayTimeData.RepeatDayTime(nowTime);
        nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
        sun.transform.eulerAngles = nowLightAngle;

        sun.color = sunColor;
        sun.intensity = lightIntensity;
        sun.shadowStrength = shadowStrength;
        if (sun.shadowStrength > 0)
        {
            sun.shadows = LightShadows.Soft;
        }
        else
        {
            sun.shadows = LightShadows.None;
        }


        RenderSettings.ambientIntensity = skyColorIntensity;
        RenderSettings.ambientSkyColor = skyColor;

        RenderSettings.skybox = skyBox;
        if (RenderSettings.skybox != null)
        {
            RenderSettings.skybox.SetColor("_Tint", skyBoxColor);
            RenderSettings.skybox.SetFloat("_Exposure", skyBoxColorExposure);
        }

        if (water != null)
        {
            water.SetColor(waterColorPropertyName, waterColor);
        }
    }

    #region AboutCurve

    public void ClearNowCurveData()
    {
        datas[index].ClearData();
    }

    #endregion

    public void NormalMode()
    {
        // With the defaults this adds 1 * 10 * 0.02 = 0.2 hours per step. Mathf.Repeat then turns
        // 24 into 0.
        nowTime += changeSpeed * updateIntervalCount * Time.fixedDeltaTime;
        nowTime = Mathf.Repeat(nowTime, 24);
        SetNowTimeColorSettingValues();
        FreshEditorInspectorField();
    }
    /// <summary>
    /// 设置当前时刻场景的配置
    /// </summary>
    public void SetNowTimeColorSettingValues()
    {
        // Only x comes from the preset; y and z keep whatever was set on nowLightAngle.
        nowLightAngle.x = datas[index].GetSundAngle(nowTime);
        sun.transform.eulerAngles = nowLightAngle;
        datas[index].ApplyDataToCurrentScene(nowTime, sun);
        if (water != null)
        {
            water.SetColor(waterColorPropertyName, datas[index].GetWaterColor(nowTime));
        }
        FreshEditorInspectorField();
    }

    public void DeleteNowTimeKey()
    {
        // Applies the interpolated values at this hour before removing its keys, so the scene and
        // the inspector show the curve value rather than the deleted key.
        SetNowTimeColorSettingValues();
        datas[index].DeleteData(nowTime);
    }
    /// <summary>
    /// 刷新编辑面板的数据，防止当编辑态切换到运行态之后数值瞬间跳到0
    /// </summary>
    private void FreshEditorInspectorField()
    {
        // Live light, ambient and skybox values are read back from the scene, while skybox tint,
        // exposure and water colour come from the preset curves.
        sunColor = sun.color;
        lightIntensity = sun.intensity;
        shadowStrength = sun.shadowStrength;
        if (sun.shadowStrength > 0)
        {
            sun.shadows = LightShadows.Soft;
        }
        else
        {
            sun.shadows = LightShadows.None;
        }

        skyColorIntensity = RenderSettings.ambientIntensity;
        skyColor = RenderSettings.ambientSkyColor;
        skyBox = RenderSettings.skybox;
        skyBoxColor = datas[index].GetSkyBoxColor(nowTime);
        skyBoxColorExposure = datas[index].GetSkyBoxExposure(nowTime);
        waterColor = datas[index].GetWaterColor(nowTime);
    }

    /// <summary>
    /// 得到当前时刻场景的配置
    /// </summary>
    public void GetNowTimeColorSettingValue()
    {
        // Records the sun's own values and the RenderSettings ambient colour, together with the
        // inspector's skybox, tint, exposure and water fields, as keys at nowTime in the active
        // preset.
        datas[index].SetData(nowTime, sun, skyBox, skyBoxColor, skyBoxColorExposure, RenderSettings.ambientSkyColor, waterColor);
    }

    /// <summary>
    /// 增加天气数据
    /// </summary>
    public void AddNewData()
    {
        // New presets start empty and are named by list size: adding one to a list of three gives
        // NewData3.
        DayTimeData newData = new DayTimeData();
        newData.name = "NewData" + datas.Count;
        datas.Add(newData);
    }
    /// <summary>
    /// 切换天气数据
    /// </summary>
    /// <param name="dayTimeDataName"></param>
    public void ChangeDayTimeData(string dayTimeDataName)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            // The first preset with that name is selected; an unknown name leaves the selection
            // unchanged.
            if (datas[i].name == dayTimeDataName)
            {
                ChangeDayTimeData(i);
                break;
            }
        }
    }

    public void ChangeDayTimeData(int targetIndex)
    {
        // Out-of-range indices are clamped, so 7 with three presets selects 2. Afterwards only the
        // selected preset's special objects stay active.
        index = Mathf.Clamp(targetIndex, 0, datas.Count - 1);
        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].ToggleSpecialWeatherEffect(i == index);
        }
    }

    public static LanvozaDayTimeSystem GetSington()
    {
        // Outside play mode the scene is searched on every call; in play mode the instance set by
        // the last Awake is returned.
        if (!Application.isPlaying)
        {
            sington = FindObjectOfType<LanvozaDayTimeSystem>();
            return sington;
        }
        return sington;
    }
    /// <summary>
    /// 切换天气
    /// </summary>
    /// <param name="dayTimeDataName"></param>
    public static void ChangeWeather(string dayTimeDataName)
    {
        if (GetSington() != null)
        {
            GetSington().ChangeDayTimeData(dayTimeDataName);
        }
    }
    /// <summary>
    /// 切换天气
    /// </summary>
    /// <param name="index"></param>
    public static void ChangeWeather(int index)
    {
        if (GetSington() != null)
        {
            GetSington().ChangeDayTimeData(index);
        }
    }
    public static void StopSpecialWeatherEffect(bool flag)
    {
        if (GetSington() != null)
        {
            // Affects only the active preset's objects: true shows them and false hides them.
            GetSington().datas[GetSington().index].ToggleSpecialWeatherEffect(flag);
        }
    }

    private void OnDestroy()
    {
        // In LastTime mode the hour is saved for the next GetPlayerPrefsNowTime. In every mode
        // except FieldValue, the inspector hour kept by Init is restored.
        if (timeInitType == TimeInitType.LastTime)
        {
            SetPlayerPrefsNowTime(nowTime);
        }
        if (timeInitType != TimeInitType.FieldValue)
        {
            this.nowTime = _nowTime;
        }
    }

    private bool _initFlag = false;


}
