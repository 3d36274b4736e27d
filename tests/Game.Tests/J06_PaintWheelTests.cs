/*
 * Checks the garage's paint and wheel choice. A tapped item the car owns becomes nowpaint or
 * nowwheel, while a locked one only sets temppaint. The looping carousel maps its cells back to
 * items, and the choice reaches both the PartyBus materials and the car data read back from
 * storage. Each test starts with Host.Reset, builds the garage and runs a frame before reading
 * cells.
 */
using GameDataEditor;
using UnityEngine;
using Xunit;

public class J06_PaintWheelTests
{
    // The bus's PartyBus with its body and wheel materials, set before it wakes as in the scene.
    public static PartyBus Party(GameObject bus)
    {
        // Deactivating first holds back the PartyBus's Awake and OnEnable until both materials are
        // set; adding it to an active object would wake it with body and wheel still null.
        bus.SetActive(false);
        PartyBus party = bus.AddComponent<PartyBus>();
        party.body = new Material((Shader)null);
        party.wheel = new Material((Shader)null);
        bus.SetActive(true);
        return party;
    }

    [Fact]
    public void J06_AnOwnedPaintOrWheelIsKeptInTheCarsDataALockedOneOnlyTried()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        GDECarData car = garage.GetNowCar();
        // The third paint is made owned before its cell is tapped, while paint_list[1] stays
        // locked, so tapping that one later only tries it on.
        car.paint_list[2].isunlcok = true;
        CarItemsView[] paints = GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller);
        // The third cell shows the paint's swatch colour (1, 0.8, 0.1, 1).
        Assert.Equal(new Color(1, 0.8f, 0.1f, 1), paints[2].view.color);

        paints[2].OnClick();
        Assert.Equal("car1_paint3", car.nowpaint.Key);
        // paints[1] is locked, so temppaint moves to car1_paint2 while nowpaint keeps car1_paint3.
        paints[1].OnClick();
        Assert.Equal("car1_paint2", car.temppaint.Key);
        Assert.Equal("car1_paint3", car.nowpaint.Key);

        // a wheel cell tapped in the carousel is centred, then put on
        car.wheel_list[1].isunlcok = true;
        CarItemsView[] wheels = GarageScene.Cells<CarItemsView>(garage.wheelItemControl.scroller);
        // Six cells for the wheel carousel; the last of them, cell 5, ends up on car1_wheel2, the
        // wheel unlocked just above.
        Assert.Equal(6, wheels.Length);
        wheels[5].OnClick_Jump();
        // Right after the jump nowwheel is still the old wheel; it changes only once
        // Host.Run(0.3f) has let the centring finish.
        Assert.Equal("car1_wheel1", car.nowwheel.Key);
        Host.Run(0.3f);
        Assert.Equal("car1_wheel2", car.nowwheel.Key);

        // Reading car1 back from saved data shows both choices were stored, not only held in
        // memory.
        GDECarData saved = GarageScene.LoadAgain<GDECarData>("car1");
        Assert.Equal("car1_paint3", saved.nowpaint.Key);
        Assert.Equal("car1_wheel2", saved.nowwheel.Key);
    }

    [Fact]
    public void J06_TheEndlessCarouselMapsEveryCellBackToItsItem()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        garage.GetNowCar().paint_list[1].isunlcok = true;
        CarItemsView[] paints = GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller);
        // Nine cells over three paints: cell i shows paint i % 3, so cell 7 is paint 1 and holds
        // that very data object.
        Assert.Equal(9, paints.Length);
        for (int i = 0; i < paints.Length; i++)
        {
            Assert.Equal(i % 3, paints[i].number);
            Assert.Same(garage.GetNowCar().paint_list[i % 3], paints[i]._data);
        }

        // a tap on a cell jumps to it and tries its paint on
        paints[1].OnClick_Jump();
        Host.Run(0.3f);
        Assert.Equal("car1_paint2", garage.GetNowCar().nowpaint.Key);
    }

    [Fact]
    public void J06_ThePartyBusWearsTheChosenPaintAndWheelAndTheCarsHandling()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        RCCCarControllerV2 controller = new GameObject("car1").AddComponent<RCCCarControllerV2>();
        PartyBus party = Party(controller.gameObject);
        Host.Frame();
        // Before any choice the bus shows the car's current paint and wheel textures and takes
        // steer angle 30 and max speed 60.
        Assert.Equal("car1_red", party.body.GetTexture("_MainTex").name);
        Assert.Equal("wheel1", party.wheel.GetTexture("_MainTex").name);
        Assert.Equal(30f, controller.steerAngle);
        Assert.Equal(60f, controller.maxspeed);

        garage.GetNowCar().paint_list[2].isunlcok = true;
        garage.GetNowCar().wheel_list[1].isunlcok = true;
        GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller)[2].OnClick();
        // WheelDragEnd(1) chooses wheel index 1, as a carousel drag that stops there would.
        garage.WheelDragEnd(1);
        Assert.Equal("car1_yellow", party.body.GetTexture("_MainTex").name);
        Assert.Equal("wheel2", party.wheel.GetTexture("_MainTex").name);
        // a locked paint is only tried on: the bus keeps the owned one
        GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller)[1].OnClick();
        Assert.Equal("car1_yellow", party.body.GetTexture("_MainTex").name);
    }
}
