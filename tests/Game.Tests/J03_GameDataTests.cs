/*
 * Checks that edits made through Main's game data objects are stored and read back, and how
 * unlocked stars are counted. Load<T> looks a key up in GDEDataManager.DataDictionary with
 * TryGetCustom. The first test changes the money, level stars, a level unlock and a car's paint,
 * calls GDEDataManager.Init again and compares what the reloaded data holds. The second sets stars
 * on two levels and checks that GameConfiguration.GetNowUnLockStar counts a level only once it is
 * unlocked.
 */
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
        // Fresh data after Reset has 1000 coins and three paints for the first car.
        Assert.Equal(1000, user.money);
        GDECarData car = main.GetAnyData<GDECarData>("Car")[0];
        Assert.Equal(3, car.paint_list.Count);

        user.money += 250;
        main.GetNowLevelData(1).nowStars = 3;
        main.GetNowLevelData(2).isunlcok = true;
        car.nowpaint = car.paint_list[2];

        // Reads the data anew, so the checks below pass only for values that the edits above
        // stored.
        GDEDataManager.Init("gde_data", false);
        Assert.Equal(1250, Load<GDEUserDataData>("UserData").money);
        Assert.Equal(3, Load<GDELevelDataData>("level1").nowStars);
        Assert.True(Load<GDELevelDataData>("level2").isunlcok);
        // Compared by Key, since the reloaded car's paint need not be the same object as
        // paint_list[2].
        Assert.Equal(car.paint_list[2].Key, Load<GDECarData>(car.Key).nowpaint.Key);
    }

    [Fact]
    public void J3_UnlockedStarsCountOnlyUnlockedLevels()
    {
        Host.Reset();
        Main main = Main.Sington();
        main.GetNowLevelData(1).nowStars = 2;
        main.GetNowLevelData(2).nowStars = 3;
        // Level 2 is still locked, so only level 1's 2 stars count; once level 2 is unlocked the
        // total is 2 + 3 = 5.
        Assert.Equal(2, GameConfiguration.GetNowUnLockStar());
        main.GetNowLevelData(2).isunlcok = true;
        Assert.Equal(5, GameConfiguration.GetNowUnLockStar());
    }
}
