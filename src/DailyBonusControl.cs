/*
 * Runs the daily login bonus, keeping the streak in PlayerPrefs and driving the OneDayItem slots
 * in dayList. Start rolls the day forward with CheckIsNewDay, wires the ad button and claim button
 * callbacks, then paints the slots with FreshDayState. A claim goes through GetRewards: the slot
 * animates, and in its callback the claimed flag and today's day of year are saved, the panel is
 * repainted, notifications are posted and OnGetReward is raised. Under the DayNumber key is the
 * index of today's slot, under NowDay the day of year of the last claim, and under CheckDay the
 * last day the roll-over ran.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour
{
    /// <summary>
    /// Slot order is streak order; the saved DayNumber indexes this list, so it must stay between 0
    /// and Count - 1.
    /// </summary>
    public List<OneDayItem> dayList;

    public RewardWatchAdButtonItem watchAdToGetMoreReward;

    public Button getRewardButton;

    public enum loopType
    {
        continueLastDay,
        restart
    }

    /// <summary>
    /// Chooses what follows the last slot: restart returns to slot 0, while continueLastDay steps
    /// back to Count - 2 so the next consecutive day lands on the last slot again.
    /// </summary>
    public loopType dayLoop = loopType.restart;

    /// <summary>
    /// These strings are PlayerPrefs key names. The static helpers and DailyBonusExample use the
    /// same literals, so renaming a value splits the saved state.
    /// </summary>
    [HideInInspector]
    public string NowDay = "NowDay";

    [HideInInspector]
    public string DayNumber = "DayNumber";

    [HideInInspector]
    public string HasGotReward = "HasGotReward";
    
    [HideInInspector]
    public string HasGotADsReward = "HasGotADsReward";

    [HideInInspector]
    public string CheckDay = "CheckDay";

    public delegate void GetReward();

    #region 事件
    /// <summary>
    /// Raised after each claim has been saved and the panel repainted.
    /// </summary>
    public static event GetReward OnGetReward;

    #endregion 事件


    void Start()
    {
        CheckIsNewDay();
        // Plain assignment replaces any callbacks the button already had.
        watchAdToGetMoreReward.finishWatchAdAction = FinishWatchAd;

        watchAdToGetMoreReward.availableActionButton = OnClickWatchVideo;

        this.getRewardButton.onClick.AddListener(OnClickGetRewards);
        FreshDayState();
    }




    /// <summary>
    /// 检查是否是合法的日期刷新每日奖励
    /// </summary>
    public void CheckIsNewDay()
    {
        // A missing key gives 0, so a player who has never claimed counts as having no last claim
        // day.
        int nowDayNumber = PlayerPrefs.GetInt(NowDay, 0);
        // 今天===>如果是第二天 (当天已检查过则不再累加天数)
        if (DateTime.Now.DayOfYear != nowDayNumber && DateTime.Now.DayOfYear != PlayerPrefs.GetInt(CheckDay, 0))
        {
            // CheckDay is recorded first, so reopening the panel on the same day skips this block
            // and the streak cannot advance twice.
            PlayerPrefs.SetInt(CheckDay, DateTime.Now.DayOfYear);

            PlayerPrefs.SetInt(HasGotReward, 0); // 刷新领取状态
            PlayerPrefs.SetInt(HasGotADsReward, 0);//刷新广告获得奖励状态




            // -1 means no slot has been assigned yet.
            int DayNumber = PlayerPrefs.GetInt(this.DayNumber, -1);
            if (DayNumber == dayList.Count - 1)
            {
                if (dayLoop == loopType.restart)
                {

                    DayNumber = -1;
                    PlayerPrefs.SetInt(this.DayNumber, DayNumber);
                }
                else if (dayLoop == loopType.continueLastDay)
                {
                    DayNumber = dayList.Count - 2;
                    PlayerPrefs.SetInt(this.DayNumber, DayNumber);
                }
            }

            // A first run, or a wrap under restart, starts the streak at slot 0.
            if (DayNumber == -1)
            {

                DayNumber = 0;
                PlayerPrefs.SetInt(this.DayNumber, DayNumber);

            }
            else if (DateTime.Now.DayOfYear - nowDayNumber == 1
                || (DateTime.Now.DayOfYear == 1 && nowDayNumber == new DateTime(DateTime.Now.Year - 1, 12, 31).DayOfYear))
            {

                DayNumber += 1;
                PlayerPrefs.SetInt(this.DayNumber, DayNumber);
            }
            else
            {
                // 超过一天重置天数
                DayNumber = 0;
                PlayerPrefs.SetInt(this.DayNumber, DayNumber);

            }


        }
    }

    /// <summary>
    /// 显示哪天是可领取状态
    /// </summary>
    public void FreshDayState()
    {
        // This needs a valid index; -1 would throw, which is why Start calls CheckIsNewDay first.
        int DayNumber = PlayerPrefs.GetInt(this.DayNumber, -1);
        // Nothing claimed today: earlier slots show as claimed, today's slot is highlighted, and
        // both buttons are shown.
        if (!HasGot_NomalReward())
        {
            for (int i = 0; i < dayList.Count; i++)
            {
                if (i < DayNumber)
                {

                    dayList[i].SetToHasGet(); // 已经领取的
                }
            }

            dayList[DayNumber].SetTodayChoosed();

            watchAdToGetMoreReward.transform.localScale = Vector3.one;
            getRewardButton.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            dayList[DayNumber].SetGetNomalReward(false);
            // Both rewards taken: slots up to and including today show as claimed, and both
            // buttons are hidden by scaling them to zero rather than deactivating them.
            if (HasGot_ADsReward())
            {

                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i <= DayNumber)
                    {
                        dayList[i].SetToHasGet(); // 已经领取的
                    }
                }
                dayList[DayNumber].SetTodayChoosed();

                watchAdToGetMoreReward.transform.localScale = Vector3.zero;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
            // Only the normal reward taken: today's slot offers the ad bonus, and only the ad
            // button stays visible.
            if (!HasGot_ADsReward())
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i < DayNumber)
                    {
                        dayList[i].SetToHasGet(); // 已经领取的
                    }
                }

                dayList[DayNumber].SetTodayChoosed();
                dayList[DayNumber].SetWatchAds();

                watchAdToGetMoreReward.transform.localScale = Vector3.one;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
        }




    }

    /// <summary>
    /// 当按钮点击领取
    /// </summary>
    public void OnClickGetRewards()
    {
        // The saved flag guards against a second normal claim on the same day.
        if (!HasGot_NomalReward())
        {
            GetRewards();
            // Disables the Button component only, so the button stays visible until FreshDayState
            // scales it away.
            getRewardButton.enabled = false;
        }
    }
    /// <summary>
    /// 当按钮点击领取
    /// </summary>
    public void OnClickGetRewards_Delay(float delayTime)
    {
        if (!HasGot_NomalReward())
        {
            // Invoke locates DelayOnClickGetRewards by name, so renaming that method silently
            // breaks the delay.
            Invoke("DelayOnClickGetRewards", delayTime);
        }
    }
    private void DelayOnClickGetRewards()
    {
        GetRewards();
    }
    /// <summary>
    /// nomalReward selects the path; watchAdsReward is read only on the ad path, where
    /// FinishWatchAd passes true.
    /// </summary>
    public void GetRewards(bool nomalReward = true,bool watchAdsReward = false)
    {
        // The index is read once, so the callback saves and repaints for the same slot that played
        // its animation.
        int dayNumber = PlayerPrefs.GetInt(DayNumber, -1);
        if (nomalReward)
        {
            dayList[dayNumber].GetNomalReward(()=> {

                dayList[dayNumber].InvokeRewardEvent(nomalReward, false);
                // The flags are written only inside the callback, so with CoinItem nothing is
                // saved until the animation delay has passed.
                PlayerPrefs.SetInt(HasGotReward, 1);//奖励领取过标记置1
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);//并且设置领取时间
                FreshDayState();
                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
                OnGetReward?.Invoke();
            });
            
        }
        else
        {
            dayList[dayNumber].GetADsReward(() => {
                dayList[dayNumber].InvokeRewardEvent(false, watchAdsReward);
                PlayerPrefs.SetInt(HasGotADsReward, 1);
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);//并且设置领取时间
                FreshDayState();
                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
                OnGetReward ?. Invoke();
            });
        }

        // Posted right away; with CoinItem slots this happens before the delayed callback has
        // saved the claim.
        NotificationCenter.DefaultCenter.PostNotification(this, ("FreshRedPointSymbol"));
    }




  
    /// <summary>
    /// Reads the literal key "HasGotReward", which matches the default field value; a missing key
    /// reads as 0, giving false.
    /// </summary>
    public static bool HasGotNomalReward()
    {

        if (PlayerPrefs.GetInt("HasGotReward") == 0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }



    /// <summary>
    /// 是否领取了广告奖励
    /// </summary>
    public static bool HasGotAdsReward()
    {
        if (PlayerPrefs.GetInt("HasGotADsReward") == 0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }



    /// <summary>
    /// 是否是第一次进入游戏
    /// </summary>
    /// <returns></returns>
    public static bool TodayIsFirstEnterGame()
    {
        // Returns true on the first call of each day of year and records that day, so later calls
        // the same day return false; only the day of year is compared, not the year.
        int lastEnterTime = PlayerPrefs.GetInt("IsFirstEnter_TodayData", 0);
        if (DateTime.Now.DayOfYear != lastEnterTime)
        {
            PlayerPrefs.SetInt("IsFirstEnter_TodayData", DateTime.Now.DayOfYear);

            return true;
        }
        return false;

    }


    #region 领取奖励判断
    /// <summary>
    /// 是否已经领取了今天的奖励
    /// </summary>
    public bool HasGot_NomalReward()
    {
        if (PlayerPrefs.GetInt(HasGotReward) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// 是否已经领取了今天的广告奖励
    /// </summary>
    public bool HasGot_ADsReward()
    {
        if (PlayerPrefs.GetInt(HasGotADsReward) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }
    #endregion 领取奖励判断


    private void OnClickWatchVideo(RewardWatchAdButtonItem target)
    {
        //走广告流程

        SDKManager.Instance().WatchRewardAd(target);



    }

    /// <summary>
    /// 确认完成广告
    /// </summary>
    public void FinishWatchAd()
    {
      
        // The ad path fires watchADsReward and sets the ad flag once the slot's animation callback
        // runs.
        GetRewards(false, true);
        watchAdToGetMoreReward.enabled = false;
    }
    #region 编辑器相关

    [ContextMenu("查找days")]
    public void SearchDays()
    {

        // Rebuilds dayList from every OneDayItem in this object and its children, in hierarchy
        // order, which then becomes streak order.
        dayList.Clear();

        OneDayItem[] dayitemsInChild = GetComponentsInChildren<OneDayItem>();

        for (int i = 0; i < dayitemsInChild.Length; i++)
        {
            dayList.Add(dayitemsInChild[i]);
        }

    }

    #endregion 编辑器相关

}
