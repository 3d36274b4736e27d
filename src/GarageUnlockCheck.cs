/*
 * Polls the player's coins and the garage's current car every freshInterval seconds and lights
 * four hint objects: affordable paint, affordable wheels, an affordable upgrade (these three only
 * for an unlocked car), and any affordable locked car. FreshState does the work and restarts the
 * countdown that Update runs down, so each refresh schedules the next one.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class GarageUnlockCheck : MonoBehaviour
{
    public Garage targetGarage;

    public GameObject paintUnlockAvailable, tyreUnlockAvailable, upgradeAvailable, buyCarAvailable;

    public float freshInterval = 0.2f;
    /// <summary>
    /// Starts at 0, so the first Update already refreshes; a negative value stops the polling.
    /// </summary>
    public float freshLeftTime;

    public GDEUserDataData userData;
    public GDECarData preCarData;
    public int preCoinCount = -1;

    public void FreshState()
    {
        freshLeftTime = freshInterval;
        userData = Main.Sington().GetUserData();
        preCarData = targetGarage.GetNowCar();
        preCoinCount = userData.money;
        paintUnlockAvailable.SetActive(CheckItemUnlock(preCarData.paint_list, preCoinCount) && preCarData.isunlcok);
        tyreUnlockAvailable.SetActive(CheckItemUnlock(preCarData.wheel_list, preCoinCount) && preCarData.isunlcok);
        upgradeAvailable.SetActive(CheckUpgrade(preCarData, preCoinCount) && preCarData.isunlcok);
        buyCarAvailable.SetActive(CheckBuyCar(targetGarage.cars, preCoinCount));
    }

    public bool CheckUpgrade(GDECarData targetCar, int coinCount)
    {
        bool result = false;
        // Level 5 counts as the top level. Below it the coins must cover upDateMoney, e.g. 300
        // coins against 250 gives true.
        if (targetCar.nowLevel != 5)
        {
            if (coinCount >= targetCar.upDateMoney)
            {
                result = true;
            }
        }
        return result;
    }

    public bool CheckBuyCar(List<GDECarData> carList, int coinCount)
    {
        bool result = false;
        for (int i = 0; i < carList.Count; i++)
        {
            if (carList[i].isunlcok == false)
            {
                // Cars priced at 0 are skipped, so they never light the buy hint.
                if (carList[i].money > 0)
                {
                    if (coinCount >= carList[i].money)
                    {
                        result = true;
                    }
                }
            }
        }
        return result;
    }

    bool CheckItemUnlock(List<GDEItemData> itemList, int coinCount)
    {
        bool result = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].isunlcok == false)
            {
                // Unlike cars, items priced at 0 count as affordable.
                if (coinCount >= itemList[i].money)
                {
                    result = true;
                }
            }
        }
        return result;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (freshLeftTime >= 0)
        {
            freshLeftTime -= Time.deltaTime;
            if (freshLeftTime <= 0)
            {
                FreshState();
            }
        }
    }
}
