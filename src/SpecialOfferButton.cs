/*
 * Buys a special offer through SDKManager under key. On success it adds AddCoin coins, turns off
 * AdMob interstitial and banner ads when removeAd is set, and hides the "SpecialPanel" tween.
 */
using UnityEngine;
using DG.Tweening;

public class SpecialOfferButton : SDKComponent
{
    public string key;

    public int AddCoin;

    public bool removeAd = false;

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        }
        UITween.HideTween("SpecialPanel");
    }
}
