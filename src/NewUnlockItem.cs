/*
 * Sets up an unlock item that can be bought with in-game money plus either an ad-watch option or a
 * real-money purchase. It stores the buy callback and wires the chosen secondary button, then sets
 * the named UITween animations for that layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUnlockItem : MonoBehaviour {

	public Text MoneyText;

	public RewardWatchAdButtonItem watchbutton;

	public RealMoneyBuyButton realmoneybutton;

	public System.Action buyAction;

	public string UIAnimationName = "ItemUnlock";
	public string RealUIAnimationName = "RealBuy";

    public void BuyItem()
    {
        // Runs whichever callback the last SetMoneyButton or SetRealMoneyButton call stored;
        // calling it before either would invoke null.
        buyAction();
    }

    public void SetMoneyButton(string money, System.Action buyevent, System.Action watchevent)
    {
        MoneyText.text = money;
        buyAction = buyevent;
        // When the ad button is available, it asks SDKManager to show a reward ad, and the watch
        // callback runs when the ad is finished.
        watchbutton.availableActionButton = OnWatchVideo;
        watchbutton.finishWatchAdAction = watchevent;

        UITween.SetTweenTarget(UIAnimationName);
        UITween.SetTweenShow(RealUIAnimationName);
    }
    void OnWatchVideo(RewardWatchAdButtonItem target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void SetRealMoneyButton(string money, string key, string realmoney, System.Action buyevent, System.Action realbuy)
    {
        MoneyText.text = money;
        buyAction = buyevent;
        realmoneybutton.SetButtonInfo(realmoney, key, realbuy);

        UITween.SetTweenTarget(UIAnimationName);
        UITween.SetTweenTarget(RealUIAnimationName);
    }

    public void HideButton()
    {
        UITween.SetTweenHide(UIAnimationName);
        UITween.SetTweenHide(RealUIAnimationName);
    }


}
