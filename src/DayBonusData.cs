/*
 * Copies each day's icon, amounts and title from datDatas into the CoinItem slots of a
 * DailyBonusControl; it runs from the inspector context menu, and Start finds a control in the
 * scene when none is assigned.
 */
using System;
using UnityEngine;

public class DayBonusData : MonoBehaviour
{

    [Serializable]
    public class dayData
    {
        public Sprite moneyicon;
        public int money;
        public int aDMoney;
        public string dayname = "DAY1";
    }

    public DailyBonusControl dailyBonusControl;

    public dayData[] datDatas;

    // Use this for initialization
    void Start()
    {
        if(dailyBonusControl == null)
        {
            dailyBonusControl = FindObjectOfType<DailyBonusControl>();
        }
    }

    [ContextMenu("FreshData")]
    public void FreshData()
    {
        for (int i = 0; i < dailyBonusControl.dayList.Count; i++)
        {

            // Every slot must be a CoinItem or the cast throws, and datDatas needs at least as
            // many entries as dayList.
            CoinItem coinitem = (CoinItem)dailyBonusControl.dayList[i];
            coinitem.icon.sprite = datDatas[i].moneyicon;
            coinitem.icon.SetNativeSize();
            coinitem.nomalReward.text = "+" + datDatas[i].money;
            coinitem.ADReward.text = "+" + datDatas[i].aDMoney;
            coinitem.dayText.text = datDatas[i].dayname;
          
        }

    }

}
