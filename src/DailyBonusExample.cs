/*
 * Test helpers. OnOpen instantiates the DailyBonusCanvas prefab from Resources. OneDayLater clears
 * the claimed flag and moves the saved claim and check days back by d, so the next CheckIsNewDay
 * advances the streak when d is 1 and resets it when d is 2 or more.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DarkTonic.MasterAudio;

public class DailyBonusExample : MonoBehaviour
{

    public int d = 1;
    /// <summary>
    /// 打开界面
    /// </summary>
    public void OnOpen()
    {
        GameObject DailyBonus = Instantiate((GameObject)Resources.Load("DailyBonusCanvas"));
    }

    public void OneDayLater()
    {
        DateTime oneday = DateTime.Now;
        oneday = oneday.AddDays(-d);
        PlayerPrefs.SetInt("HasGotReward", 0);
        PlayerPrefs.SetInt("NowDay", oneday.DayOfYear);
        PlayerPrefs.SetInt("CheckDay", oneday.DayOfYear);
        Debug.Log("OneDayLater");

    }
}
