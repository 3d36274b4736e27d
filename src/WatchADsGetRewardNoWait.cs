/*
 * Shows a rewarded-ad button when the SDK reports an ad ready, and a fallback button otherwise.
 * Update polls readiness until the ad button is showing. A click asks SDKManager to play the ad
 * for this component. When the completion override is called, it swaps back to the fallback
 * button, invokes OnReward, and then ignores further completions for half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class WatchADsGetRewardNoWait : SDKComponent
{

    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;

    bool nowAdState;
    float keepTime = 0;
    public string keyWord = string.Empty;


    [Serializable]
    public class WatchAdEvent : UnityEvent { }
    public WatchAdEvent OnReward = new WatchAdEvent();

    void Start()
    {

        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // Polling runs only while no ad is known to be ready; once ready, the buttons are left as
        // they are until a reward comes in.
        if (!nowAdState)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                nowAdState = true;
                watchAdButton.gameObject.SetActive(true);
                noAdButton.gameObject.SetActive(false);
            }
            else
            {
                watchAdButton.gameObject.SetActive(false);
                noAdButton.gameObject.SetActive(true);
            }
        }

        // Counts down in unscaled time, so the guard window also ends while the game is paused.
        if (keepTime > 0)
        {
            keepTime -= Time.unscaledDeltaTime;
        }


    }

    public void OnWatchVideo()
    {

        SDKManager.Instance().WatchRewardAd(this);


    }
    public override void OnRewardAdCompleted()
    {
        // A completion arriving within 0.5 s of the previous one gives no second reward.
        if (keepTime > 0)
        {
            return;
        }
        keepTime = 0.5f;
        // Clearing the flag makes Update poll readiness again and bring back the watch button when
        // the next ad loads.
        nowAdState = false;
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);
        if (OnReward != null)
        {
            OnReward.Invoke();
        }

    }


}
