/*
 * Checks a ParkCarNode's timed stay and a DoorTrigger's car count by sending trigger messages by
 * hand to the park box and the door. The parking test follows one node from activation, through a
 * failed early exit and a stay stalled by touching a side line, to a full stay that completes it
 * and activates the next guide node.
 */
using UnityEngine;
using Xunit;

public class J24_ParkingTests
{
    [Fact]
    public void J24_StayingInTheBoxForItsTimeCompletesTheParkNodeLeavingEarlyDoesNot()
    {
        Host.Reset();
        InGame.Build();
        ParkCarNode park = InGame.Node<ParkCarNode>("Park");
        // ParkBox loads the RestInfo prefab, and with gas set the node is expected to show GasInfo
        // instead.
        park.parckAre = J23_PassengerTests.ParkBox(park.transform);
        park.gas = true;
        park.keepTime = 3f;
        GuidePointNode next = InGame.Guide("Next");
        Host.Run(0.1f);
        Assert.True(park.parckAre.gameObject.activeSelf);
        Assert.Equal("GasInfo", park.parckAre.parkinfo.name);

        ParkTriger center = park.parckAre.center;
        center.SendMessage("OnTriggerEnter", InGame.ParkCube);
        Host.Run(2f);
        ParkInfo bar = Object.FindObjectOfType<ParkInfo>();
        // Two of the 3 second keepTime give a fill of 2/3, about 0.67, hence the range 0.6 to 0.7.
        Assert.InRange(bar.bar.fillAmount, 0.6f, 0.7f);
        center.SendMessage("OnTriggerExit", InGame.ParkCube);
        Host.Run(0.5f);
        Assert.False(park.parckAre.succeed);
        Assert.Null(Object.FindObjectOfType<ParkInfo>());
        // Leaving early removes the bar and counts one failed park.
        Assert.Equal(1, InGame.Rule.ingameMission.parkFailTimes);

        // Back in, but touching a side line: the time does not run.
        center.SendMessage("OnTriggerEnter", InGame.ParkCube);
        park.parckAre.Sides[2].SendMessage("OnTriggerEnter", InGame.ParkCube);
        Host.Run(4f);
        Assert.False(park.parckAre.succeed);
        park.parckAre.Sides[2].SendMessage("OnTriggerExit", InGame.ParkCube);
        // After the side is left the full 3 must run again. 2.5 falls short, while 2.5 plus 0.6 is
        // 3.1 and completes, so time before or during the side touch does not count.
        Host.Run(2.5f);
        Assert.False(park.parckAre.succeed);
        Host.Run(0.6f);
        Assert.Equal("Park--Done", park.name);
        Assert.False(park.parckAre.gameObject.activeSelf);
        Assert.True(next.isActive);
        // A finished node is dropped from the mission's main targets.
        Assert.DoesNotContain(park.transform, InGame.Rule.ingameMission.mainTarget);
    }

    [Fact]
    public void J24_TheDoorStaysOpenWhileASecondCarIsStillInIt()
    {
        Host.Reset();
        InGame.Build();
        DoorTrigger door = InGame.Add<DoorTrigger>("Door");
        door.targetLayerName = "Vehicle";
        // Empty tween arrays give opening and closing nothing to animate.
        door.openDoorTweens = new UITween[0];
        door.closeDoorTweens = new UITween[0];
        InGame.Rule.userCar.gameObject.layer = LayerMask.NameToLayer("Vehicle");
        Collider other = InGame.Add<BoxCollider>("OtherCar");
        other.gameObject.AddComponent<Rigidbody>();
        other.gameObject.layer = LayerMask.NameToLayer("Vehicle");
        door.SendMessage("OnTriggerEnter", InGame.Body);
        // The bus and a second Vehicle-layer body are both inside. The door must stay open until
        // the last of the two has left.
        door.SendMessage("OnTriggerEnter", other);
        door.SendMessage("OnTriggerExit", InGame.Body);
        Assert.True(door.inOpenFlag);
        door.SendMessage("OnTriggerExit", other);
        Assert.False(door.inOpenFlag);
    }
}
