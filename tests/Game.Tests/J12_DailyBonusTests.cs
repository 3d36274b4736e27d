/*
 * Tests the daily bonus panel. It covers claiming today's coins once, the next day's reward after
 * OneDayLater, and the extra ad reward that gates the HasGotAdsReward red point. Open destroys any
 * earlier DailyBonusControl, reopens the panel through the example and returns the single new one
 * after a frame. Rewards are counted from the money at start: 100 on day one, then 200 more from
 * day two or from the ad.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J12_DailyBonusTests
{
    // The test screen opens the daily bonus canvas; the panel starts on the next frame.
    static DailyBonusControl Open(DailyBonusExample example)
    {
        // Old panels are destroyed so Single finds only the one opened now.
        foreach (DailyBonusControl old in Object.FindObjectsOfType<DailyBonusControl>()) Object.Destroy(old.gameObject);
        example.OnOpen();
        Host.Frame();
        return Object.FindObjectsOfType<DailyBonusControl>().Single();
    }

    static int Money() { return Main.Sington().GetUserData().money; }

    [Fact]
    public void J12_TodaysRewardPaysOnceAndTheNextDayOffersTheNext()
    {
        Host.Reset();
        AdsLayer.Fresh();
        DailyBonusExample example = new GameObject("Example").AddComponent<DailyBonusExample>();
        int start = Money();
        DailyBonusControl daily = Open(example);
        Assert.Equal("Today", ((CoinItem)daily.dayList[0]).dayText.text);
        // The reward is paid after its animation, so 2.5 runs before the 100 is checked.
        daily.getRewardButton.onClick.Invoke();
        Host.Run(2.5f);
        Assert.Equal(start + 100, Money());

        daily = Open(example);
        // A second claim on the same day pays nothing, and the claim button is scaled to zero.
        daily.getRewardButton.onClick.Invoke();
        Host.Run(2.5f);
        Assert.Equal(start + 100, Money());
        Assert.Equal(Vector3.zero, daily.getRewardButton.transform.localScale);

        example.OneDayLater();
        daily = Open(example);
        // The next day, day 1 reads DAY1 with its got mark and day 2 is Today; claiming it pays
        // 200, reaching start + 300.
        Assert.Equal("DAY1", ((CoinItem)daily.dayList[0]).dayText.text);
        Assert.True(((CoinItem)daily.dayList[0]).hasGotRewardShow.activeSelf);
        Assert.Equal("Today", ((CoinItem)daily.dayList[1]).dayText.text);
        daily.getRewardButton.onClick.Invoke();
        Host.Run(2.5f);
        Assert.Equal(start + 300, Money());
    }

    [Fact]
    public void J12_TheAdClaimPaysOnlyAfterACompletedAdAndTheRedPointWaitsForIt()
    {
        Host.Reset();
        AdsLayer.Fresh();
        int start = Money();
        // The menu's daily button opens the daily window.
        TestWindow menu = new GameObject("Menu").AddComponent<TestWindow>();
        menu.Mask = new GameObject("Mask");
        menu.Mask.SetActive(false);
        // OpenDaily turns on the menu's Mask, and the daily panel is found after a frame.
        menu.OpenDaily();
        Host.Frame();
        Assert.True(menu.Mask.activeSelf);
        DailyBonusControl daily = Object.FindObjectOfType<DailyBonusControl>();
        daily.getRewardButton.onClick.Invoke();
        Host.Run(2.5f);
        Assert.False(DailyBonusControl.HasGotAdsReward(), "the red point stays while the ad reward waits");
        Assert.True(((CoinItem)daily.dayList[0]).ADRewardShow.activeSelf);

        daily.watchAdToGetMoreReward.GetComponent<Button>().onClick.Invoke();
        // Right after the ad tap only the daily 100 is counted. The ad's 200 arrives with the
        // animation, after which the red point clears and the ad button shrinks to zero.
        Assert.Equal(start + 100, Money());
        Host.Run(2.5f);
        Assert.Equal(start + 300, Money());
        Assert.True(DailyBonusControl.HasGotAdsReward());
        Assert.Equal(Vector3.zero, daily.watchAdToGetMoreReward.transform.localScale);
    }

    [Fact]
    public void J12_OpeningThePanelAgainOnTheNextDayKeepsTodaysReward()
    {
        Host.Reset();
        AdsLayer.Fresh();
        DailyBonusExample example = new GameObject("Example").AddComponent<DailyBonusExample>();
        int start = Money();
        Open(example).getRewardButton.onClick.Invoke();
        Host.Run(2.5f);

        example.OneDayLater();
        // Opening twice on the next day must still leave day 2 as Today and pay it.
        Open(example);
        DailyBonusControl daily = Open(example);
        Assert.Equal("Today", ((CoinItem)daily.dayList[1]).dayText.text);
        daily.getRewardButton.onClick.Invoke();
        Host.Run(2.5f);
        Assert.Equal(start + 300, Money());
    }
}
