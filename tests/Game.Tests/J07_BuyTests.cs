/*
 * Covers unlocking with coins or a watched ad in three places: the garage's item cells with their
 * InfoWindowsCtrl dialog, the older ItemListCtrl with its NewUnlockItem panel, and the
 * GarageUnlockCheck hints. The asserted figures show the user starting with 1000 coins and paint 2
 * priced at 500. Each purchase test checks both the live state and what LoadAgain reads back, so a
 * purchase left unsaved fails, and so does a refused one that is saved.
 */
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J07_BuyTests
{
    /// <summary>
    /// Reads the cells again on each call instead of keeping one array across taps.
    /// </summary>
    static CarItemsView[] Paints(Garage garage)
    {
        return GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller);
    }

    [Fact]
    public void J07_EnoughCoinsBuyThePaintTooFewOfferTheShop()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        GDEUserDataData user = Main.Sington().GetUserData();

        // Tapping locked paint_list[1] opens the buy dialog with its 500 price.
        Paints(garage)[1].OnClick();
        InfoWindowsCtrl dialog = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("500", dialog.itembuyText.text);
        View.Tap(dialog, "Body/Buy");
        // 1000 - 500 leaves 500; the lock icon hides and the bought paint is put on at once.
        Assert.Equal(500, user.money);
        Assert.False(Paints(garage)[1].lockObj.activeSelf);
        Assert.Equal("car1_paint2", garage.GetNowCar().nowpaint.Key);

        Paints(garage)[2].OnClick();
        // Frames are run around the tap so each dialog is looked up after the previous one has
        // been handled.
        Host.Frame();
        View.Tap(Object.FindObjectOfType<InfoWindowsCtrl>(), "Body/Buy");
        Host.Frame();
        dialog = Object.FindObjectOfType<InfoWindowsCtrl>();
        // 500 coins are too few for paint 3, so a second dialog offers the shop; Yes pushes the
        // shop panel and leaves both the coins and the lock untouched.
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", dialog.info.text);
        View.Tap(dialog, "Body/Yes");
        Assert.Equal(WidgetName.ShopPanle, WidgetManager.Instance.GetTopWidget().Id);
        Assert.Equal(500, user.money);
        Assert.True(Paints(garage)[2].lockObj.activeSelf);

        // Saved state: paint 2 is unlocked, paint 3 is still locked and the stored user has 500.
        Assert.True(GarageScene.LoadAgain<GDEItemData>("car1_paint2").isunlcok);
        Assert.False(GarageScene.LoadAgain<GDEItemData>("car1_paint3").isunlcok);
        Assert.Equal(500, Main.Sington().GetAnyData<GDEUserDataData>("UserData")[0].money);
    }

    [Fact]
    public void J07_AWatchedAdUnlocksTheWheelWithoutCoins()
    {
        Host.Reset();
        AdsLayer.Fresh();
        Garage garage = GarageScene.Build();
        Host.Frame();
        CarItemsView wheel = GarageScene.Cells<CarItemsView>(garage.wheelItemControl.scroller)[1];

        wheel.OnClick();
        // The wheel's dialog gets 0.2 to appear before Watch is tapped.
        Host.Run(0.2f);
        View.Tap(Object.FindObjectOfType<InfoWindowsCtrl>(), "Body/Watch");
        // The unlock lands a frame after the tap, so the lock still shows straight after it.
        Assert.True(wheel.lockObj.activeSelf);
        Host.Frame();
        Assert.False(wheel.lockObj.activeSelf);
        Assert.Equal("car1_wheel2", garage.GetNowCar().nowwheel.Key);
        // Money stays at 1000 because the ad, not coins, paid for the wheel.
        Assert.Equal(1000, Main.Sington().GetUserData().money);
    }

    // The older item list as a page holds it: the list, its item template and the unlock buttons.
    static ItemListCtrl ItemList(NewUnlockItem unlock)
    {
        ItemListCtrl list = GarageScene.Make<ItemListCtrl>("ItemList");
        list.plane = GarageScene.Make<RectTransform>("Plane", list);
        ItemBuyButton item = GarageScene.Make<ItemBuyButton>("Item", list);
        item.gameObject.AddComponent<RectTransform>();
        item.SelectImage = GarageScene.Make<Image>("Select", item);
        item.paintColor = GarageScene.Make<Image>("Color", item);
        item.button = GarageScene.Make<Image>("Button", item);
        item.carlock = GarageScene.Make<Image>("Lock", item);
        item.needmoney = GarageScene.Make<Text>("Money", item);
        item.type = ItemBuyButton.ItemType.paint;
        item.buyUnlcokButton = unlock;
        // CreatList fills list.itemlist from this template object.
        list.copyobj = item.gameObject;
        return list;
    }

    [Fact]
    public void J07_TheItemListBuysWithEnoughCoinsAndOffersTheShopOtherwise()
    {
        Host.Reset();
        GarageScene.Make<RectTransform>("FWindow");
        NewUnlockItem unlock = GarageScene.Make<NewUnlockItem>("Unlock");
        unlock.MoneyText = GarageScene.Make<Text>("Money", unlock);
        unlock.watchbutton = GarageScene.Make<RewardWatchAdButtonItem>("Watch", unlock);
        ItemListCtrl list = ItemList(unlock);
        Host.Frame();
        GDEUserDataData user = Main.Sington().GetUserData();
        // Fills the list from the first car's paints; selecting an item and BuyItem then both go
        // through the shared unlock panel.
        list.CreatList(Main.Sington().GetAnyData<GDECarData>("Car")[0].paint_list);

        list.itemlist[1].OnClick();
        // Clicking selects the item and loads its 500 price into the unlock panel.
        Assert.True(list.itemlist[1].SelectImage.enabled);
        Assert.Equal("500", unlock.MoneyText.text);
        unlock.BuyItem();
        Assert.Equal(500, user.money);
        Assert.False(list.itemlist[1].carlock.gameObject.activeSelf);

        // With only 100 coins paint 3 can't be bought: BuyItem opens a dialog whose messFunction
        // is GoShop and spends nothing.
        user.money = 100;
        list.itemlist[2].OnClick();
        unlock.BuyItem();
        InfoWindowsCtrl dialog = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("GoShop", dialog.messFunction);
        Assert.Equal(100, user.money);
        Assert.True(list.itemlist[2].carlock.gameObject.activeSelf);
        Assert.True(GarageScene.LoadAgain<GDEItemData>("car1_paint2").isunlcok);
        Assert.False(GarageScene.LoadAgain<GDEItemData>("car1_paint3").isunlcok);
    }

    [Fact]
    public void J07_TheBuyCarHintShowsOnlyWhileALockedCarIsAffordable()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        GarageUnlockCheck check = GarageScene.Make<GarageUnlockCheck>("UnlockCheck");
        check.targetGarage = garage;
        check.paintUnlockAvailable = new GameObject("PaintHint");
        check.tyreUnlockAvailable = new GameObject("TyreHint");
        check.upgradeAvailable = new GameObject("UpgradeHint");
        check.buyCarAvailable = new GameObject("BuyCarHint");
        Host.Frame();
        // At start the paint hint shows, since 1000 coins cover a 500 paint.
        Assert.True(check.paintUnlockAvailable.activeSelf);
        Assert.False(check.buyCarAvailable.activeSelf, "the gift car has no price");

        // With 5000 coins the locked car at cars[1] becomes affordable. The hint updates only
        // after time has run, and it hides again once that car is owned.
        Main.Sington().GetUserData().money = 5000;
        Host.Run(0.3f);
        Assert.True(check.buyCarAvailable.activeSelf);
        garage.cars[1].isunlcok = true;
        Host.Run(0.3f);
        Assert.False(check.buyCarAvailable.activeSelf);
    }
}
