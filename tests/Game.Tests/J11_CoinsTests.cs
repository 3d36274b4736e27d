using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J11_CoinsTests
{
    [Fact]
    public void J11_RewardCoinRisesThenFliesToTheCoinCounterAndFades()
    {
        Host.Reset();
        Transform counter = new GameObject("CoinCounter").AddComponent<FinalPosition>().transform;
        counter.position = new Vector3(300, 500, 0);
        GameObject coin = new GameObject("Coin");
        coin.AddComponent<Text>().text = "+100";
        coin.SetActive(false);
        GetRewardAnim anim = new GameObject("Reward").AddComponent<GetRewardAnim>();
        anim.targetText = coin.transform;
        anim.PlayAnim();
        Transform flying = Object.FindObjectsOfType<Text>().Single().transform;
        Host.Run(0.5f);
        Assert.InRange(flying.position.y, 20f, 40f);
        Assert.NotSame(counter, flying.parent);
        Host.Run(1.4f);
        Assert.Same(counter, flying.parent);
        Assert.Equal(counter.position, flying.position);
        Host.Run(0.2f);
        Assert.False(flying);
        Assert.False(coin.activeSelf);
    }
}
