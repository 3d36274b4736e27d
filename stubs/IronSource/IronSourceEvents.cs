// Stand-in for the ironSource Unity plugin's IronSourceEvents (the object that turns the SDK's
// messages into static events); not that SDK. The stand-in agent sends its messages here; each
// live IronSourceEvents object hands them on in its Update, so they reach the game a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
    static readonly List<Action> messages = new List<Action>();

    public static event Action onBannerAdLoadedEvent, onBannerAdClickedEvent, onBannerAdScreenPresentedEvent,
        onBannerAdScreenDismissedEvent, onBannerAdLeftApplicationEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;

    public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent,
        onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent, onInterstitialAdRewardedEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent, onInterstitialAdLoadFailedEvent;

    public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent,
        onRewardedVideoAdEndedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent, onRewardedVideoAdClickedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    internal static void Send(Action message) { messages.Add(message); }

    void Update()
    {
        Action[] now = messages.ToArray();
        messages.Clear();
        foreach (Action message in now) message();
    }

    internal static void BannerLoaded()
    {
        IronSource.bannerLoaded = true;
        onBannerAdLoadedEvent?.Invoke();
    }

    internal static void InterstitialLoaded()
    {
        IronSource.interstitialReady = true;
        onInterstitialAdReadyEvent?.Invoke();
    }

    internal static void InterstitialShown()
    {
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
        onBannerAdLoadedEvent = onBannerAdClickedEvent = onBannerAdScreenPresentedEvent = onBannerAdScreenDismissedEvent = onBannerAdLeftApplicationEvent = null;
        onBannerAdLoadFailedEvent = onInterstitialAdShowFailedEvent = onInterstitialAdLoadFailedEvent = onRewardedVideoAdShowFailedEvent = null;
        onInterstitialAdReadyEvent = onInterstitialAdShowSucceededEvent = onInterstitialAdClickedEvent = onInterstitialAdOpenedEvent = null;
        onInterstitialAdClosedEvent = onInterstitialAdRewardedEvent = null;
        onRewardedVideoAdOpenedEvent = onRewardedVideoAdClosedEvent = onRewardedVideoAdStartedEvent = onRewardedVideoAdEndedEvent = null;
        onRewardedVideoAdRewardedEvent = onRewardedVideoAdClickedEvent = null;
        onRewardedVideoAvailabilityChangedEvent = null;
    }
}
