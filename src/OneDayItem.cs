/*
 * Base class for one day slot in the daily bonus. DailyBonusControl calls the virtual setters to
 * show a slot as claimed, as today's, or as offering the ad bonus, and calls the claim methods
 * with a callback. Here the setters do nothing and both claim methods run the callback
 * immediately, while subclasses such as CoinItem add visuals and delay it. todayReward and
 * watchADsReward are inspector events, invoked by InvokeRewardEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OneDayItem : MonoBehaviour
{
    [Header("一般奖励内容")]
    public UnityEvent todayReward;

    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;



    public virtual void Int()
    {

    }
    /// <summary>
    /// 一般情况下的领取动作
    /// </summary>
    /// <param name="callBack"></param>
    public virtual void GetNomalReward(Action callBack = null)
    {
        // Running the callback synchronously means the caller's saving and repainting happen
        // before this method returns.
        if(callBack != null)
        {
            callBack();
            callBack = null;
        }

    }
    /// <summary>
    /// 通过看广告获得奖励动作
    /// </summary>
    /// <param name="callBack"></param>
    public virtual void GetADsReward(Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    /// <summary>
    /// 设置是否领取了一般奖励
    /// </summary>
    public virtual void SetGetNomalReward(bool isNomal = true)
    {
      
    }

    /// <summary>
    /// 可以通过看广告获得额外奖励
    /// </summary>
    public virtual void SetWatchAds()
    {
       
    }

    /// <summary>
    /// 设置已经领取奖励的
    /// </summary>
    public virtual void SetToHasGet()
    {
       
    }

    /// <summary>
    /// 设置领取当天奖励
    /// </summary>
    public virtual void SetTodayChoosed()
    {
      
    }



    /// <summary>
    /// 调用今日奖励领取后的事件
    /// </summary>
    /// <param name="nomalReward"></param>
    /// <param name="watchAdsReward"></param>
    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        // Each flag fires its own event; DailyBonusControl sets only one flag per claim, so a
        // normal claim fires todayReward and an ad claim fires watchADsReward.
        if (nomalReward && todayReward != null)
        {
            todayReward.Invoke();
        }
        if (watchAdsReward && watchADsReward != null)
        {
            watchADsReward.Invoke();
        }
    }

}
