/*
 * Grants coins to the player's money and plays the matching reward feedback: a popup animation,
 * "Buy" and "GetReward" sounds, and count-up text. CoinReward adds a fixed amount.
 * CoinRewardWithAnim reads the amount from TargetText, credits it times the multiplier, then, once
 * the popup finishes, runs DoAnim coroutines that count TargetText and TargetTotalText up by that
 * bonus and doubles the multiplier label. The popup's GetRewardAnim.animTime sets the delay before
 * the sounds and counting start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
 

public class RewardResponses : MonoBehaviour {

    public GameObject cashAnim;

    public Text cashAnimText;

    public Text TargetText;

    public Text TargetTotalText;

    public Text TargetMultiText;


    void Start()

    {
        if (cashAnim != null)
        {
            // The popup starts hidden and becomes visible only when PlayAnim runs.
            cashAnim.SetActive(false);
        }


    }

    /// <summary>
    /// 奖励金币
    /// </summary>
    /// <param name="coin">Coin.</param>
    public void CoinReward(int coin)
    {
        // With the popup available, money is credited only after animTime has passed. Without it,
        // money is credited at once.
        if (cashAnimText != null && cashAnim != null)
        {
            cashAnimText.text = "+" + coin.ToString();
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            // The final true makes the DOTween delay ignore Time.timeScale, so the credit still
            // arrives while the game is paused.
            DG.Tweening.DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
            {
                MasterAudio.PlaySound("Buy");

                Main.Sington().GetUserData().money += coin;
            }, true);
        }
        else
        {
            Main.Sington().GetUserData().money += coin;
            MasterAudio.PlaySound("Buy");
        }
    }


    /// <summary>
    /// 方式解锁满级 加成动画 和奖励金币
    /// </summary>
    /// <param name="pesent"> 加成倍率.</param>
    public void CoinRewardWithAnim(float pesent = 1)
    {
        // TargetText must hold a plain integer, otherwise int.Parse throws and nothing is
        // credited.
        int reward = int.Parse(TargetText.text.ToString());

        // The bonus, reward times pesent, reaches the player's money at once. The count-up below
        // changes only the displayed text, by the same bonus.
        Main.Sington().GetUserData().money += (int)(reward * pesent);

        if (cashAnimText != null)
        {
            cashAnimText.text = "+" + TargetText.text;
        }

        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DG.Tweening.DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
            {
                MasterAudio.PlaySound("Buy");
                if (TargetText != null)
                {
                    MasterAudio.PlaySound("GetReward");
                    // For reward 100 and pesent 1, TargetText counts from 100 to 200 over 2
                    // seconds, then the watch-ad button is hidden.
                    StartCoroutine(DoAnim(TargetText, reward, (int)(reward + reward * pesent), 2, delegate
                    {
                        
                        transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                    }));

                }


                if (TargetTotalText != null)
                {
                    int total = int.Parse(TargetTotalText.text.ToString());
                    // For a total of 500, reward 100 and pesent 1, the total counts from 500 to
                    // 600 over 1 second.
                    StartCoroutine(DoAnim(TargetTotalText, total, (int)(total + reward * pesent), 1, delegate
                    {
                        transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                    }));
                }

                if (TargetMultiText != null)
                {
                    // Drops the first character, the "x", so "x2" parses as 2 and becomes "x4".
                    int multi = int.Parse(TargetMultiText.text.Remove(0, 1));

                    TargetMultiText.text = "x" + (multi * 2).ToString();

                }

            }, true);
        }
    }

    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0;
        // Each frame sets the text to the linear point between from and to. For from 100, to 200,
        // time 2 and timer 1, it shows 150.
        while (timer <= time)
        {
            // When TimeManager.scale is zero, unscaled time drives the count so it still advances.
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;//不受
            }
            else
            {
                timer += Time.deltaTime;//受
            }

            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        // Setting the text after the loop makes it end on exactly to, because the last frame
        // inside the loop can land past the target.
        numberText.text = to.ToString();
        if (callback != null)
        {
            callback();
        }
    }







}
