/*
 * Sets the weather 0.3 seconds after Awake from the current level's data. A stored weather of 0
 * picks a random index from 0 to 3; any other value n selects index n - 1, so 2 selects 1. Other
 * methods set a weather directly or stop and restart the special weather effects.
 */
using UnityEngine;
using System;

public class SceneChanger : MonoBehaviour {
    public int nowIndex = -1;
    void Awake()
    {
        Invoke("Init", 0.3f);
    }

    void Init()
    {
        FreashScene();
    }


    void GetWeatherData(int index = 0)
    {

    }

    public void SetWeatherData(int index = 0)
    {
        nowIndex = index;
        LanvozaDayTimeSystem.ChangeWeather(index);
    }

    public void StopSpecialWeatherEffect()
    {
        LanvozaDayTimeSystem.StopSpecialWeatherEffect(false);
    }

    public void StartSpecialWeatherEffect()
    {
        LanvozaDayTimeSystem.StopSpecialWeatherEffect(true);
    }

    [ContextMenu("SetWeatherNowWeather")]
    public void SetWeatherNowWeather()
    {
        SetWeatherData(nowIndex);
    }

    public void FreashScene()
    {
        int weatherindex = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).weather;
        if(weatherindex== 0)
        {
            SetWeatherData(UnityEngine.Random.Range(0, 4));
        }
        else
        {
            SetWeatherData(weatherindex - 1);
        }
    }

}
