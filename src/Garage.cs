/*
 * Drives the garage screen. Awake loads the car records and subscribes to notifications.
 * FreashPage re-syncs the car, paint and wheel selectors to the shown car and posts refresh
 * notifications. Drag ends and item notifications go to TryOnPaint and TryOnWheel. These always
 * set the preview item, but they store it as the car's current item only when it is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

//车库：选车、换车漆和轮子
public class Garage : MonoBehaviour
{
    public List<GDECarData> cars;
    //当前展示的车
    public int nowCar;

    public BuyCarControl buyCarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelItemControl;

    void Awake()
    {
        // cars must be filled before Start, because Start and FreashPage index it with nowCar.
        cars = Main.Sington().GetAnyData<GDECarData>("Car");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
    }

    void Start()
    {
        buyCarControl.JumpTo(nowCar);
        FreashPage();
    }

    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public void FreashPage()
    {
        GDECarData car = GetNowCar();
        buyCarControl.freshData();
        paintItemControl.FreshView(true);
        // Each selector jumps to the index of the equipped item, matched by Key; FindIndex gives
        // -1 when the item is not in the list.
        paintItemControl.JumpTo(car.paint_list.FindIndex(p => p.Key == car.nowpaint.Key));
        wheelItemControl.FreshView(true);
        wheelItemControl.JumpTo(car.wheel_list.FindIndex(w => w.Key == car.nowwheel.Key));
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshButtonState");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
    }

    /// <summary>
    /// number is an index into cars, and the whole page is rebuilt for that car.
    /// </summary>
    public void BuyCarDragEnd(int number)
    {
        nowCar = number;
        FreashPage();
    }

    public void PaintDragEnd(int number)
    {
        TryOnPaint(GetNowCar().paint_list[number]);
    }

    public void WheelDragEnd(int number)
    {
        TryOnWheel(GetNowCar().wheel_list[number]);
    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender must be a CarItemsView; its _data is the item being tried on.
        TryOnPaint(((CarItemsView)note.sender)._data);
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        TryOnWheel(((CarItemsView)note.sender)._data);
    }

    //试装，已拥有的才保存到车的数据里
    void TryOnPaint(GDEItemData paint)
    {
        GetNowCar().temppaint = paint;
        if (paint.isunlcok)
        {
            GetNowCar().nowpaint = paint;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }

    void TryOnWheel(GDEItemData wheel)
    {
        GetNowCar().tempwheel = wheel;
        if (wheel.isunlcok)
        {
            GetNowCar().nowwheel = wheel;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }

    //首充奖励：解锁礼物车
    public void firstPurchaseReward()
    {
        for (int i = 0; i < cars.Count; i++)
        {
            // Unlocks every car whose buycarneedrealmoney is exactly "gift".
            if (cars[i].buycarneedrealmoney == "gift")
            {
                cars[i].isunlcok = true;
            }
        }
    }
}
