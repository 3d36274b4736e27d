/*
 * Drives an ad test screen: each public method forwards a button or toggle action to either the
 * IronSourceAdsManagers instance or the SDKManager singleton, and messages come back to the screen
 * through Append. Start falls back to the manager singleton when none is assigned, copies the
 * current retry and house-ad flags into the toggles, and subscribes Append to the manager's
 * additionLogInfo, which OnDisable removes again. Reward completion reaches OnRewardAdCompleted
 * because ShowRewardVideo passes this component to WatchRewardAd.
 */
using UnityEngine;

public class AdsTestDemo : SDKComponent
    {
        public ScrollableText console;
    public IronSourceAdsManagers manager;
    public UnityEngine.UI.Toggle autoRefetch;

    public UnityEngine.UI.Toggle showHouseadWhileNoAds;
    // Use this for initialization
    void Start ()
    {

        if (manager == null) {
            manager = IronSourceAdsManagers.Instance ();
        }
        if (autoRefetch != null) {
            // The toggles are set from the live settings so the screen starts by showing the
            // current state instead of the toggle's serialized default.
            autoRefetch.isOn= manager.autoRefetchWhileFetchFail;
        }
        if (showHouseadWhileNoAds != null) {
            showHouseadWhileNoAds.isOn= SDKManager.Instance().showHouseAdWhileNoInterstitialAds;
        }
        manager.additionLogInfo+=Append;
    }
    public void OnDisable ()
    {
        manager.additionLogInfo-=Append;
    }
        public void ToggleAutoFetch(bool flag)
        {
            manager.autoRefetchWhileFetchFail=flag;
        }
            public void ToggleShowHouseAdsWhileNoInterstitialAd(bool flag)
        {
            SDKManager.Instance().showHouseAdWhileNoInterstitialAds=flag;
        }
    void Update()
    {

    }
    public void ValidateIntegration ()
    {

        manager.validateIntegration();
    }
   public void DisplayBanenrWithoutLoad ()
    {
        SDKManager.Instance().ShowBannerAd();
    }
    public void ShowBannerAd ()
    {
        SDKManager.Instance().ShowBannerAd();
    }
    public void LoadBannerAd (bool hide = false)
    {
        SDKManager.Instance().LoadBannerAd (null, hide);
    }
    public void HideBannerAd ()
    {
        SDKManager.Instance().HideBannerAd();
    }
    public void DestoryBanner ()
    {
        SDKManager.Instance().DestroyBannerAd();
    }

    public void FetchAds ()
    {
        manager.FetchAds();
    }
        public void ShowInterstitialAd ()
    {
        // The enum argument picks a regular interstitial here and a house ad in
        // ShowInterstitialHouseAd.
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);

    }
            public void ShowInterstitialHouseAd ()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);

    }
    public void ShowRewardVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted ()
    {

        Append("OnRewardAdCompleted");
    }


        public void Append (string str)
        {
            if (console != null) {
                // Lines are numbered by the console's current message count, so with three
                // messages already shown "OnRewardAdCompleted" appears as "3-->
                // OnRewardAdCompleted"; with no console set, nothing is logged.
                int count = console.messages.Count;
                str = count + "--> " + str;
                console.Append (str);
            }
        }

}
