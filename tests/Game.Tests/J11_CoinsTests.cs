/*
 * Checks the coin displays. Coins and moneyShow labels count from the shown money up to the user's
 * new money over time, rather than jumping. GetRewardAnim moves a reward coin up, over to the
 * FinalPosition counter and away. TextChangeAnimation counts a label to a number, with or without
 * a prefix. Fields are set while the objects are inactive, so each component starts with its text
 * assigned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J11_CoinsTests
{
    [Fact]
    public void J11_CoinsCountUpToTheNewMoney()
    {
        Host.Reset();
        GameObject go = new GameObject("Coins");
        go.SetActive(false);
        Coins coins = go.AddComponent<Coins>();
        coins.text = go.AddComponent<Text>();
        moneyShow money = go.AddComponent<moneyShow>();
        money.text = new GameObject("Money").AddComponent<Text>();
        go.SetActive(true);
        int before = Main.Sington().GetUserData().money;
        Assert.Equal(before.ToString(), coins.text.text);
        Main.Sington().GetUserData().money = before + 900;
        Host.Run(1f);
        // One second after 900 coins are added, both labels sit strictly between the old and new
        // sums; after another second both read the full sum.
        Assert.InRange(int.Parse(coins.text.text), before + 1, before + 899);
        Assert.InRange(int.Parse(money.text.text), before + 1, before + 899);
        Host.Run(1f);
        Assert.Equal((before + 900).ToString(), coins.text.text);
        Assert.Equal((before + 900).ToString(), money.text.text);
    }

    [Fact]
    public void J11_RewardCoinRisesThenFliesToTheCoinCounterAndFades()
    {
        Host.Reset();
        Transform counter = new GameObject("CoinCounter").AddComponent<FinalPosition>().transform;
        // The counter at (300, 500) is the coin's end point.
        counter.position = new Vector3(300, 500, 0);
        GameObject coin = new GameObject("Coin");
        coin.AddComponent<Text>().text = "+100";
        coin.SetActive(false);
        GetRewardAnim anim = new GameObject("Reward").AddComponent<GetRewardAnim>();
        anim.targetText = coin.transform;
        anim.PlayAnim();
        // The only active Text is the copy PlayAnim made, since FindObjectsOfType skips the
        // inactive template coin.
        Transform flying = Object.FindObjectsOfType<Text>().Single().transform;
        Host.Run(0.5f);
        // At 0.5 the copy has risen to a y of 20 to 40 and isn't yet under the counter. By 1.9 it
        // is parented to the counter at its position, and 0.2 later it is destroyed while the
        // template stays hidden.
        Assert.InRange(flying.position.y, 20f, 40f);
        Assert.NotSame(counter, flying.parent);
        Host.Run(1.4f);
        Assert.Same(counter, flying.parent);
        Assert.Equal(counter.position, flying.position);
        Host.Run(0.2f);
        Assert.False(flying);
        Assert.False(coin.activeSelf);
    }

    [Fact]
    public void J11_TheMoneyLabelCountsAgainAfterItsPanelClosedMidCount()
    {
        Host.Reset();
        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        moneyShow money = panel.AddComponent<moneyShow>();
        money.text = new GameObject("Money").AddComponent<Text>();
        panel.SetActive(true);
        int before = Main.Sington().GetUserData().money;
        Main.Sington().GetUserData().money = before + 900;
        Host.Run(1f);
        // Closing and reopening the panel mid-count must not stop the next count, which still
        // reaches before + 1000.
        panel.SetActive(false);
        panel.SetActive(true);
        Main.Sington().GetUserData().money = before + 1000;
        Host.Run(2f);
        Assert.Equal((before + 1000).ToString(), money.text.text);
    }

    [Fact]
    public void J11_ALabelCountedWithAPrefixCountsAgain()
    {
        Host.Reset();
        Text label = new GameObject("Total").AddComponent<Text>();
        label.text = "100";
        TextChangeAnimation count = label.gameObject.AddComponent<TextChangeAnimation>();
        Host.Frame();
        // The first count writes "$200"; the second starts from that prefixed label and still ends
        // at a plain 300.
        count.ChangeNum("$", 200);
        Host.Run(1.2f);
        Assert.Equal("$200", label.text);
        count.ChangeNum(300);
        Host.Run(1.2f);
        Assert.Equal("300", label.text);
    }
}
