/*
 * Sells a one-off offer through SDKManager under key. On BuySucceeded it adds AddCoin to the
 * user's money, turns ads off permanently when removeAd is set, and removes the offer object.
 */
using UnityEngine;
using GameDataEditor;
using milaTor.Widget;

public class SpecialOffer : SDKComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;

    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this,key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;

        if(removeAd)
        {
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        Destroy(gameObject);
    }
}
