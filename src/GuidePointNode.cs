/*
 * Mission node for a waypoint. Start shows the view object and adds this node to the main or the
 * other target list. The node completes when the object named ParkCube enters its trigger while
 * the node is active. Completion hides the view, runs the base completion and only then removes
 * the node from its list.
 */
using UnityEngine;

public class GuidePointNode : MissionNode {
    public GameObject view;
    public bool isOther;

    private void Awake()
    {
        if (isOther)
        {
            // Waypoints for other targets are tinted red both on the minimap and through the
            // material's _Color.
            view.GetComponent<MiniMapPoint>().uiColor = Color.red;
            view.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<bool>(isOther, "isOther");
    }
    public override void MissionInit()
    {
        base.MissionInit();
        view.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        view.SetActive(true);
        if (isOther)
        {
            CarParkGameRule.single.ingameMission.othertarget.Add(transform);
        }
        else
        {
            CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        }
    }
    
    public override void MissionComplete()
    {
        view.SetActive(false);
        base.MissionComplete();
        if (isOther)
        {
            CarParkGameRule.single.ingameMission.othertarget.Remove(transform);
        }
        else
        {
            CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isActive && other.gameObject.name == "ParkCube")
        {
            MissionComplete();
        }
    }

   
}
