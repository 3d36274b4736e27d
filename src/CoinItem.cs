/*
 * A day slot for the daily bonus that shows coin amounts and plays effects when claimed. Int
 * caches the GetRewardAnim on each amount text, hides the claimed and ad overlays and adds a
 * silent, non-looping AudioSource; Awake calls Int. Each claim method starts the matching
 * floating-number animation and, after that animation's animTime, hands the callback to the base
 * class, which runs it. The state setters switch overlays on top of the base behaviour, and
 * InvokeRewardEvent adds the reward sound after the events fire.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CoinItem : OneDayItem
{
    [Header("一般奖励显示")]
    public GameObject nomalRewardShow;

    [Header("广告奖励显示")]
    public GameObject ADRewardShow;

    [Header("已经领取显示")]
    public GameObject hasGotRewardShow;

    [Header("奖励时播放的音效")]
    public AudioClip sound;
    private AudioSource getRewardsAudio;


    public Text nomalReward;

    public Text ADReward;

    public Image icon;

    private GetRewardAnim nomalRewardAnim;
    private GetRewardAnim ADsRewardAnim;

    public Text dayText;

    void Awake()
    {
        Int();
    }



    public override void Int()
    {
        base.Int();
        // nomalReward and ADReward must each carry a GetRewardAnim, or the claim methods hit a
        // null reference.
        nomalRewardAnim = nomalReward.GetComponent<GetRewardAnim>();
        ADsRewardAnim = ADReward.GetComponent<GetRewardAnim>();
        hasGotRewardShow.SetActive(false);
        ADRewardShow.SetActive(false);

        getRewardsAudio = this.gameObject.AddComponent<AudioSource>();
        getRewardsAudio.clip = sound;
        getRewardsAudio.loop = false;
        // With playOnAwake off, the clip is heard only when PlaySound is called.
        getRewardsAudio.playOnAwake = false;
    }

    public override void GetNomalReward(Action callBack = null)
    {
        SetTodayChoosed();

        SetGetNomalReward(false);
        // The delay equals the animation length, so DailyBonusControl's callback, which saves the
        // claim and repaints the panel, runs only once the number has finished flying; with
        // animTime 2 it fires two seconds after the click.
        float delayTime = nomalRewardAnim.animTime;

        nomalRewardAnim.PlayAnim();
        DG.Tweening.DOVirtual.DelayedCall(delayTime, () =>
        {
            base.GetNomalReward(callBack);
  


        });



    }


    public override void GetADsReward(Action callBack = null)
    {
        float delayTime = ADsRewardAnim.animTime;

        ADsRewardAnim.PlayAnim();
        DG.Tweening.DOVirtual.DelayedCall(delayTime, () =>
        {
           
            // After the ad amount's animation, the callback goes through the base normal-claim
            // path, which runs it just as the base ad path would.
            base.GetNomalReward(callBack);
        });

    }
    public override void SetGetNomalReward(bool isNomal = true)
    {
       
    }
    /// <summary>
    /// 可看广告领取额外奖励
    /// </summary>
    public override void SetWatchAds()
    {
        base.SetWatchAds();
        ADRewardShow.SetActive(true);
    }
    /// <summary>
    /// 已经领取后
    /// </summary>
    public override void SetToHasGet()
    {
        base.SetToHasGet();
        hasGotRewardShow.SetActive(true);
        ADRewardShow.SetActive(false);
    }
    /// <summary>
    /// 可领取的
    /// </summary>
    public override void SetTodayChoosed()
    {
        base.SetTodayChoosed();
        // The literal "Today" replaces the day name that DayBonusData.FreshData wrote.
        dayText.text = "Today";
    }

    public override void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        base.InvokeRewardEvent(nomalReward, watchAdsReward);
        // The sound plays after the inspector reward events have been invoked.
        PlaySound();
    }

   

    public void PlaySound()
    {
        getRewardsAudio.Play();
    }
   
}
