using System.Collections.Generic;
using ExtensityMethodLibrary;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class J03_GameDataTests
{
    static T Load<T>(string key) where T : IGDEData, new()
    {
        T data;
        GDEDataManager.DataDictionary.TryGetCustom(key, out data);
        return data;
    }

    [Fact]
    public void J3_ChangedCoinsStarsAndPaintAreReadBackAfterANewInit()
    {
        Host.Reset();
        Main main = Main.Sington();
        GDEUserDataData user = main.GetUserData();
        Assert.Equal(1000, user.money);
        GDECarData car = main.GetAnyData<GDECarData>("Car")[0];
        Assert.Equal(3, car.paint_list.Count);

        user.money += 250;
        main.GetNowLevelData(1).nowStars = 3;
        main.GetNowLevelData(2).isunlcok = true;
        car.nowpaint = car.paint_list[2];

        GDEDataManager.Init("gde_data", false);
        Assert.Equal(1250, Load<GDEUserDataData>("UserData").money);
        Assert.Equal(3, Load<GDELevelDataData>("level1").nowStars);
        Assert.True(Load<GDELevelDataData>("level2").isunlcok);
        Assert.Equal(car.paint_list[2].Key, Load<GDECarData>(car.Key).nowpaint.Key);
    }

    [Fact]
    public void J3_ResetToDefaultBringsTheFilesValueBack()
    {
        Host.Reset();
        Main.Sington().GetUserData().money = 5;
        GDEDataManager.ResetToDefault("UserData", "money");
        GDEDataManager.Init("gde_data", false);
        Assert.Equal(1000, Load<GDEUserDataData>("UserData").money);
    }

    [Fact]
    public void J3_UnlockedStarsCountOnlyUnlockedLevels()
    {
        Host.Reset();
        Main main = Main.Sington();
        main.GetNowLevelData(1).nowStars = 2;
        main.GetNowLevelData(2).nowStars = 3;
        Assert.Equal(2, GameConfiguration.GetNowUnLockStar());
        main.GetNowLevelData(2).isunlcok = true;
        Assert.Equal(5, GameConfiguration.GetNowUnLockStar());
    }

    class Listener : MonoBehaviour
    {
        public List<string> got = new List<string>();
        void WithNote(NotificationCenter.Notification n) { got.Add("note from " + n.sender.name); }
        void WithoutNote() { got.Add("plain"); }
    }

    [Fact]
    public void J3_NotificationsReachBothMethodFormsAndSkipDestroyedObservers()
    {
        Host.Reset();
        Listener a = new GameObject("a").AddComponent<Listener>();
        Listener gone = new GameObject("gone").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(a, "WithNote");
        NotificationCenter.DefaultCenter.AddObserver(a, "WithoutNote");
        NotificationCenter.DefaultCenter.AddObserver(gone, "WithoutNote");
        Object.DestroyImmediate(gone.gameObject);
        NotificationCenter.DefaultCenter.PostNotification(a, "WithNote");
        NotificationCenter.DefaultCenter.PostNotification(a, "WithoutNote");
        Assert.Equal(new[] { "note from a", "plain" }, a.got);
        Assert.Empty(gone.got);
    }

    [Fact]
    public void J3_ClearNullItemDropsDestroyedEntries()
    {
        Host.Reset();
        List<Transform> list = new List<Transform> { new GameObject("x").transform, null, new GameObject("y").transform };
        Object.DestroyImmediate(list[2].gameObject);
        ExtensityMethod.ClearNullItem(ref list);
        Assert.Single(list);
        Assert.Equal("x", list[0].name);
    }

    [Fact]
    public void J34_SelectorNameConditionCullsTheSelectorsSearch()
    {
        Host.Reset();
        GameObject root = new GameObject("Level");
        foreach (string n in new[] { "Bus", "Tree", "BusStop" }) new GameObject(n).transform.SetParent(root.transform);
        SelectorNameCondition condition = root.AddComponent<SelectorNameCondition>();
        GameObjectSelector selector = root.GetComponent<GameObjectSelector>();
        selector.Reset();
        condition.Reset();
        condition.selfExpectWords.Add("bus");
        condition.selfExceptWords.Add("stop");
        condition.CullResultWithResearch();
        Assert.Equal(new[] { "Bus" }, selector.results.ConvertAll(c => c.name));
    }
}
