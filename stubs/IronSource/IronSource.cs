// Stand-in for the ironSource ads SDK's Unity plugin (IronSource.Agent and its types); not that
// SDK. Nothing is fetched: every ad loads at once and is ready when its event reaches the game,
// in the next frame, through the IronSourceEvents object (as the SDK's messages do). There is no
// screen: a banner only loads. A shown interstitial is used up; a rewarded video stays available.
// Host.Reset clears it.
using System;
using UnityEngine;

public class IronSource
{
    internal static bool interstitialReady, videoAvailable, bannerLoading;

    static IronSource()
    {
        Host.Resetting += () =>
        {
            interstitialReady = videoAvailable = bannerLoading = false;
            IronSourceEvents.Clear();
        };
    }

    public static IronSource Agent { get; } = new IronSource();

    /// <summary>
    /// Returns a fixed text here, where the plugin returns its own version string.
    /// </summary>
    public static string unityVersion() { return "stand-in"; }

    public void validateIntegration() { Debug.Log("IronSource: integration valid (stand-in)"); }

    public void reportAppStarted() { }

    /// <summary>
    /// Returns the device's unique identifier, where the SDK returns the platform's advertising id.
    /// </summary>
    public string getAdvertiserId() { return SystemInfo.deviceUniqueIdentifier; }

    public void init(string appKey, params string[] adUnits)
    {
        if (Array.IndexOf(adUnits, IronSourceAdUnits.REWARDED_VIDEO) >= 0) IronSourceEvents.Send(IronSourceEvents.RewardedVideoLoaded);
    }

    public void setAdaptersDebug(bool enabled) { }

    public void onApplicationPause(bool isPaused) { }

    public void loadInterstitial() { IronSourceEvents.Send(IronSourceEvents.InterstitialLoaded); }

    public bool isInterstitialReady() { return interstitialReady; }

    public void showInterstitial()
    {
        Debug.Log("IronSource: showInterstitial, ready " + interstitialReady);
        IronSourceEvents.Send(interstitialReady ? (Action)IronSourceEvents.InterstitialShown : IronSourceEvents.InterstitialShowFailed);
        interstitialReady = false;
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        Debug.Log("IronSource: loadBanner " + size + ", " + position);
        bannerLoading = true;
        IronSourceEvents.Send(IronSourceEvents.BannerLoaded);
    }

    public void displayBanner() { }

    public void hideBanner() { }

    public void destroyBanner() { bannerLoading = false; }

    public bool isRewardedVideoAvailable() { return videoAvailable; }

    public void showRewardedVideo()
    {
        Debug.Log("IronSource: showRewardedVideo, available " + videoAvailable);
        IronSourceEvents.Send(videoAvailable ? (Action)IronSourceEvents.RewardedVideoShown : IronSourceEvents.RewardedVideoShowFailed);
    }
}

public class IronSourceConfig
{
    public static IronSourceConfig Instance { get; } = new IronSourceConfig();

    public void setClientSideCallbacks(bool status) { }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
    public static IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize("SMART");

    readonly string description;

    IronSourceBannerSize(string description) { this.description = description; }

    public override string ToString() { return description; }
}

public enum IronSourceBannerPosition { TOP, BOTTOM }

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }

    public int getCode() { return code; }

    public string getDescription() { return description; }
}

public class IronSourcePlacement
{
    /// <summary>
    /// The reward here is always 1 "Virtual Item", where the SDK gives the amount and name set for
    /// the placement.
    /// </summary>
    public int getRewardAmount() { return 1; }

    public string getRewardName() { return "Virtual Item"; }
}
