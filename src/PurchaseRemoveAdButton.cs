/*
 * Sells a remove-ads item and shuts off the chosen ad kinds once the purchase succeeds. The button
 * stays visible only while every ad kind it would remove is still on. After a purchase, CloseAds
 * asks SDKManager to refresh SDK components, and FreashData re-runs the check so the button can
 * hide itself. A successful purchase also runs an extra event and, once per component lifetime, a
 * delayed tip event.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class PurchaseRemoveAdButton : SDKComponent
{
    public string purchaseId;
    public bool removeInterstitailAd = true;
    public bool removeBannerAd = true;
    public bool removeHouseAd = true;

    public UnityEvent RemoveADAdditionAction = new UnityEvent();

    public UnityEvent removeAdItemTipAction = new UnityEvent();
    /// <summary>
    /// Cleared when the tip runs, so later purchases on the same component skip the tip through
    /// ShowItemAniamtor.
    /// </summary>
    bool canShowItemTipAnimation = true;

    #region Unity CallBack

    void Start()
    {
        CheckButtonState();
    }

    void CheckButtonState()
    {
        bool flag = CheckAvailable();
        Debug.Log(gameObject.name + " -> CheckButtonState: " + flag);
        gameObject.SetActive(flag);
    }

    void Update()
    {

    }
    #endregion

    public void OnPurchaseClick()
    {
        // Rechecked on click so no purchase is started when the selected ads are already off.
        if (CheckAvailable())
        {
            AnalyticsEvent.LogItemClickEvent(typeof(PurchaseRemoveAdButton).ToString());
            SDKManager.Instance().BillItem(this, purchaseId);
        }
    }

    public override void BuySucceeded()
    {
        AnalyticsEvent.LogItemSuccessEvent(typeof(PurchaseRemoveAdButton).ToString());
        if (RemoveADAdditionAction != null)
        {
            RemoveADAdditionAction.Invoke();
        }
        CloseAds();
        ShowItemAniamtor();
    }

    public void ShowItemAniamtor()
    {
        if (!canShowItemTipAnimation)
        {
            return;
        }
        ShowItemAniamtorWithoutCheck();
    }

    [ContextMenu("ShowItemAniamtorWithoutDelay")]
    public void ShowItemAniamtorWithoutCheck()
    {
        // Delays the tip by half a second with DOTween; this path ignores the once-only flag,
        // which only ShowItemAniamtor reads.
        DOVirtual.DelayedCall(0.5f, () => { ShowItemAniamtorWithoutDelay(); });

    }

    void ShowItemAniamtorWithoutDelay()
    {
        canShowItemTipAnimation = false;
        if (removeAdItemTipAction != null)
        {
            removeAdItemTipAction.Invoke();
        }
    }

    public override void FreashData()
    {
        CheckButtonState();
    }

    public bool CheckAvailable()
    {
        return CheckAvailable(removeInterstitailAd, removeBannerAd, removeHouseAd);
    }


    [ContextMenu("CloseAds")]
    public void CloseAds()
    {
        CloseAds(removeInterstitailAd, removeBannerAd, removeHouseAd);
    }

    /// <summary>
    /// Returns false as soon as any selected ad kind is already closed. Example: removeBannerAd
    /// true with the banner already closed gives false, which hides the button; with all three
    /// flags false it returns true.
    /// </summary>
    public static bool CheckAvailable(bool removeInterstitailAd, bool removeBannerAd, bool removeHouseAd)
    {
        bool flag = true;

        if (flag)
        {
            if (removeInterstitailAd)
            {
                if (!SDKManager.Instance().isAdmobInterstitialOpen)
                {
                    flag = false;
                }
            }
        }

        if (flag)
        {
            if (removeBannerAd)
            {
                if (!SDKManager.Instance().isAdmobBannerOpen)
                {
                    flag = false;
                }
            }
        }

        if (flag)
        {
            if (removeHouseAd)
            {
                if (!SDKManager.Instance().isHouseadOpen)
                {
                    flag = false;
                }
            }
        }
        return flag;
    }

    public static void CloseAds(bool removeInterstitailAd, bool removeBannerAd, bool removeHouseAd)
    {
        if (removeInterstitailAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        if (removeBannerAd)
        {
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        }
        if (removeHouseAd)
        {
            SDKManager.Instance().CloseHouseAdAllTheTime();
        }
        // Runs after the close requests, whichever flags were set.
        SDKManager.Instance().FreashSDKComponents();
    }
}
