// Stand-in for the PromotSystem cross-promotion library (house ads for the publisher's own games);
// not that library. Nothing is fetched: Init makes the house interstitial ready at once with a
// blank image and a game link under houseAdsLink, a setting that points at this machine. Banners
// and interstitials are state and log lines; pages open through Application.OpenURL.
using System;
using UnityEngine;

namespace PromotSystem
{
    public enum PromotPlatformType { GooglePlay, AppStore }

    public enum PromotBannerType { Banner, SmartBanner }

    public enum PromotBannerPosition { Top, Bottom }

    [Serializable]
    public class PromotBannerShowOptions
    {
        public PromotBannerType Size;
        public PromotBannerPosition Position;
    }

    public class PromotSystemManagers : MonoBehaviour
    {
        public PromotPlatformType platform;
        public string bundle = Application.bundleIdentifier;
        public string houseAdsLink = "http://127.0.0.1/houseads/";

        Sprite interstitialImage;
        string interstitialLink;
        bool showingBanner;

        static PromotSystemManagers instance;

        public static PromotSystemManagers Instance()
        {
            if (instance == null)
            {
                instance = new GameObject(typeof(PromotSystemManagers).Name).AddComponent<PromotSystemManagers>();
                DontDestroyOnLoad(instance.gameObject);
                instance.Init(false);
            }
            return instance;
        }

        public static bool IsInShowingBanner() { return instance != null && instance.showingBanner; }

        public void Init(bool reload)
        {
            if (interstitialImage != null && !reload) return;
            interstitialImage = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            interstitialLink = houseAdsLink + "game?bundle=" + bundle + "&platform=" + platform;
        }

        public bool IsInterstitialAdsReady() { return interstitialImage != null; }

        public bool GetPreLoadInterstitialAdsInfo(ref Sprite image, ref string gameLink)
        {
            image = interstitialImage;
            gameLink = interstitialLink;
            return IsInterstitialAdsReady();
        }

        public void ShowInterstitialAds() { Debug.Log("PromotSystem: interstitial shown, " + interstitialLink); }

        public void ShowBannerAd(PromotBannerShowOptions options)
        {
            showingBanner = true;
            Debug.Log("PromotSystem: banner shown, " + options.Size + " " + options.Position);
        }

        public void HideBannerAd() { showingBanner = false; }

        public void OpenPromotMoreGames(bool accountPage)
        {
            Application.OpenURL(houseAdsLink + (accountPage ? "account" : "moregames") + "?bundle=" + bundle);
        }

        public void OpenGameMarketPage() { Application.OpenURL("market://details?id=" + bundle); }
    }
}
