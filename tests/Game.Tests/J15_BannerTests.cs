/*
 * Follows the banner through IronSourceAdsManagers.IsInShowingBanner while BannerToggler panels
 * open and close, after ads are removed, and when the banner object or a locking panel goes away.
 * Panel builds the toggler inactive and sets both auto flags before activation, so its enable and
 * disable code sees them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J15_BannerTests
{
    // A panel that holds the banner back while it is open.
    static BannerToggler Panel()
    {
        GameObject go = new GameObject("Panel");
        go.SetActive(false);
        BannerToggler toggler = go.AddComponent<BannerToggler>();
        toggler.autoLockBanner = toggler.autoUnLockBanner = true;
        return toggler;
    }

    [Fact]
    public void J15_TheBannerShowsIsHeldBackWhileAPanelIsOpenAndNeverShowsAfterRemoveAds()
    {
        Host.Reset();
        AdsLayer.Fresh();
        new GameObject("Banner").AddComponent<SDKBannerAdComponent>();
        Host.Run(0.2f);
        Assert.True(IronSourceAdsManagers.IsInShowingBanner());

        BannerToggler panel = Panel();
        panel.gameObject.SetActive(true);
        Assert.False(IronSourceAdsManagers.IsInShowingBanner());
        panel.gameObject.SetActive(false);
        Assert.True(IronSourceAdsManagers.IsInShowingBanner());

        // After CloseAds the banner stays hidden, even when a panel closes or a new banner
        // component starts.
        PurchaseRemoveAdButton.CloseAds(false, true, false);
        Assert.False(IronSourceAdsManagers.IsInShowingBanner());
        panel.gameObject.SetActive(true);
        panel.gameObject.SetActive(false);
        new GameObject("NextBanner").AddComponent<SDKBannerAdComponent>();
        Host.Run(0.2f);
        Assert.False(IronSourceAdsManagers.IsInShowingBanner());
    }

    /// <summary>
    /// Counts the log lines of banner shows, so the test can see a single extra show.
    /// </summary>
    static int Shows() { return Host.Log.Count(line => line.Contains("IronSourceAdsManagers.Show Banner Ad")); }

    [Fact]
    public void J15_TheBannerShowsAgainWhenItsObjectReturnsAndWhenTheLastLiveLockGoes()
    {
        Host.Reset();
        AdsLayer.Fresh();
        GameObject banner = new GameObject("Banner");
        banner.AddComponent<SDKBannerAdComponent>();
        Host.Run(0.2f);
        banner.SetActive(false);
        Assert.False(IronSourceAdsManagers.IsInShowingBanner());
        banner.SetActive(true);
        Assert.True(IronSourceAdsManagers.IsInShowingBanner());

        // A panel that locks but never unlocks goes with its scene while another panel is open.
        BannerToggler keeper = Panel();
        keeper.autoUnLockBanner = false;
        keeper.gameObject.SetActive(true);
        BannerToggler panel = Panel();
        panel.gameObject.SetActive(true);
        // The keeper's lock never ends by itself; once its object is destroyed, closing the other
        // panel is expected to show the banner exactly once more.
        Object.Destroy(keeper.gameObject);
        Host.Frame();
        int shows = Shows();
        panel.gameObject.SetActive(false);
        Assert.Equal(shows + 1, Shows());
    }
}
