/*
 * The one entry for ads, purchases, rating and more games (the successor of ZallalinSDK). Ads go to
 * IronSourceAdsManagers, house ads to PromotSystem and InterstitalHouseAdPanel, purchases to
 * Unibill (through UnibillDemo), rating and pages to AppInfos and PublisherInfos on the same
 * object. The caller's SDKComponent hears back through BuySucceeded, OnRewardAdCompleted and
 * FreashData. The remove-ads switches are kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PromotSystem;

/// <summary>
/// Only one manager lives at a time: Instance() creates it from the Resources prefab, and Awake
/// destroys any later copy. Fields such as messTarget and promotBannerItems are therefore shared by
/// all callers.
/// </summary>
public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Declaration order is the order ShowInterstitialAds tries when autoDetect looks for a ready
    /// type.
    /// </summary>
    public enum InterstitialAdsType
    {
        InterstitialAd,
        InterstitialHouseAd,
        FullScreenInterstitialHouseAd,
    }

    /// <summary>
    /// When true, CheckAdState permanently closes banner and interstitial ads once the summed
    /// purchase count is above zero.
    /// </summary>
    public bool alwayCloseAllAdsAfterPurchaseSuccess = true;
    /// <summary>
    /// These serve as inspector defaults only; InitAd overwrites them from PlayerPrefs in Awake, so
    /// a switch that has been closed stays closed in later sessions.
    /// </summary>
    public bool isAdmobBannerOpen = true;
    public bool isAdmobInterstitialOpen = true;
    public bool isHouseadOpen = true;
    /// <summary>
    /// Lets ShowInterstitialAds fall back to the house interstitial when the interstitial is not
    /// ready.
    /// </summary>
    public bool showHouseAdWhileNoInterstitialAds = true;
    public PromotBannerShowOptions promotBannerShowOption = new PromotBannerShowOptions();

    /// <summary>
    /// The target of the most recent BillItem call; OnBuy reports success only to this component.
    /// </summary>
    SDKComponent messTarget;
    /// <summary>
    /// Saved under CanRestorePurchaseItem, so CheckRestoreItem still allows restores after a
    /// restart.
    /// </summary>
    bool canRestore = false;
    /// <summary>
    /// Components that registered a banner preference; CheckPromotBanner prunes the destroyed ones.
    /// </summary>
    List<SDKBannerAdComponent> promotBannerItems = new List<SDKBannerAdComponent>();
    AppInfos appInfos;
    PublisherInfos publisherInfos;

    #region instance
    static SDKManager instance = null;
    public static SDKManager Instance()
    {
        if (instance == null)
        {
            // The prefab is named after the type. Its Awake runs during Instantiate and already
            // sets instance.
            instance = Instantiate(Resources.Load<SDKManager>(typeof(SDKManager).ToString()));
            instance.name = typeof(SDKManager).ToString();
        }
        return instance;
    }

    void Awake()
    {
        // A later copy, for example one placed in another scene, destroys itself at once, so the
        // first instance and its state are kept.
        if (instance != null && instance != this)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // AppInfos and PublisherInfos must be on this same object for the rating and page
            // methods to work.
            appInfos = GetComponent<AppInfos>();
            publisherInfos = GetComponent<PublisherInfos>();
            InitAd();
            InitBill();
        }
    }

    void Start()
    {
        // CheckAdState runs once, half a second after Start, and again after every purchase in
        // OnBuy.
        Invoke("CheckAdState", 0.5f);
    }
    #endregion

    #region 广告开关
    void InitAd()
    {
        // The stored value wins and the field's current value is only the default when the key is
        // missing; any non-zero int reads as open.
        isAdmobBannerOpen = PlayerPrefs.GetInt("IsSDKBannerOpen", isAdmobBannerOpen ? 1 : 0) == 0 ? false : true;
        isAdmobInterstitialOpen = PlayerPrefs.GetInt("IsSDKInterstitialOpen", isAdmobInterstitialOpen ? 1 : 0) == 0 ? false : true;
        isHouseadOpen = PlayerPrefs.GetInt("IsSDKHouseAdOpen", isHouseadOpen ? 1 : 0) == 0 ? false : true;
    }

    void CheckAdState()
    {
        Debug.Log("Check Ad State : " + alwayCloseAllAdsAfterPurchaseSuccess + " --> " + Time.time);
        // For example, one item bought once gives a total of 1, so banner and interstitial are
        // closed and saved; house ads are not affected.
        if (alwayCloseAllAdsAfterPurchaseSuccess && TotalPurchaseCount() > 0)
        {
            CloseAdMobeBannerAllTheTime();
            CloseAdMobeInterstitialAllTheTime();
        }
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        // Writing 0 makes InitAd read the banner as closed on every later launch.
        PlayerPrefs.SetInt("IsSDKBannerOpen", 0);
        Debug.Log(GetType() + " - CloseAdMobeBannerAllTheTime() Fired");
        isAdmobBannerOpen = false;
        DestroyBannerAd();
        // isAdmobBannerOpen is now false, so CheckPromotBanner also hides any promotion banner
        // that is showing.
        CheckPromotBanner();
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt("IsSDKInterstitialOpen", 0);
        Debug.Log(GetType() + " - CloseAdMobeInterstitialAllTheTime() Fired");
        isAdmobInterstitialOpen = false;
    }

    public void CloseHouseAdAllTheTime()
    {
        PlayerPrefs.SetInt("IsSDKHouseAdOpen", 0);
        Debug.Log(GetType() + " - CloseHouseAdAllTheTime() Fired");
        isHouseadOpen = false;
        // With isHouseadOpen false, CheckPromotBanner takes its else branch and hides a showing
        // promotion banner.
        CheckPromotBanner();
    }

    public void FreashSDKComponents()
    {
        // Asks every active SDKComponent in the loaded scenes to refresh its data.
        SDKComponent[] comps = FindObjectsOfType<SDKComponent>();
        foreach (SDKComponent item in comps)
        {
            item.FreashData();
        }
    }
    #endregion

    #region 横幅
    public void LoadBannerAd(BannerShowOptions options, bool hide)
    {
        Debug.Log(string.Format("LoadBannerAd : {0} --> Hide : {1} --> Time :{2}", isAdmobBannerOpen, hide, Time.time));
        // While banners are closed, the request is dropped without notice.
        if (isAdmobBannerOpen)
        {
            IronSourceAdsManagers.Instance().LoadBanner(options, hide);
        }
    }

    // 不带参数时用上次的横幅选项
    public void ShowBannerAd(BannerShowOptions options = null)
    {
        Debug.Log("ShowBanner : " + isAdmobBannerOpen + "--> Time :" + Time.time);
        if (isAdmobBannerOpen)
        {
            IronSourceAdsManagers.Instance().ShowBannerAd(options);
        }
    }

    public void HideBannerAd()
    {
        // Hide and destroy do not check isAdmobBannerOpen, so they still work after banners have
        // been closed.
        IronSourceAdsManagers.Instance().HideBannerAd();
    }

    public void DestroyBannerAd()
    {
        IronSourceAdsManagers.Instance().DestroyBannerAd();
    }

    public bool IsBannerAdReady(BannerShowOptions options)
    {
        return IronSourceAdsManagers.IsBannerAdReady(options);
    }

    public static void LockBanner(GameObject item)
    {
        IronSourceAdsManagers.LockBanner(item);
    }

    public static void UnLockBanner(GameObject item)
    {
        IronSourceAdsManagers.UnLockBanner(item);
    }

    // 有组件要求强制推广横幅时, 用推广系统的横幅代替广告横幅
    public void AddSpecialPromotBannerOptionComponent(SDKBannerAdComponent item)
    {
        // Duplicates are ignored, so a single Remove undoes any number of Add calls for the same
        // component.
        if (!promotBannerItems.Contains(item))
        {
            promotBannerItems.Add(item);
        }
        CheckPromotBanner();
    }

    public void RemoveSpecialPromotBannerOptionComponent(SDKBannerAdComponent item)
    {
        promotBannerItems.Remove(item);
        CheckPromotBanner();
    }

    void CheckPromotBanner()
    {
        // Destroyed components are pruned first, so a ForcePromotBanner request from one of them
        // cannot keep the promotion banner up.
        promotBannerItems.RemoveAll(item => item == null);
        // The promotion banner replaces the ad banner only while both switches are open and at
        // least one live component asks for ForcePromotBanner. Otherwise a showing promotion
        // banner is hidden, and the ad banner is not shown again here.
        if (isAdmobBannerOpen && isHouseadOpen
            && promotBannerItems.Exists(item => item.promotBannerOption == SDKBannerAdComponent.PromotBannerOption.ForcePromotBanner))
        {
            IronSourceAdsManagers.Instance().HideBannerAd();
            PromotSystemManagers.Instance().ShowBannerAd(promotBannerShowOption);
            AnalyticsEvent.LogItemShowEvent(AnalyticsEvent._houseAdBaner);
        }
        else if (PromotSystemManagers.IsInShowingBanner())
        {
            PromotSystemManagers.Instance().HideBannerAd();
        }
    }
    #endregion

    #region 插屏
    public bool IsInterstitialAdReady()
    {
        return isAdmobInterstitialOpen && IronSourceAdsManagers.IsInterstitialAdReady();
    }

    public bool IsInterstitialHouseAdReady()
    {
        Sprite image = null;
        string gameLink = string.Empty;
        // Only the returned readiness matters; the image and link that are filled in are
        // discarded.
        return GetPreLoadInterstitialAdsInfo(ref image, ref gameLink);
    }

    public bool IsFullScreenInterstitialHouseAdReady()
    {
        return isHouseadOpen && PromotSystemManagers.Instance().IsInterstitialAdsReady();
    }

    // 预加载的自家插屏: 图片和游戏链接
    public static bool GetPreLoadInterstitialAdsInfo(ref Sprite image, ref string gameLink)
    {
        // Static, so it goes through Instance(), which may create the manager.
        return Instance().isHouseadOpen && PromotSystemManagers.Instance().GetPreLoadInterstitialAdsInfo(ref image, ref gameLink);
    }

    bool IsInterstitialAdsReady(InterstitialAdsType adType)
    {
        switch (adType)
        {
            case InterstitialAdsType.InterstitialAd: return IsInterstitialAdReady();
            case InterstitialAdsType.InterstitialHouseAd: return IsInterstitialHouseAdReady();
            default: return IsFullScreenInterstitialHouseAdReady();
        }
    }

    // autoDetect: 所要的类型没准备好时, 换成第一个准备好的类型
    public void ShowInterstitialAds(InterstitialAdsType adType, bool autoDetect = false)
    {
        // For example, asking for InterstitialAd with autoDetect while only the house interstitial
        // is ready walks the enum in declaration order and picks InterstitialHouseAd. If no type
        // is ready, adType stays as requested.
        if (autoDetect && !IsInterstitialAdsReady(adType))
        {
            foreach (InterstitialAdsType type in Enum.GetValues(typeof(InterstitialAdsType)))
            {
                if (IsInterstitialAdsReady(type))
                {
                    adType = type;
                    break;
                }
            }
        }
        // Even without autoDetect, an interstitial that is not ready falls back to the house type
        // when allowed. The house case checks its own readiness again, so nothing shows if that is
        // not ready either.
        if (adType == InterstitialAdsType.InterstitialAd && !IsInterstitialAdReady() && showHouseAdWhileNoInterstitialAds)
        {
            adType = InterstitialAdsType.InterstitialHouseAd;
        }
        Debug.Log(string.Format("ShowInterstitialAds : {0} --> Time : {1}", adType, Time.time));
        switch (adType)
        {
            case InterstitialAdsType.InterstitialAd:
                if (isAdmobInterstitialOpen)
                {
                    IronSourceAdsManagers.Instance().ShowInterstitialAds();
                }
                break;
            case InterstitialAdsType.InterstitialHouseAd:
                if (IsInterstitialHouseAdReady())
                {
                    InterstitalHouseAdPanel.Show(AnalyticsEvent._houseAdInterstitial);
                }
                break;
            case InterstitialAdsType.FullScreenInterstitialHouseAd:
                if (IsFullScreenInterstitialHouseAdReady())
                {
                    PromotSystemManagers.Instance().ShowInterstitialAds();
                    AnalyticsEvent.LogItemShowEvent(AnalyticsEvent._houseAdInterstitial);
                }
                break;
        }
    }
    #endregion

    #region 激励视频
    public bool IsRewardAdReady()
    {
        return IronSourceAdsManagers.IsRewardAdReady();
    }

    public void WatchRewardAd(SDKComponent target)
    {
        // The callback checks the target again, since it may have been destroyed while the ad was
        // playing.
        IronSourceAdsManagers.Instance().ShowRewardAd(() =>
        {
            if (target != null)
            {
                target.OnRewardAdCompleted();
            }
        });
    }
    #endregion

    #region 购买
    void InitBill()
    {
        canRestore = PlayerPrefs.GetInt("CanRestorePurchaseItem", 0) == 1;
        // The Unibill prefab is only created when billing is not initialised and no UnibillDemo
        // exists, so a scene that already has one does not get a second.
        if (!Unibiller.Initialised && FindObjectOfType<UnibillDemo>() == null)
        {
            Instantiate(Resources.Load("Unibill"));
        }
    }

    public void BillItem(SDKComponent target, string id)
    {
        // Only the latest target is remembered, so a second BillItem before the first purchase
        // completes sends BuySucceeded to the newer target.
        messTarget = target;
        Unibiller.initiatePurchase(id);
    }

    public void OnBuy()
    {
        // Ad state is checked again first, so with alwayCloseAllAdsAfterPurchaseSuccess the first
        // purchase closes the ads.
        CheckAdState();
        SDKComponent[] comps = FindObjectsOfType<SDKComponent>();
        foreach (SDKComponent item in comps)
        {
            // BuySucceeded is only called while messTarget is still among the active
            // SDKComponents.
            if (item == messTarget)
            {
                messTarget.BuySucceeded();
            }
        }
    }

    public bool CheckRestoreItem(string id)
    {
        if (canRestore)
        {
            PurchasableItem item = Unibiller.GetPurchasableItemById(id);
            // Only non-consumables can be restored; consumables, unknown ids and any id before a
            // successful restore return false.
            if (null != item && PurchaseType.NonConsumable == item.PurchaseType)
            {
                return Unibiller.GetPurchaseCount(item) > 0;
            }
        }
        return false;
    }

    public void RestoreTransactions()
    {
        Unibiller.restoreTransactions();
    }

    public void onTransactionsRestoredEvent(bool result)
    {
        if (result)
        {
            canRestore = true;
            PlayerPrefs.SetInt("CanRestorePurchaseItem", 1);
            MessageBox.ShowTip("Restore Purchase success!", "OK", null);
            Debug.Log("Can Be Restore items");
        }
        else
        {
            // On failure, canRestore keeps whatever value it had before.
            Debug.Log("Restore Transactions Fail");
        }
    }

    public int TotalPurchaseCount()
    {
        PurchasableItem[] items = Unibiller.AllPurchasableItems;
        int totalCount = 0;
        int c = 0;
        string info = string.Empty;
        for (int i = 0; i < items.Length; i++)
        {
            // For example, items with counts 1, 0 and 2 return 3; each item's count is also
            // logged.
            c = Unibiller.GetPurchaseCount(items[i]);
            totalCount += c;
            info += "id : " + items[i].Id + ", Count : " + c + " \n";
        }
        info = "Total Purchase Count : " + totalCount + "\n" + info;
        Debug.Log(info);
        return totalCount;
    }
    #endregion

    #region 评价与更多游戏
    public void ShowGameRatePage()
    {
        appInfos.ShowGameRatePage();
    }

    public bool IsRatemeDisabled()
    {
        return appInfos.IsRatemeDisabled;
    }

    // publisherPage: 开发者的商店页, 否则推广系统的更多游戏
    public void OpenMoreGames(bool publisherPage, string keyWord)
    {
        // The click is logged with keyWord before either page opens.
        AnalyticsEvent.LogItemClickEvent("More Games", keyWord);
        if (publisherPage)
        {
            publisherInfos.GoToPublisherPage();
        }
        else
        {
            PromotSystemManagers.Instance().OpenPromotMoreGames(false);
        }
    }

    public void OpenFacebook()
    {
        publisherInfos.OpenFacebookWebsite();
    }
    #endregion
}
