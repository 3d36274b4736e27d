/*
 * Wraps the ironSource SDK behind one persistent scene object, which initializes the SDK in Awake,
 * subscribes to its banner, interstitial and rewarded-video events, and then requests an
 * interstitial and a banner. Banner state lives in statics: whether a banner is wanted, whether
 * the SDK reported one loaded, and the last requested position and size. A banner is reloaded only
 * when nothing is loaded or the options differ; otherwise the existing one is redisplayed. Any
 * GameObject in the lock list keeps the banner hidden, and a wanted banner returns once the last
 * lock is released. A rewarded video stores a one-shot callback, which the SDK reward event fires
 * and then clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A position and size pair. Two options match only when both fields are equal, and that match
/// decides whether a loaded banner can be reused.
/// </summary>
[Serializable]
public class BannerShowOptions
{
    public IronSourceBannerPosition Position;
    public IronSourceBannerSize Size;

    /// <summary>
    /// This default is also the initial stored option, so a banner fetched before any explicit
    /// request is a top smart banner.
    /// </summary>
    public BannerShowOptions()
    {
        Position = IronSourceBannerPosition.TOP;
        Size = IronSourceBannerSize.SMART_BANNER;
    }
    public BannerShowOptions(IronSourceBannerPosition targetPosition, IronSourceBannerSize targetSize)
    {
        Position = targetPosition;
        Size = targetSize;
    }
}
public class IronSourceAdsManagers : MonoBehaviour
{
    public IronSourceEvents ironSourceEventsPrefab;

    public string appKey;

    /// <summary>
    /// Objects that keep the banner hidden. A destroyed object stays as a null entry until
    /// ClearNullLockBannerItems prunes it.
    /// </summary>
    [SerializeField]
    List<GameObject> lockBannerItems = new List<GameObject>();
    /// <summary>
    /// When set, each load failure immediately triggers another load from inside the failure
    /// handler.
    /// </summary>
    public bool autoRefetchWhileFetchFail = true;
    public bool showDebugLog = true;
    /// <summary>
    /// Set only on the instance that becomes the singleton.
    /// </summary>
    bool inited = false;
    public System.Action rewardVideoCompleteCallBack;
    public Action<string> additionLogInfo;
    /// <summary>
    /// Static, so it is shared across scenes. It records whether the caller wants a banner, not
    /// whether one is visible.
    /// </summary>
    private static bool isBannerWantShowNow = false;
    private static bool bannerLoaded = false;
    /// <summary>
    /// The options last sent to loadBanner. CopyShowOptions overwrites its fields in place.
    /// </summary>
    private static BannerShowOptions preBannerShowOptions = new BannerShowOptions();

    /// <summary>
    /// True only when the given non-null object is the sole entry, meaning that releasing it alone
    /// would let the banner show.
    /// </summary>
    bool CheckIsOnlyLockBySpecialItem(GameObject item)
    {
        if (item != null)
        {
            if (lockBannerItems.Count == 1 && lockBannerItems[0] == item)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Destroyed objects are pruned first, so an object destroyed without UnLockBanner stops
    /// counting as a lock here.
    /// </summary>
    public bool CheckIsLockBanner()
    {
        var isLock = false;
        ClearNullLockBannerItems();
        if (lockBannerItems.Count > 0)
        {
            isLock = true;
        }
        return isLock;
    }

    /// <summary>
    /// The index steps back after RemoveAt so that the element shifted into slot i is checked. For
    /// example, [null, null, a] loses both nulls and keeps a.
    /// </summary>
    void ClearNullLockBannerItems()
    {
        for (int i = 0; i < lockBannerItems.Count; i++)
        {
            if (lockBannerItems[i] == null)
            {
                lockBannerItems.RemoveAt(i);
                i--;
            }
        }
    }
    public static IronSourceBannerPosition preBannerPosition
    {
        get
        {
            return preBannerShowOptions.Position;
        }
    }

    public static IronSourceBannerSize preBannerSize
    {
        get
        {
            return preBannerShowOptions.Size;
        }
    }
    public static bool IsWaitingBySpecialItem(GameObject item)
    {
        return isBannerWantShowNow && Instance().CheckIsOnlyLockBySpecialItem(item);
    }
    public static bool HasLockByItems()
    {
        return Instance().CheckIsLockBanner();
    }
    public static bool IsWantShowBanner()
    {
        return isBannerWantShowNow;
    }
    /// <summary>
    /// Both this and IsInShowingBanner require a wanted banner and no lock; they differ only on
    /// IsBannerAdReady.
    /// </summary>
    public static bool IsWaitingLoadingBanner()
    {
        return isBannerWantShowNow && !IsBannerAdReady() && !Instance().CheckIsLockBanner();
    }
    public static bool IsInShowingBanner()
    {
        return isBannerWantShowNow && IsBannerAdReady() && !Instance().CheckIsLockBanner();
    }
    /// <summary>
    /// Looks first at the cached reference, then searches the scene, then instantiates the
    /// Resources prefab named after the class. firstInit allows that instantiation only once, so
    /// after a found or created manager is destroyed, later calls return null.
    /// </summary>
    public static IronSourceAdsManagers Instance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<IronSourceAdsManagers>();
            if (_instance != null)
            {
                firstInit = false;
            }
            RenameInstance();
        }

        if (_instance == null && firstInit)
        {
            firstInit = false;
            _instance = Instantiate((Resources.Load(GetTargetName()) as GameObject)).GetComponent<IronSourceAdsManagers>();
            RenameInstance();
        }
        return _instance;
    }

    /// <summary>
    /// Renames the object to the class name, the same name used as the Resources path.
    /// </summary>
    static void RenameInstance()
    {
        if (_instance != null)
        {
            _instance.gameObject.name = GetTargetName();
        }
    }
    static string GetTargetName()
    {
        return typeof(IronSourceAdsManagers).ToString();
    }
    void Awake()
    {
        // Initialization must come first so the SDK is started and listeners are attached before
        // the first load requests.
        InitIronSource();
        FetchAds();
    }

    void Start()
    {
    }

    /// <summary>
    /// These events are static on IronSourceEvents, so the handlers below run on this instance
    /// whichever events object raises them.
    /// </summary>
    void AddListenerEvents()
    {
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;


        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

        IronSourceEvents.onInterstitialAdRewardedEvent += InterstitialAdRewardedEvent;


        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;

    }


    public void validateIntegration()
    {
        Append("IronSource.Agent.validateIntegration");
        IronSource.Agent.validateIntegration();
    }

    /// <summary>
    /// Only the first manager, or the one already registered, initializes. Any other manager, or a
    /// second call on an initialized one, destroys its object.
    /// </summary>
    void InitIronSource()
    {
        if (!inited)
        {
            if (_instance == null || _instance == this)
            {
                inited = true;
                _instance = this;


                // The child events object is parented here, so it persists with the manager across
                // scene loads.
                DontDestroyOnLoad(this.gameObject);
                var ironSourceEventsInstance = Instantiate(ironSourceEventsPrefab, Vector3.zero, Quaternion.identity);
                ironSourceEventsInstance.transform.SetParent(transform, false);

                IronSource.Agent.reportAppStarted();

                IronSourceConfig.Instance.setClientSideCallbacks(true);

                string id = IronSource.Agent.getAdvertiserId();
                Append("IronSource.Agent.getAdvertiserId : " + id);

                Append("unity version" + IronSource.unityVersion());

                // SDK init
                Append("IronSource.Agent.init");
                // Listeners are attached right after the SDK init call, and only on the instance
                // that performed it.
                IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER);
                AddListenerEvents();
                if (showDebugLog)
                {
                    IronSource.Agent.setAdaptersDebug(true);
                }
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }


    /// <summary>
    /// Also runs after every interstitial show attempt, so a new interstitial is always requested.
    /// </summary>
    public void FetchAds()
    {
        Append("Fetch Ads");
        IronSource.Agent.loadInterstitial();
        FetchBannerAd();
    }

    /// <summary>
    /// Goes through ShowBannerAd, which sets the wanted flag. When no banner was wanted, hide is
    /// true and HideBannerAd clears the flag again, so the banner loads but stays hidden.
    /// </summary>
    public void FetchBannerAd()
    {

        if (!IsBannerAdReady())
        {
            LoadBanner(preBannerShowOptions, !isBannerWantShowNow);
        }
    }

    /// <summary>
    /// Both arguments are dereferenced, so neither may be null.
    /// </summary>
    static bool CompareShowOptions(BannerShowOptions option1, BannerShowOptions option2)
    {
        bool isMatch = true;
        if (option1.Position != option2.Position || option1.Size != option2.Size)
        {
            isMatch = false;
        }
        return isMatch;
    }



    /// <summary>
    /// Copies fields rather than the reference, so later changes to the caller's object do not
    /// alter the stored options.
    /// </summary>
    static void CopyShowOptions(ref BannerShowOptions oldOption, BannerShowOptions value)
    {
        oldOption.Position = value.Position;
        oldOption.Size = value.Size;
    }

    public static string GetOptionsInfo(BannerShowOptions options)
    {
        return string.Format("{0},{1}", options.Position, options.Size);
    }

    /// <summary>
    /// Always shows first. With hide set, the wanted flag ends up false.
    /// </summary>
    public void LoadBanner(BannerShowOptions options, bool hide = false)
    {
        ShowBannerAd(options);

        if (hide)
        {
            HideBannerAd();
        }

    }

    public void ShowBannerAd()
    {
        ShowBannerAd(preBannerShowOptions);
    }
    public void ShowBannerAd(BannerShowOptions options)
    {
        isBannerWantShowNow = true;

        // A null argument means the stored options, which then compare as equal.
        if (options == null)
        {
            options = preBannerShowOptions;
        }
        Append("Show Banner Ad:" + GetOptionsInfo(options));
        // For example, with TOP, SMART_BANNER loaded and BOTTOM, SMART_BANNER requested, the
        // options differ: the old banner is destroyed, BOTTOM is stored and a new load starts.
        // With the same options and a loaded banner, displayBanner is called instead.
        if (!bannerLoaded || !CompareShowOptions(preBannerShowOptions, options))
        {
            Append("DestroyBannerAd To Reload:Banner Loaded " + bannerLoaded + " --> PreOption :" + GetOptionsInfo(preBannerShowOptions) + " --> now Option " + GetOptionsInfo(options));
            IronSource.Agent.destroyBanner();
            bannerLoaded = false;
            CopyShowOptions(ref preBannerShowOptions, options);
            IronSource.Agent.loadBanner(options.Size, options.Position);

        }
        else
        {
            IronSource.Agent.displayBanner();
        }

        // Runs after the load or display so that a locked screen hides the banner at once. The
        // wanted flag stays true, so UnLockBanner can show it later.
        if (CheckIsLockBanner())
        {
            IronSource.Agent.hideBanner();
        }
    }
    /// <summary>
    /// Clears the wanted flag, so releasing locks will not bring the banner back.
    /// </summary>
    public void HideBannerAd()
    {
        isBannerWantShowNow = false;
        Append("HideBannerAd:");
        IronSource.Agent.hideBanner();
    }
    /// <summary>
    /// Clearing bannerLoaded forces the next show to reload.
    /// </summary>
    public void DestroyBannerAd()
    {
        Append("DestroyBannerAd:");
        isBannerWantShowNow = false;
        bannerLoaded = false;
        IronSource.Agent.destroyBanner();
    }

    /// <summary>
    /// Hides only when the item is newly added; a duplicate item is ignored. The wanted flag is
    /// left unchanged.
    /// </summary>
    public static void LockBanner(GameObject item)
    {
        if (!Instance().lockBannerItems.Contains(item))
        {
            IronSource.Agent.hideBanner();
            Instance().lockBannerItems.Add(item);
        }
    }

    /// <summary>
    /// Reshows with the stored options only when the last lock is gone and a banner is still
    /// wanted. Destroyed entries are pruned first, so they do not count as locks.
    /// </summary>
    public static void UnLockBanner(GameObject item)
    {
        if (Instance().lockBannerItems.Contains(item))
        {
            Instance().lockBannerItems.Remove(item);
            if (isBannerWantShowNow && !Instance().CheckIsLockBanner())
            {
                Instance().ShowBannerAd();
            }

        }
    }
    #region Banner
    /// <summary>
    /// The banner is hidden again if a lock was added while it was loading.
    /// </summary>
    void BannerAdLoadedEvent()
    {
        Append("BannerAdLoadedEvent:" + GetOptionsInfo(preBannerShowOptions));
        bannerLoaded = true;
        if (CheckIsLockBanner())
        {
            IronSource.Agent.hideBanner();
        }
    }
    /// <summary>
    /// With auto refetch, FetchBannerAd reloads using the stored options and hides the banner again
    /// if none is wanted.
    /// </summary>
    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        Append("BannerAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
        bannerLoaded = false;
        if (autoRefetchWhileFetchFail)
        {
            FetchBannerAd();
        }
    }
    void BannerAdClickedEvent()
    {
        Append("BannerAdClickedEvent");
    }
    void BannerAdScreenPresentedEvent()
    {
        Append("BannerAdScreenPresentedEvent");
    }
    void BannerAdScreenDismissedEvent()
    {
        Append("BannerAdScreenDismissedEvent");

    }
    void BannerAdLeftApplicationEvent()
    {
        Append("BannerAdLeftApplicationEvent");
    }
    #endregion

    #region Interstitial
    public void ShowInterstitialHouseAd()
    {
        Append("ShowInterstitialHouseAd");
    }

    /// <summary>
    /// If no interstitial is ready, nothing is shown, but FetchAds still requests one.
    /// </summary>
    public void ShowInterstitialAds()
    {
        Append("ShowInterstitialAds");
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        FetchAds();
    }

    void InterstitialAdReadyEvent()
    {
        Append("InterstitialAdReadyEvent");
    }

    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        Append("InterstitialAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
    }

    void InterstitialAdShowSucceededEvent()
    {
        Append("InterstitialAdShowSucceededEvent");
    }

    void InterstitialAdShowFailEvent(IronSourceError error)
    {
        Append("InterstitialAdShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    void InterstitialAdClickedEvent()
    {
        Append("InterstitialAdClickedEvent");
    }
    void InterstitialAdOpenedEvent()
    {
        Append("InterstitialAdOpenedEvent");

    }

    void InterstitialAdClosedEvent()
    {
        Append("InterstitialAdClosedEvent");
    }
    void InterstitialAdRewardedEvent()
    {
        Append("InterstitialAdRewardedEvent");
    }

    #endregion


    #region RewardedVideo
    /// <summary>
    /// The callback is stored even when no video is available, and it replaces any earlier
    /// callback. It fires on the next reward event.
    /// </summary>
    public void ShowRewardAd(System.Action rewardCallback)
    {
        rewardVideoCompleteCallBack = rewardCallback;
        Append("ShowRewardVideo : " + IsRewardAdReady());
        if (IsRewardAdReady())
        {
            IronSource.Agent.showRewardedVideo();
        }
    }

    /// <summary>
    /// The callback is cleared before it runs, so it fires at most once, and a callback that calls
    /// ShowRewardAd can store a new one without it being wiped.
    /// </summary>
    public void CompleteRewardVideo()
    {
        Append("ShowRewardVideo : Complete  ");
        if (rewardVideoCompleteCallBack != null)
        {
            var tem = rewardVideoCompleteCallBack;
            rewardVideoCompleteCallBack = null;
            tem();
        }
    }
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        Append("RewardedVideoAdRewardedEvent, amount = " + placement.getRewardAmount() + " name = " + placement.getRewardName());
        CompleteRewardVideo();
    }

    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Append("RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
    {
        Append("RewardedVideoAdClickedEvent, name = " + placement.getRewardName());
    }

    void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
    {
        Append("RewardedVideoAvailabilityChangedEvent, value = " + canShowAd);
    }

    void RewardedVideoAdOpenedEvent()
    {
        Append("RewardedVideoAdOpenedEvent");
    }

    void RewardedVideoAdClosedEvent()
    {
        Append("RewardedVideoAdClosedEvent");
    }

    void RewardedVideoAdStartedEvent()
    {
        Append("RewardedVideoAdStartedEvent");
    }

    void RewardedVideoAdEndedEvent()
    {
        Append("RewardedVideoAdEndedEvent");
    }
    #endregion

    #region AdStatus
    public static bool IsBannerAdReady()
    {
        return IsBannerAdReady(preBannerShowOptions);
    }

    /// <summary>
    /// Reports the loaded flag only when the target options equal the stored ones; any other
    /// options give false. Instance() is called here so that a manager is located or created.
    /// </summary>
    public static bool IsBannerAdReady(BannerShowOptions targetShowOptions)
    {
        Instance();
        if (CompareShowOptions(preBannerShowOptions, targetShowOptions))
        {
            return bannerLoaded;
        }
        return false;
    }

    public static bool IsInterstitialAdReady()
    {
        Instance();
        return IronSource.Agent.isInterstitialReady();
    }

    public static bool IsRewardAdReady()
    {
        Instance();
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    #endregion
    /// <summary>
    /// Used by Instance(). firstInit becomes false once a manager has been found or created.
    /// </summary>
    private static IronSourceAdsManagers _instance = null;
    static bool firstInit = true;

    /// <summary>
    /// Prefixes the class name and appends Time.time, logs the result and forwards it to
    /// additionLogInfo. When showDebugLog is off, nothing is logged or forwarded.
    /// </summary>
    public void Append(string str)
    {
        if (showDebugLog)
        {
            str = typeof(IronSourceAdsManagers).ToString() + "." + str + " --> Time:" + Time.time;
            Debug.Log(str);
            if (additionLogInfo != null)
            {
                additionLogInfo(str);
            }
        }
    }
    /// <summary>
    /// Passes the pause state on to the SDK.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        Append("OnApplicationPause = " + isPaused);
        IronSource.Agent.onApplicationPause(isPaused);
    }

    void OnApplicationQuit()
    {
    }

}
