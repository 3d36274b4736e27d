/*
 * A purchase button that sends its purchaseId to SDKManager for billing, but only while
 * unlimitFlag is set. On success it can switch off banner and interstitial ads, invokes
 * purchaseReward and logs an analytics event with the scene, object name, id and price.
 * SetAvailableState flips the flag and the two marker groups.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using milaTor.Widget;
using GameDataEditor;

public class FirstPurchaseItem : SDKComponent {
    public string purchaseId = string.Empty;
    public float price;
    public Image icon;
    public Text addText;
    public Text priceText;
    public string itemDataKey;

    public bool removeAds = true;

    public List<GameObject> availableFlag;
    public List<GameObject> unavailableFlag;

    public UnityEvent purchaseReward = new UnityEvent();
    /// <summary>
    /// This starts true, so the item can be bought until CheckItemUnlock says otherwise.
    /// </summary>
    bool unlimitFlag = true;
    public void Start()
    {
        this.gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnPurchase);
    }
    public void OnPurchase()
    {
        if(unlimitFlag)
        {
            // The component itself is passed along with the id, and BuySucceeded is its override
            // of SDKComponent.
            SDKManager.Instance().BillItem(this, purchaseId);
        }
    }

    public override void BuySucceeded()
    {
        string infoText = this.gameObject.name + "-> purchased _> Removead : " + removeAds;

        Debug.Log(infoText);

        if (removeAds == true)
        {
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }

        if (purchaseReward != null)
        {
            purchaseReward.Invoke();
        }

		GoogleAnalyticsV4.instance.LogEvent(">>Scene:" + Application.loadedLevelName + ">>FirstPurchasePanel", Application.loadedLevelName, "this.gameObject.name:" + this.gameObject.name + ":" + purchaseId + ":" + price.ToString("f2"), 0);
    }


    public void SetAvailableState(bool flag)
    {
        unlimitFlag = flag;

        // The flag goes to availableFlag and its negation to unavailableFlag, so the two groups
        // always receive opposite states.
        CarParkUICtrl.ToggleItems(unlimitFlag, availableFlag);
        CarParkUICtrl.ToggleItems(!unlimitFlag, unavailableFlag);
    }
}
