using UnityEngine;

/// <summary>
/// 游戏时间管理: scale 为 1 时游戏运行, 为 0 时暂停 (即 Time.timeScale).
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
