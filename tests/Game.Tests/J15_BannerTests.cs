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

        PurchaseRemoveAdButton.CloseAds(false, true, false);
        Assert.False(IronSourceAdsManagers.IsInShowingBanner());
        panel.gameObject.SetActive(true);
        panel.gameObject.SetActive(false);
        new GameObject("NextBanner").AddComponent<SDKBannerAdComponent>();
        Host.Run(0.2f);
        Assert.False(IronSourceAdsManagers.IsInShowingBanner());
    }
}
