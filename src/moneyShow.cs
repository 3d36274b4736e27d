/*
 * Coin label that reads Main.Sington().GetUserData().money when enabled and again every half
 * second, passing each value to FreashCoins so changes animate.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Mony显示
/// </summary>
public class moneyShow : NumberShowWithAnim
{

    public enum moneyType
    {
        money,

    }

    public moneyType _moneyType = moneyType.money;


    public override void OnEnable()
    {
        base.OnEnable();



    }


    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override IEnumerator DoUpdate()
    {
        FreashCoins(Main.Sington().GetUserData().money);
        // The loop ends only when OnDisable stops the coroutine.
        while (true)
        {
            // When TimeManager.scale is 0, a real-time wait replaces WaitForSeconds, which follows
            // Time.timeScale.
            if (TimeManager.scale == 0)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }



            FreashCoins(Main.Sington().GetUserData().money);

        }
    }
}
