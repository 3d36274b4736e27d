/*
 * Checks that InterstitialAdStateButton shows a real interstitial while one is loaded, and falls
 * back to the house ad panel once that ad is used and the next is still loading.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J16_InterstitialTests
{
    [Fact]
    public void J16_TheHouseAdStandsInWhenNoInterstitialIsReady()
    {
        Host.Reset();
        AdsLayer.Fresh();
        InterstitalHouseAdPanel panel = AdsLayer.HouseAdPanel();
        GameObject go = new GameObject("InterstitialButton");
        go.SetActive(false);
        InterstitialAdStateButton button = go.AddComponent<InterstitialAdStateButton>();
        button.autoDetectAdStateAndChangeType = false;
        GameObject ready = new GameObject("Ready");
        button.availableStateItems.Add(ready);
        go.SetActive(true);
        Host.Frame();
        Assert.False(ready.activeSelf);
        Host.Run(0.2f);
        Assert.True(ready.activeSelf);

        button.ShowInterstitialAds();
        Assert.False(panel.itemRoot.activeSelf);
        // The ad is used up and the next one is still loading.
        button.ShowInterstitialAds();
        Assert.True(panel.itemRoot.activeSelf);
        Host.Frame();
        // Only the first show fires the opened event; the house ad fires none.
        Assert.Single(Host.Log, l => l.Contains("InterstitialAdOpenedEvent"));
        panel.OnClickNewGame();
        Assert.Single(Host.OpenedURLs);
    }
}
