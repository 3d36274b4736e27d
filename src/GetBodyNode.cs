/*
 * Mission node for reaching a park area. Start shows the area and adds this node's transform to
 * the main or the other target list. The node completes once the area reports success, or at once
 * with autoConnect. Completion removes it from that list, plays the connect sound and asks the
 * game rule to change the back camera's far setting.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class GetBodyNode : MissionNode
{
    public ParkArea parkAre;
    public bool autoConnect = false;
    public bool isOther;

    private void Awake()
    {
        if (isOther)
        {
            // Areas for other targets are marked red on the minimap.
            parkAre.GetComponent<MiniMapPoint>().uiColor = Color.red;
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<bool>(autoConnect, "autoConnect");
        RegisterValue<bool>(isOther, "isOther");
    }
    public override void MissionInit()
    {
        base.MissionInit();
        parkAre.gameObject.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parkAre.gameObject.SetActive(true);
        if (isOther)
        {
            CarParkGameRule.single.ingameMission.othertarget.Add(transform);
        }
        else
        {
            CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        }
        if (autoConnect)
        {
            // With autoConnect, the area gets ParkOK with the user's car as if it had parked, and
            // no receiver is required. The area is then hidden and the node completes.
            parkAre.gameObject.SendMessage("ParkOK", CarParkGameRule.single.userCar.gameObject, SendMessageOptions.DontRequireReceiver);
            parkAre.gameObject.SetActive(false);
            MissionComplete();
        }
    }

    private void Update()
    {
        if (isActive && parkAre.succeed)
        {
            MissionComplete();
            parkAre.gameObject.SetActive(false);
        }
    }

    public override void MissionComplete()
    {
        if (isOther)
        {
            CarParkGameRule.single.ingameMission.othertarget.Remove(transform);
        }
        else
        {
            CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
        }
        MasterAudio.PlaySound("BodyConnect");
        CarParkGameRule.single.ChangeBackCameraFar();
        base.MissionComplete();
    }
}
