// Stand-in for the ironSource Unity plugin's IronSourceEvents (the object that turns the SDK's
// messages into static events); not that SDK. The stand-in agent sends its messages here; each
// live IronSourceEvents object hands them on in its Update, so they reach the game a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
    static readonly List<Action> messages = new List<Action>();

    public static event Action onBannerAdLoadedEvent;
    public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdOpenedEvent,
        onInterstitialAdClosedEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent, onRewardedVideoAdShowFailedEvent;
    public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent,
        onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    // Never raised here: without a screen or a network nobody clicks and nothing fails to load.
    public static event Action onBannerAdClickedEvent { add { } remove { } }
    public static event Action onBannerAdScreenPresentedEvent { add { } remove { } }
    public static event Action onBannerAdScreenDismissedEvent { add { } remove { } }
    public static event Action onBannerAdLeftApplicationEvent { add { } remove { } }
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent { add { } remove { } }
    public static event Action onInterstitialAdClickedEvent { add { } remove { } }
    public static event Action onInterstitialAdRewardedEvent { add { } remove { } }
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent { add { } remove { } }
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent { add { } remove { } }

    internal static void Send(Action message) { messages.Add(message); }

    void Update()
    {
        Action[] now = messages.ToArray();
        messages.Clear();
        foreach (Action message in now) message();
    }

    // A banner destroyed while it loads never arrives.
    internal static void BannerLoaded()
    {
        if (!IronSource.bannerLoading) return;
        IronSource.bannerLoading = false;
        onBannerAdLoadedEvent?.Invoke();
    }

    internal static void InterstitialLoaded()
    {
        IronSource.interstitialReady = true;
        onInterstitialAdReadyEvent?.Invoke();
    }

    internal static void InterstitialShown()
    {
        // Opened, succeeded and closed all arrive in the same frame here, where the SDK raises
        // closed only once the player dismisses the ad.
        onInterstitialAdOpenedEvent?.Invoke();
        onInterstitialAdShowSucceededEvent?.Invoke();
        onInterstitialAdClosedEvent?.Invoke();
    }

    internal static void InterstitialShowFailed() { onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError(509, "No ads to show")); }

    internal static void RewardedVideoLoaded()
    {
        IronSource.videoAvailable = true;
        onRewardedVideoAvailabilityChangedEvent?.Invoke(true);
    }

    internal static void RewardedVideoShown()
    {
        // The whole sequence, reward and closed included, runs in one frame here, where the SDK
        // spreads it over the player watching and then dismissing the video.
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement());
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void RewardedVideoShowFailed() { onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(509, "No ads to show")); }

    internal static void Clear()
    {
        messages.Clear();
        onBannerAdLoadedEvent = onInterstitialAdReadyEvent = onInterstitialAdShowSucceededEvent = onInterstitialAdOpenedEvent = null;
        onInterstitialAdClosedEvent = onRewardedVideoAdOpenedEvent = onRewardedVideoAdClosedEvent = null;
        onRewardedVideoAdStartedEvent = onRewardedVideoAdEndedEvent = null;
        onInterstitialAdShowFailedEvent = onRewardedVideoAdShowFailedEvent = null;
        onRewardedVideoAdRewardedEvent = null;
        onRewardedVideoAvailabilityChangedEvent = null;
    }
}
