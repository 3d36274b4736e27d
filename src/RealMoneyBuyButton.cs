/*
 * A purchase button that starts billing for key through SDKManager. On success it runs the stored
 * callback, and if isRemoveAD is set it turns off interstitial and banner ads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RealMoneyBuyButton : SDKComponent
{

    public bool isRemoveAD = true;
    public Text adStateAvailableText;
    public Action availableAction;
    public string key;

    public void SetButtonInfo(string info, string key, Action succeedEvent)
    {
        this.key = key;
        adStateAvailableText.text = info;
        availableAction = succeedEvent;
    }

    public void OnRealMoneyBuy()
    {
        // Passing this component lets SDKManager report back through its SDKComponent overrides.
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded ()
    {
        // The granted reward runs before ads are closed; it is null unless SetButtonInfo was
        // called first.
        availableAction();

        if (isRemoveAD) {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        }
    }
}
