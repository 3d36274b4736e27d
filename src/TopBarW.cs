/*
 * Top bar that opens panels by pushing widgets onto the WidgetManager stack. The daily, settings
 * and first-purchase buttons act as toggles. Clicking an unchosen one pushes its panel and leaves
 * only that button chosen, and clicking the chosen one goes back through OnBack. About 0.6 s after
 * each toggle, an inactive top widget is marked popped and all buttons are cleared. The daily
 * button's light shows whether the ads reward is still untaken and refreshes on notifications and
 * on DailyBonusControl's reward event.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TopBarW : Widget
{

    public ThreeStateButton settingButton;
    public ThreeStateButton dailyButton;
    public ThreeStateButton firstPuechaseButton;
    public Button cashButton;

    protected override void Awake()
    {
        dailyButton._button.onClick.AddListener(OnDailyClick);
        cashButton.onClick.AddListener(OnCashClick);
        settingButton._button.onClick.AddListener(OnSettingClick);
        firstPuechaseButton._button.onClick.AddListener(OnFirstPuechaseClick);
    }
    void Start()
    {
        SetAllUnchoosed();
		// These notification names equal this class's method names SetAllUnchoosed and
		// FreshRedPointSymbol; keep them in step if either is renamed.
		NotificationCenter.DefaultCenter.AddObserver(this, "SetAllUnchoosed");
		NotificationCenter.DefaultCenter.AddObserver(this, "FreshRedPointSymbol");
		DailyBonusControl.OnGetReward += FreshRedPointSymbol;
		// The light is on while the ads reward has not yet been taken.
		dailyButton.SetLight (!DailyBonusControl.HasGotAdsReward());
    }

	public void  FreshRedPointSymbol() {
		// Updates the light 3 seconds later rather than at once, and the delay is unscaled by
		// Time.timeScale.
		DOVirtual.DelayedCall(3, () => {
			dailyButton.SetLight (!DailyBonusControl.HasGotAdsReward());
		},true);
	}

    public void OnBack()
    {
        SetAllUnchoosed();

        // Pops only when something is on the stack; with an empty stack only the buttons are
        // cleared.
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.Pop(true);
        }
    }
    void OnDestroy()
    {
        dailyButton._button.onClick.RemoveListener(OnDailyClick);
        cashButton.onClick.RemoveListener(OnCashClick);
        settingButton._button.onClick.RemoveListener(OnSettingClick);
        DailyBonusControl.OnGetReward -= FreshRedPointSymbol;
        DestroyWidget();

    }

    void OnShopClick()
    {
        SetAllUnchoosed();
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true);
    }
    public void OnCashClick()
    {
        OnShopClick();
    }
    public void OnDailyClick()
    {
        if (!dailyButton.choosed)
        {
            WidgetManager.Instance.Push(WidgetName.DailyPanel, true);
            // Clearing runs after Push and before SetChoosed so that the daily button ends as the
            // only chosen one.
            SetAllUnchoosed();
            dailyButton.SetChoosed(true);
        }
        else
        {
            OnBack();
        }
        // Runs 0.6 s later whichever branch was taken.
        Invoke("ChechTweenOverButtonState", 0.6f);
    }
    public void ChechTweenOverButtonState()
    {
        // A top widget that is inactive after 0.6 s counts as closed, so it is marked popped and
        // the buttons reset.
        if (WidgetManager.Instance.nowStackSize >= 1 && !WidgetManager.Instance.GetTopWidget().gameObject.activeSelf)
        {
            WidgetManager.Instance.SetPopOver(WidgetManager.Instance.GetTopWidget().Id);
            SetAllUnchoosed();
        }
    }

    public void OnSettingClick()
    {
        if (!settingButton.choosed)
        {
            
            WidgetManager.Instance.Push(WidgetName.SettingPanel, true);
            SetAllUnchoosed();
            settingButton.SetChoosed(true);
            UITween.ShowTween("SettingButton");
        }
        else
        {
            OnBack();
            // Closing settings from here also reverses the SettingButton tween, just as
            // SettingPanelW.OnHide does.
            UITween.HideTween("SettingButton");

        }
        Invoke("ChechTweenOverButtonState", 0.6f);
    }

    public void OnFirstPuechaseClick()
    {

        if (!firstPuechaseButton.choosed)
        {
            WidgetManager.Instance.Push(WidgetName.FirstPuechasePanel, true);
            SetAllUnchoosed();
            firstPuechaseButton.SetChoosed(true);
        }
        else
        {
            OnBack();
        }
        
        Invoke("ChechTweenOverButtonState", 0.6f);
    }

    public void SetAllUnchoosed()
    {
        dailyButton.SetChoosed(false);
        settingButton.SetChoosed(false);
        firstPuechaseButton.SetChoosed(false);
    }

    public void GetFirstPurchaseReward(){
		// Waits 1 s, pushes the tip panel and fetches it from the manager, then starts PlayAnim
		// one second later; neither delay follows time scale.
		DOVirtual.DelayedCall(1, () => {
			WidgetManager.Instance.Push(WidgetName.FirstPuechaseTipPanel, true);
		
			FirstPurchaseTipW tipWidget = WidgetManager.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel) as FirstPurchaseTipW;
			DOVirtual.DelayedCall(1, () => {
				tipWidget.PlayAnim ();
			},true);
		},true);
    }

}
