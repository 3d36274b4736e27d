/*
 * Drives the bus through its on-screen controls and collision handler, then reads back speed,
 * position, lights and cockpit texts. Cockpit needs the rule's userCar, so it runs after
 * InGame.Build. Control then finds widgets under the TruckUi by path. The control scheme comes
 * from the CtrlType preference, which is set before Build.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J25_DrivingTests
{
    // The bus's CarMachineCtrl with the lights, dials and cockpit texts it drives.
    static CarMachineCtrl Cockpit()
    {
        CarMachineCtrl car = InGame.Rule.userCar.gameObject.AddComponent<CarMachineCtrl>();
        Transform t = car.transform;
        // Fields are set by name through reflection. Type.GetField(string) finds public fields
        // only; a name with no such field gives null, and SetValue then throws.
        foreach (string n in new[] { "leftBackLight", "rightBackLight", "backRunLight", "breakLight", "nearLight", "farLight" })
            typeof(CarMachineCtrl).GetField(n).SetValue(car, InGame.Add<Transform>(n, t).gameObject);
        foreach (string n in new[] { "nearUiLight", "farUiLight", "noLightUi", "leftFlashUiLight", "rightFlashUiLight" })
            typeof(CarMachineCtrl).GetField(n).SetValue(car, InGame.Add<Image>(n, t));
        foreach (string n in new[] { "steeringWheel", "insideSpeedArrow", "insideRpmArrow", "insideWaterArrow" })
            typeof(CarMachineCtrl).GetField(n).SetValue(car, InGame.Add<Transform>(n, t));
        car.dirText = InGame.Add<Text>("dirText", t);
        car.speedText = InGame.Add<Text>("speedText", t);
        car.radioui = InGame.Add<CarInsideRadio>("Radio", t);
        return car;
    }

    static T Control<T>(string name) where T : Component
    {
        // Transform.Find accepts a slash path, so names like Buttons/Right reach nested children.
        return Object.FindObjectOfType<TruckUi>().transform.Find(name).GetComponent<T>();
    }

    [Fact]
    public void J25_WithTheButtonSchemeTheButtonsSteerAndThrottleTheBus()
    {
        Host.Reset();
        // CtrlType 0 picks the button scheme: the Buttons group shows and the Wheel group does
        // not.
        PlayerPrefs.SetInt("CtrlType", 0);
        CarParkGameRule rule = InGame.Build();
        CarMachineCtrl car = Cockpit();
        Host.Run(0.2f);
        Assert.True(Control<Transform>("Buttons").gameObject.activeSelf);
        Assert.False(Control<Transform>("Wheel").gameObject.activeSelf);

        // Widgets are pressed directly through OnPointerDown, with null event data.
        Control<DpadAxis>("Gas").OnPointerDown(null);
        Control<DpadAxis>("Buttons/Right").OnPointerDown(null);
        Host.Run(2f);
        Assert.InRange(rule.userCar.speed, 30f, 50f);
        Assert.True(rule.userCar.transform.position.z > 5f && rule.userCar.transform.eulerAngles.y > 10f);
        // The speed text is speed times 1.5, truncated to int, plus km/h. A speed of 40 reads
        // 60km/h.
        Assert.Equal((int)(rule.userCar.speed * 1.5f) + "km/h", car.speedText.text);
        // Steering right turns the wheel to a positive local z angle.
        Assert.True(car.steeringWheel.localEulerAngles.z > 0f);

        Control<DpadAxis>("Gas").OnPointerUp(null);
        Control<DpadAxis>("Buttons/Right").OnPointerUp(null);
        Control<DpadAxis>("Brake").OnPointerDown(null);
        Host.Frame();
        // The brake light is on one frame after the brake is pressed, and 2 of braking bring the
        // speed to 0.
        Assert.True(car.breakLight.activeSelf);
        Host.Run(2f);
        Assert.Equal(0f, rule.userCar.speed);

        // R gear: the gas pedal drives backwards and the reversing light is on.
        Control<DpadAxis>("Brake").OnPointerUp(null);
        // Dir switches the gear. With gas pressed, the bus must move more than 1 unit against its
        // forward direction within 1.
        Control<DirCtrl>("Dir").OnDown();
        Control<DpadAxis>("Gas").OnPointerDown(null);
        Vector3 before = rule.userCar.transform.position;
        Host.Run(1f);
        Assert.Equal("R", car.dirText.text);
        Assert.True(car.backRunLight.activeSelf);
        Assert.True(Vector3.Dot(rule.userCar.transform.position - before, rule.userCar.transform.forward) < -1f);

        // While boarding the rule takes the control away: the pressed gas does nothing.
        float speed = rule.userCar.speed;
        // CarControl false must cut the input while the gas stays held, so the speed falls over 3.
        rule.CarControl = false;
        Host.Run(3f);
        Assert.True(rule.userCar.speed < speed);
    }

    [Fact]
    public void J25_ACollisionCountsAHitOnlyInsideACanNotHitTrigger()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        Cockpit();
        CanNotHitTrigger zone = InGame.Add<CanNotHitTrigger>("NoHitZone");
        Collider wall = InGame.Add<BoxCollider>("Wall");
        Host.Run(0.2f);
        // The counted hit and the uncounted one differ only in the vector passed to Collision, z 8
        // against z 2. Both use the same contact normal along -z.
        Collision hit = new Collision(wall, new Vector3(0, 0, 8), new ContactPoint(Vector3.zero, -Vector3.forward));
        rule.userCar.SendMessage("OnCollisionEnter", hit);
        // Outside the zone even the z 8 hit is not counted.
        Assert.Equal(0, rule.ingameMission.totalHitTimes);
        zone.SendMessage("OnTriggerEnter", InGame.ParkCube);
        rule.userCar.SendMessage("OnCollisionEnter", new Collision(wall, new Vector3(0, 0, 2), new ContactPoint(Vector3.zero, -Vector3.forward)));
        Assert.Equal(0, rule.ingameMission.totalHitTimes);
        rule.userCar.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(1, rule.ingameMission.totalHitTimes);
        // Task 3 (no hits) shows failed on the mission bar, once.
        Assert.Equal(rule.ingameMission.FailInfo(3), rule.uiCtrl.missionInfoUI.infoText.text);
        Assert.True(rule.uiCtrl.missionInfoUI.FailImage.enabled && !rule.uiCtrl.missionInfoUI.SuccessImage.enabled);
        rule.userCar.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(2, rule.ingameMission.totalHitTimes);
        // The second hit raises the count but queues no second mission message.
        Assert.Empty(rule.uiCtrl.missionInfoUI.infoList);
        zone.SendMessage("OnTriggerExit", InGame.ParkCube);
        rule.userCar.SendMessage("OnCollisionEnter", hit);
        // After the bus leaves the zone, hits are ignored again.
        Assert.Equal(2, rule.ingameMission.totalHitTimes);
    }

    [Fact]
    public void J25_WithTiltChosenADeviceTiltSteersTheBus()
    {
        Host.Reset();
        // Tilt is chosen by its enum value, set before Build like the button scheme.
        PlayerPrefs.SetInt("CtrlType", (int)CtrlChoose.CtrlType.Tilt);
        CarParkGameRule rule = InGame.Build();
        Cockpit();
        Host.Run(0.2f);
        Assert.True(Control<Transform>("Tilt").gameObject.activeSelf);
        // An acceleration x of -0.6 tilts the device to the left.
        Host.Acceleration = new Vector3(-0.6f, 0f, 0f);
        Control<DpadAxis>("Gas").OnPointerDown(null);
        Host.Run(2f);
        // tilted to the left, the bus turns left
        Assert.True(rule.userCar.transform.position.z > 5f);
        // eulerAngles reports yaw from 0 to 360, so a left turn of 10 to 90 degrees reads as 350
        // down to 270.
        Assert.InRange(rule.userCar.transform.eulerAngles.y, 270f, 350f);
    }

    [Fact]
    public void J25_TheBusParkedAtTheTrailerTakesItOnItsJoint()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        PartyBus party = J06_PaintWheelTests.Party(rule.userCar.gameObject);
        Transform connect = InGame.Add<Transform>("Connect", rule.userCar.transform);
        // The coupling point sits 4 behind and 1 above the bus's origin.
        connect.localPosition = new Vector3(0, 1, -4);
        GetBodyNode node = InGame.Node<GetBodyNode>("GetBody");
        node.parkAre = J23_PassengerTests.ParkBox(node.transform);
        ConnectBodyToTruck connector = node.parkAre.gameObject.AddComponent<ConnectBodyToTruck>();
        Rigidbody trailer = InGame.Add<Rigidbody>("Trailer");
        // The trailer starts kinematic, and coupling must turn it back into a physics body.
        trailer.isKinematic = true;
        CharacterJoint joint = trailer.gameObject.AddComponent<CharacterJoint>();
        connector.body = trailer.gameObject;
        Host.Run(0.1f);

        node.parkAre.center.SendMessage("OnTriggerEnter", InGame.ParkCube);
        Host.Run(2.5f);
        // After 2.5 in the box, the trailer must sit on Connect's world position with its joint
        // attached to the bus's Rigidbody.
        Assert.Equal(connect.position, trailer.transform.position);
        Assert.Same(rule.userCar.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Same(trailer.gameObject, party.nowConnetBody);
        Assert.False(trailer.isKinematic);
        Assert.Equal("GetBody--Done", node.name);
    }
}
