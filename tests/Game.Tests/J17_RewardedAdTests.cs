/*
 * Checks WatchAdGetReward's cycle of watching ads for a reward: the reward arrives a frame after
 * the ad, two views lead to the wait button, and the wait outlasts the component. Reward builds
 * the object inactive, so its buttons, count and listener are all set before it starts.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class J17_RewardedAdTests
{
    static Button Child(string name, GameObject parent)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.transform.SetParent(parent.transform);
        return button;
    }

    // A watch-an-ad reward of two views, then a wait, as a panel holds it.
    static WatchAdGetReward Reward(UnityAction onReward)
    {
        GameObject go = new GameObject("FreeCoins");
        go.SetActive(false);
        WatchAdGetReward reward = go.AddComponent<WatchAdGetReward>();
        reward.keyWord = "FreeCoins";
        reward.watchTimes = 2;
        reward.watchAdButton = Child("Watch", go);
        reward.waitAdButton = Child("Wait", go);
        reward.noAdButton = Child("NoAd", go);
        reward.OnReward.AddListener(onReward);
        go.SetActive(true);
        return reward;
    }

    [Fact]
    public void J17_TheRewardComesOnlyAfterTheAdCompletesAndTheCooldownHolds()
    {
        Host.Reset();
        AdsLayer.Fresh();
        int rewards = 0;
        WatchAdGetReward reward = Reward(() => rewards++);
        Host.Frame();
        Assert.True(reward.noAdButton.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(reward.watchAdButton.gameObject.activeSelf);

        // The reward is not paid on the click itself but in the following frame.
        reward.watchAdButton.onClick.Invoke();
        Assert.Equal(0, rewards);
        Host.Frame();
        Assert.Equal(1, rewards);
        Host.Run(1f);
        // This second view uses up the watchTimes of 2, so the wait button replaces the watch
        // button.
        reward.watchAdButton.onClick.Invoke();
        Host.Frame();
        Assert.Equal(2, rewards);
        Assert.True(reward.waitAdButton.gameObject.activeSelf);
        Assert.False(reward.watchAdButton.gameObject.activeSelf);

        // The next start of the panel still waits.
        Object.Destroy(reward.gameObject);
        // A fresh component under the same keyWord still starts on the wait button.
        reward = Reward(() => rewards++);
        Host.Run(0.2f);
        Assert.True(reward.waitAdButton.gameObject.activeSelf);
    }
}
