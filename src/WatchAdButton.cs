/*
 * Two reward-video components built on SDKComponent, both polling SDKManager every frame for ad
 * readiness and receiving OnRewardAdCompleted after calling WatchRewardAd(this).
 * WatchAdButtonWithTwoStates switches between an available object and an unavailable object, and
 * raises OnReward or onNoAvailable. WatchAdGetReward shows one of three buttons (watch, no ad, or
 * waiting). After watchTimes completed views it stores a deadline in PlayerPrefs, under keys
 * prefixed with keyWord, and counts down to that deadline.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WatchAdButtonWithTwoStates : SDKComponent
{

    public bool adStateFlag = false;
    /// <summary>
    /// Last applied state; SetAdState runs only when the polled value differs from it, so objects
    /// are toggled on changes, not every frame.
    /// </summary>
    public bool preAdStateFalg = true;
    public GameObject availableObject;
    public GameObject noAvailableObject;
    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();

    private void Awake()
    {
        // Applies the default false state before any poll, so the unavailable object shows until
        // the first Update sees a ready ad.
        SetAdState();
    }

    private void Update()
    {
        CheckVidwoAdPreloadState();
    }

    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        //状态变化才执行
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (availableObject != null)
        {
            availableObject.gameObject.SetActive(adStateFlag);
        }
        if (noAvailableObject != null)
        {
            noAvailableObject.gameObject.SetActive(!adStateFlag);
        }
        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        // The click reaches SDKManager only if the most recent poll reported a ready ad; otherwise
        // onNoAvailable fires.
        if (adStateFlag) SDKManager.Instance().WatchRewardAd(this);
        else
        {
            if (onNoAvailable != null)
            {
                onNoAvailable.Invoke();
            }
        }
    }

    public override void OnRewardAdCompleted()
    {
		// Re-polls first, so the shown object reflects the ad just consumed before the reward
		// listeners run.
		CheckVidwoAdPreloadState();
		if(OnReward != null)
		{
			OnReward.Invoke();
		}
    }
    [System.Serializable]
    public class WatchAdButton:UnityEvent
    {

    }
}
/// <summary>
/// 一人限次
/// </summary>
public class WatchAdGetReward : SDKComponent
{
    /// <summary>
    /// 观看广告的按钮
    /// </summary>
    [Header("观看广告的按钮.")]
    public Button watchAdButton;

    /// <summary>
    /// 等待广告的按钮
    /// </summary>
    [Header("等待广告的按钮.")]
    public Button waitAdButton;

    /// <summary>
    /// 没广告的按钮
    /// </summary>
    [Header("没广告的按钮.")]
    public Button noAdButton;

    /// <summary>
    /// 剩余时间的文本对象
    /// </summary>
    [Header("剩余时间的文本对象.")]
    public Text text;//剩余时间

    /// <summary>
    /// 广告是否可用
    /// </summary>
    bool nowAdState;
    /// <summary>
    /// 是否处于等待冷却中
    /// </summary>
    bool wait;

    /// <summary>
    /// 按键本地记录保存的关键字
    /// </summary>
    public string keyWord = string.Empty;
    /// 上一个时间点
    double lastTime;

    /// <summary>
    /// 观看次数
    /// </summary>
    [Header("看多少次隔十分钟.")]
    public int watchTimes = 3;

    /// <summary>
    /// 隔多少秒的时间
    /// </summary>
    [Header("隔多少秒.")]
    public float waitTime = 600;

    /// <summary>
    /// 看广告回调函数（可扩展）
    /// </summary>
    public WatchAdEvent OnReward = new WatchAdEvent();

    /// <summary>
    /// When true, Start adds the pulsing effect to the watch button and a press-only effect to the
    /// wait and no-ad buttons.
    /// </summary>
    public bool autoAddWatchAdButtonEffect = true;

    /// <summary>
    /// Window in seconds during which another completion callback is ignored; each accepted
    /// completion sets it to 0.5, and Update counts it down in unscaled time.
    /// </summary>
    private float keepTime;

    private void Start()
    {
		if(autoAddWatchAdButtonEffect)
		{
			if(watchAdButton != null)
			{
				watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>();
			}
			if(waitAdButton != null)
			{
				waitAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
			}
			if(noAdButton != null)
			{
				noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
			}
		}

        watchAdButton.onClick.AddListener(OnWatchVideo);
        //获取广告初始状态
        nowAdState = SDKManager.Instance().IsRewardAdReady();

        // CanWatch defaults to 1, so a new keyWord starts outside cooldown; when it is 0,
        // LastReTime holds the deadline written by OnRewardAdCompleted.
        if (PlayerPrefs.GetInt(keyWord + "CanWatch", 1) == 1)
            wait = false;
        else
        {
            lastTime = double.Parse(PlayerPrefs.GetString(keyWord + "LastReTime"));
            wait = true;
        }
        FreshButtonState();
    }

    private void Update()
    {
        nowAdState = SDKManager.Instance().IsRewardAdReady();

        if (wait)
        {
            // Now is measured in seconds since the first day of year 1, the same scale as the
            // stored deadline, so it keeps rising across a new year. For example, a deadline of
            // 1600 with now at 1250 leaves 350 seconds, shown as 05:50.
            float time = (float)(lastTime - (DateTime.Now - DateTime.MinValue).TotalSeconds);
            int minute = (int)(time / 60);
            int second = (int)(time - minute * 60);
            if (text != null)
            {
                text.text = minute.ToString("00") + ":" + second.ToString("00");
            }

            // Once the deadline passes, waiting ends and CanWatch is saved, so the next launch
            // also starts outside cooldown.
            if (time <= 0)
            {
                wait = false;

                PlayerPrefs.SetInt(keyWord + "CanWatch", 1);
            }
        }
        
        FreshButtonState();

        if (keepTime > 0)
        {
            keepTime -= Time.unscaledDeltaTime;
        }
    }

    [ContextMenu("FreshButtonState")]
    void FreshButtonState()
    {
        // Exactly one button is active: waiting overrides readiness, and otherwise readiness picks
        // watch or no-ad.
        ToggleButton(watchAdButton, nowAdState && !wait);
        ToggleButton(noAdButton, !nowAdState && !wait);
        ToggleButton(waitAdButton, wait);
    }

    public void ToggleButton(Button target, bool flag)
    {
        if (target != null)
        {
            // Calls SetActive only on a change, because this runs every frame.
            if (target.gameObject.activeSelf!=flag)
            {
                target.gameObject.SetActive(flag);
            }
        }
    }

    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    //广告观看完成
    public override void OnRewardAdCompleted()
    {
        Debug.Log(gameObject.name + "OnRewardAdCompleted");
        // A second completion within 0.5 seconds is dropped, so one view is not counted twice.
        if (keepTime > 0)
        {
            return;
        }
        else
        {
            keepTime = 0.5f;
        }
        // A deadline is stored on every completion but only counted down once the limit is hit.
        // For example, with watchTimes 3, the third completion brings the count to 3, sets
        // CanWatch to 0, resets the counter and starts waiting for waitTime seconds.
        PlayerPrefs.SetString(keyWord + "LastReTime", ((System.DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());
        PlayerPrefs.SetInt(keyWord + "CanWatchTimes", PlayerPrefs.GetInt(keyWord + "CanWatchTimes", 0) + 1);
        if (PlayerPrefs.GetInt(keyWord + "CanWatchTimes", 0) >= watchTimes)
        {
            PlayerPrefs.SetInt(keyWord + "CanWatch", 0);
            PlayerPrefs.SetInt(keyWord + "CanWatchTimes", 0);
            wait = true;
        }
        else
        {
            wait = false;
        }
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        // Reloads the deadline from the string just written, so the Update countdown starts from
        // it.
        lastTime = double.Parse(PlayerPrefs.GetString(keyWord + "LastReTime"));
        FreshButtonState();
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
    [Serializable]
    public class WatchAdEvent : UnityEvent
    {
    }
}
