/*
 * Walks RatemeLevelHandler through six completed levels. The third opens a MessageBox whose Yes
 * shows the stars, five stars open the store page for Application.bundleIdentifier, and after that
 * the prompt stays off. The last checks count the URLs opened by the rate and more games buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J19_RatingTests
{
    [Fact]
    public void J19_ThreeLevelsAskForARatingTheFiveStarsOpenTheStoreAndTurnThePromptOff()
    {
        Host.Reset();
        AdsLayer.Fresh();
        RatemeLevelHandler rateme = RatemeLevelHandler.Instance;
        rateme.CompleteLevel("level1");
        rateme.CompleteLevel("level2");
        Assert.Null(Object.FindObjectOfType<MessageBox>());
        // Only the third completed level brings the dialog.
        rateme.CompleteLevel("level3");
        MessageBox box = Object.FindObjectOfType<MessageBox>();
        View.Tap(box, "MessageBoxRoot/Yes");
        Assert.True(box.transform.Find("StarRoot").gameObject.activeSelf);
        box.transform.Find("StarRoot/FiveStars").GetComponent<RateShowScrpit>().OnPointerUp(null);
        Assert.Equal("market://details?id=" + Application.bundleIdentifier, Host.OpenedURLs.Single());
        View.Tap(box, "StarRoot/Close");
        Host.Frame();
        Assert.False(box);

        // Three more levels would bring the dialog again; with the prompt off the game goes on at once.
        bool goOn = false;
        rateme.CompleteLevel("level4");
        rateme.CompleteLevel("level5");
        // With the prompt turned off, the callback runs at once instead of waiting on a dialog.
        rateme.CompleteLevel("level6", () => goOn = true);
        Assert.True(goOn);
        Assert.Null(Object.FindObjectOfType<MessageBox>());

        new GameObject("Rate").AddComponent<RatemeButton>().OnPointerUp(null);
        Assert.Equal(2, Host.OpenedURLs.Count);
        new GameObject("MoreGames").AddComponent<MoreGameButton>().OnPointerUp(null);
        Assert.Equal(3, Host.OpenedURLs.Count);
    }
}
