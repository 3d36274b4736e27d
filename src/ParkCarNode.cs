/*
 * Mission node for parking at a service spot. Init hides the park area, picks the area's info bar
 * prefab from the service flags and sets how long parking must be held. Start shows the area and
 * adds this node to the main or the other targets. Update completes the node once the area reports
 * success while it is active. Completion removes the node from its list and hides the area.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ParkCarNode : MissionNode
{
    public ParkArea parckAre;
    public string parkInfoBar;
    public bool eat;
    public bool package;
    public bool gas;
    public bool rest;
    public bool police;
    public bool hosiptal;
    public bool isOther;
    public float keepTime = 1f;

    private void Awake()
    {
        if (isOther)
        {
            // Spots for other targets are marked red on the minimap.
            parckAre.GetComponent<MiniMapPoint>().uiColor = Color.red;
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<string>(parkInfoBar, "parkInfoBar");
        RegisterValue<bool>(eat, "eat");
        RegisterValue<bool>(package, "package");
        RegisterValue<bool>(gas, "gas");
        RegisterValue<bool>(rest, "rest");
        RegisterValue<bool>(police, "police");
        RegisterValue<bool>(hosiptal, "hosiptal");
        RegisterValue<float>(keepTime, "keepTime");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        parckAre.gameObject.SetActive(false);
        // The flags are checked in order and each match overwrites parkinfo, so when several are
        // set the last wins, with hosiptal last of all. With none set, parkinfo keeps its previous
        // value.
        if (eat)
        {
            parckAre.parkinfo = (GameObject)Resources.Load("LoadBar/EatInfo");
        }
        if (package)
        {
            parckAre.parkinfo = (GameObject)Resources.Load("LoadBar/PackageInfo");
        }
        if (gas)
        {
            parckAre.parkinfo = (GameObject)Resources.Load("LoadBar/GasInfo");
        }
        if (rest)
        {
            parckAre.parkinfo = (GameObject)Resources.Load("LoadBar/RestInfo");
        }
        if (police)
        {
            parckAre.parkinfo = (GameObject)Resources.Load("LoadBar/PoliceInfo");
        }
        if (hosiptal)
        {
            parckAre.parkinfo = (GameObject)Resources.Load("LoadBar/HospitalInfo");
        }
        // keepTime, 1 second by default, becomes the area's completeTime.
        parckAre.completeTime = keepTime;
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parckAre.gameObject.SetActive(true);
        if (isOther)
        {
            CarParkGameRule.single.ingameMission.othertarget.Add(transform);
        }
        else
        {
            CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        }
    }

    private void Update()
    {
        if (isActive && parckAre.succeed)
        {
            MissionComplete();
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
        parckAre.gameObject.SetActive(false);
        base.MissionComplete();
    }
}
