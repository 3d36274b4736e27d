/*
 * Keeps a watch-ad button in step with whether a rewarded ad is ready, and routes clicks and ad
 * completion to caller-supplied callbacks. Update polls SDKManager every frame, and SetAdState
 * redraws the texts and sprite only when readiness changes. Clicks fire the available or
 * unavailable callbacks depending on the last polled state. OnRewardAdCompleted fires the finish
 * callbacks.
 */
using UnityEngine;

using UnityEngine.UI;
using System;
using DarkTonic.MasterAudio;
public class RewardWatchAdButtonItem : SDKComponent
{


    /// <summary>
    /// Readiness from the latest poll. It starts false, so Awake draws the unavailable look until
    /// the first Update.
    /// </summary>
    public bool adStateFlag;

    /// <summary>
    /// The state that was last drawn. Starting it at true differs from adStateFlag's default, so
    /// any first comparison triggers a redraw.
    /// </summary>
    public bool preAdStateFalg = true;

    public Text adStateAvailableText;

    public Text adStateNoAvailableText;

    public Image adStateImage;

    public Sprite availableSprite;

    public Sprite noAvailableSprite;

    public System.Action availableAction;

    public System.Action noAvailableAction;

    public System.Action finishWatchAdAction;

    /// <summary>
    /// The Button variants receive this item, so one handler can serve several buttons.
    /// </summary>
    public System.Action<RewardWatchAdButtonItem> availableActionButton;

    public System.Action<RewardWatchAdButtonItem> noAvailableActionButton;

    public System.Action<RewardWatchAdButtonItem> finishWatchAdActionButton;


    public bool showNoVailableAdDialog = true;


    void Awake()
    {
        SetAdState();
    }

    void Update()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        // Redraws only on a change, which avoids swapping sprites every frame.
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    /// <summary>
    /// 设置广告状态
    /// </summary>
    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }

        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }


        if (adStateImage != null)
        {
           
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;

            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // Resizes the image to the new sprite's own pixel size, so the two sprites may differ
            // in size.
            adStateImage.SetNativeSize();
        }
        // Records the drawn state so Update can detect the next change.
        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        // Uses the flag from the latest Update rather than asking the SDK again at click time.
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }

            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }

            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }

            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }

        }
    }

    public void OnClickNoAvailableVideo()
    {
    }

    /// <summary>
    /// Overrides the SDKComponent hook and runs both completion callbacks, the plain one first.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();

        }

        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }


}
