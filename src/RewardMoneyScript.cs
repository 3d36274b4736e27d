/*
 * Pays coin rewards: adds the amount to the saved user money and plays a "+amount" popup.
 * LevelRewardMultiply grants the level's earnings a second time and updates two counters.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;


public class RewardMoneyScript : MonoBehaviour
{
    public Text showMoney;

    public Text Extratext;

    public TextChangeAnimation Oextrat;
    public TextChangeAnimation Oextrat2;

    public TextChangeAnimation Totaltext;

    public void RewardMoney(int num)
    {
        MasterAudio.PlaySound("Buy");

        Main.Sington().GetUserData().money += num;
        if (showMoney)
        {

            showMoney.text = "+" + num;
            showMoney.gameObject.SetActive(true);

         UITween[] uis =    showMoney.GetComponents<UITween>();

         for (int i = 0; i < uis.Length; i++)
         {
             // Each tween is reset to its start state and played 0.1 s later, so the popup replays
             // from the beginning.
             uis[i].SetShow();

             DG.Tweening.DOVirtual.DelayedCall(0.1f, uis[i].Show);
         }
        }

    }

    public void LevelRewardMultiply()
    {
        // The extra reward equals the level's earnings. For 300 earned, Oextrat and Totaltext each
        // go up by 300 and the player gets another 300.
        int rewardnum = CarParkGameRule.single.uiCtrl.nowGameGetMoney * 1;


        int setnum = Oextrat.GetNume() + rewardnum;

        Oextrat.ChangeNum(setnum);

        UnityEngine.Debug.Log("额外奖励1：" + setnum);
        setnum = Totaltext.GetNume() + rewardnum;
        Totaltext.ChangeNum(setnum);
        UnityEngine.Debug.Log("额外奖励2：" + setnum);
        RewardMoney(rewardnum);

        // The scale is set to zero so the button hides after one use.
        gameObject.transform.localScale = Vector3.zero;
    }

}
