/*
 * Fronts the GDE data manager through a lazily created Main that persists across scenes. It
 * returns keys by schema, typed records, the record for a level index and the cached user record.
 * Awake initialises the data manager from "gde_data" before any lookup. Update handles Escape by
 * showing an interstitial ad and an ExitGame prefab, except in the Loading and ingame scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using TypeSafe;
public class Main : MonoBehaviour {
    public int nowCoins;
    public int nowLevel = 1;
    private static Main mainSington;

    GDEUserDataData _userData;

    void Awake()
    {
        GDEDataManager.Init("gde_data", false);
    }
    /// <summary>
    /// 获取特定的数据集合
    /// </summary>
    /// <typeparam name="T">数据的类型</typeparam>
    /// <param name="name">在Scheams里面的名字</param>
    /// <returns>返回一个包含所有某类型数据的列表</returns>
    public List<T> GetAnyData<T>(string name) where T : IGDEData, new()
    {
        // One entry is added per key, in the order the keys are returned.
        List<T> datalist = new List<T>();
        List<string> temp = Sington().GetKeysBySchema(name);
        for (int i = 0; i < temp.Count; i++)
        {
            T data;
            GDEDataManager.DataDictionary.TryGetCustom(temp[i], out data);
            datalist.Add(data);
        }
        return datalist;
    }
    /// <summary>
    /// 获取游戏数据的字典
    /// </summary>
    /// <returns>返回游戏数据采用的字典引用</returns>
    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }
    /// <summary>
    /// 通过某个纲要名 来获取对应的游戏数据
    /// </summary>
    /// <param name="schemaName">在Scheams里面能获取到的纲要名</param>
    /// <returns></returns>
    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> scList;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out scList);
        return scList;
    }
    /// <summary>
    /// 通过一个关卡的索引 来获取对应的数据
    /// </summary>
    /// <param name="levelIndex">关卡的索引</param>
    /// <returns></returns>
    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        GDELevelDataData data;
        // Level keys follow the pattern "level" plus the index, so index 3 reads "level3".
        GetGameDate().TryGetCustom("level" + levelIndex, out data);
        return data;
    }
    /// <summary>
    /// 获取玩家数据
    /// </summary>
    /// <returns>返回玩家数据</returns>
    public GDEUserDataData GetUserData()
    {
        // The user record is looked up once and cached; a lookup that leaves it null is retried on
        // the next call.
        if(_userData == null)
            GetGameDate().TryGetCustom("UserData",out _userData);
        return _userData; 
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored in the Loading and ingame scenes.
            if (Application.loadedLevelName == "Loading" || Application.loadedLevelName == "ingame")
            {
                return;
            }
            // The name check stops a second exit prompt from being created. The instance is
            // renamed because Instantiate appends "(Clone)", which would defeat the check.
            if (GameObject.Find("ExitGame") == null)
            {
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
                GameObject exitp = Instantiate(Resources.Load("ExitGame")) as GameObject;
                exitp.name = "ExitGame";
            }
        }
    }
    /// <summary>
    /// 得到主控制器
    /// </summary>
    /// <returns>返回主控制器的引用</returns>
    public static Main Sington()
    {
        // The first call builds a "Main" object that survives scene loads. AddComponent runs Awake
        // at once, so the data manager is initialised before the reference is returned.
        if (mainSington == null)
        {
            GameObject maingame = new GameObject();
            maingame.name = "Main";
            DontDestroyOnLoad(maingame);

            mainSington = maingame.AddComponent<Main>();

            return mainSington;
        }
        return mainSington;
    }
}
