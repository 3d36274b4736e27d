/*
 * Mission node for a bus drop-off. Init hides the park area and shows or hides the bus station
 * according to haveBusStation. Start shows the area and adds this node to the main targets. When
 * the area succeeds, Update runs once: it passes this node to the parked object's BusRoadInfo to
 * start the walk, hides the area and disables itself. Completion plays the goodbye sound and shows
 * the station post again.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public class GetOffBusNode : MissionNode
{
    public ParkArea parkAre;
    public PeoplePositions peoplePositions;
    private BusRoadInfo info;
    private int nowindex = 0;
    public GameObject busStation;
    public GameObject busStationPost;
    public int peopleNumber = 1;
    public List<DancePeople> getOutList = new List<DancePeople>();
    public bool haveBusStation = true;
    public override void MissionInit()
    {
        base.MissionInit();
        parkAre.gameObject.SetActive(false);
        if (haveBusStation)
        {
            busStation.SetActive(true);
        }
        else
        {
            busStation.SetActive(false);
        }
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parkAre.gameObject.SetActive(true);
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
    }

    void ParkOK(GameObject obj)
    {
        if(busStationPost != null)
        {
            busStationPost.SetActive(false);
        }
        info = obj.GetComponent<BusRoadInfo>();
        info.StartWalk(this);
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<bool>(haveBusStation, "haveBusStation");
        RegisterValue<int>(peopleNumber, "peopleNumber");
    }
    /// <summary>
    /// DoOnce, together with disabling the component, limits the hand-off to one call even if
    /// succeed stays true.
    /// </summary>
    private bool DoOnce = true;
    private void Update()
    {
        if (isActive && parkAre.succeed && DoOnce)
        {
            DoOnce = false;
            ParkOK(parkAre.center.target.gameObject);
            parkAre.gameObject.SetActive(false);
            this.enabled = false;
        }
    }

    public override void MissionComplete()
    {
        MasterAudio.PlaySound("BusDriverGoodBye");
        if (busStationPost != null)
        {
            busStationPost.SetActive(true);
        }
        base.MissionComplete();
    }
}
