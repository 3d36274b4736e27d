/*
 * Shows a banner with its own options while the object is enabled, and hides or destroys it when
 * the object is disabled. While shown, the component is registered with SDKManager.
 */
using UnityEngine;


//  横幅广告组件
public class SDKBannerAdComponent : SDKComponent
{
    public BannerShowOptions ShowOption = new BannerShowOptions();

    public bool destroyToClose;

    /// <summary>
    /// Shared by all instances: the first LoadBannerAd of the session loads rather than shows, and
    /// later calls show the banner if it is ready.
    /// </summary>
    static bool hasInitAdmob = false;

    //  Start 之后再次启用时重新显示横幅 (Start 只执行一次)
    bool started = false;

    public bool isBannerAdReadyFlag { get { return SDKManager.Instance().IsBannerAdReady(ShowOption); } }

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the started flag leaves that first
        // load to Start.
        if (started)
        {
            LoadBannerAd();
        }
    }

    void OnDisable()
    {
        CloseBanner();
    }

    void Start()
    {
        started = true;
        LoadBannerAd();
    }

    public void LoadBannerAd()
    {
        if (!hasInitAdmob || !isBannerAdReadyFlag)
        {
            hasInitAdmob = true;
            SDKManager.Instance().LoadBannerAd(ShowOption, false);

        }
        else
        {
            SDKManager.Instance().ShowBannerAd(ShowOption);
        }
        SDKManager.Instance().AddSpecialPromotBannerOptionComponent(this);
    }

    public void CloseBanner()
    {
        if (SDKManager.Instance() != null)
        {
            if (destroyToClose)
            {
                // Destroyed and then loaded again with the second argument true, instead of only
                // hidden.
                SDKManager.Instance().DestroyBannerAd();
                SDKManager.Instance().LoadBannerAd(ShowOption, true);
            }
            else
            {
                SDKManager.Instance().HideBannerAd();
            }
            SDKManager.Instance().RemoveSpecialPromotBannerOptionComponent(this);
        }
    }

    //  当购买去广告功能后调用一次
    public override void FreashData()
    {
        // Reloads or closes depending on whether the banner is still allowed, so buying remove-ads
        // hides it.
        if (SDKManager.Instance().isAdmobBannerOpen)
        {
            LoadBannerAd();
        }
        else
        {
            CloseBanner();
        }
    }

    // 广告显示偏好存在时 , 用于根据PromotOption信息调整广告显示
    public enum PromotBannerOption
    {
        None,
        ForcePromotBanner,
    }

    public PromotBannerOption promotBannerOption;
}
