using UnityEngine;

/// <summary>
/// 窗口注册资源注册数据
/// </summary>
[System.Serializable]
public class GameWindowInfo
{
    /// <summary>
    /// 窗口唯一标识名
    /// </summary>
    public string Name;

    /// <summary>
    /// 窗口物体位置
    /// </summary>
    public string LoadPath;

    /// <summary>
    /// 是否在加载场景时DontDestory
    /// </summary>
    public bool isDontDestory = true;

    public GameWindowInfo(string name, string loadpath, bool bol = true)
    {
        isDontDestory = bol;
        Name = name;
        LoadPath = loadpath;
    }
}
