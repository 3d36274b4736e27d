using System.Linq;
using UnityEngine;
using Xunit;

public class J19_RatingTests
{
    [Fact]
    public void J19_TheRatePageOpensTheStoreAndTurnsThePromptOff()
    {
        Host.Reset();
        AdsLayer.Fresh();
        RatemeLevelHandler rateme = RatemeLevelHandler.Instance;
        new GameObject("Rate").AddComponent<RatemeButton>().OnPointerUp(null);
        Assert.Equal("market://details?id=" + Application.bundleIdentifier, Host.OpenedURLs.Single());

        // Three levels would bring the rate dialog; with the prompt off the game goes on at once.
        bool goOn = false;
        rateme.CompleteLevel("level1");
        rateme.CompleteLevel("level2");
        rateme.CompleteLevel("level3", () => goOn = true);
        Assert.True(goOn);

        new GameObject("MoreGames").AddComponent<MoreGameButton>().OnPointerUp(null);
        Assert.StartsWith("http://127.0.0.1/", Host.OpenedURLs.Last());
    }
}
