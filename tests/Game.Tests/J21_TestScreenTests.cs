/*
 * Checks that the ads test screen's reward video button reports a completed reward in its
 * ScrollableText console one frame after the show.
 */
using UnityEngine;
using Xunit;

public class J21_TestScreenTests
{
    [Fact]
    public void J21_TheAdsTestScreensRewardButtonCompletes()
    {
        Host.Reset();
        AdsLayer.Fresh();
        GameObject screen = new GameObject("AdsTest");
        // The screen stays inactive until the console is set, so the demo starts with it.
        screen.SetActive(false);
        AdsTestDemo demo = screen.AddComponent<AdsTestDemo>();
        demo.console = new GameObject("Console").AddComponent<ScrollableText>();
        screen.SetActive(true);
        Host.Run(0.2f);
        demo.ShowRewardVideo();
        Host.Frame();
        Assert.Contains(demo.console.messages, m => m.EndsWith("--> OnRewardAdCompleted"));
    }
}
