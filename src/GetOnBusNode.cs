/*
 * Station step of a mission: at init it spawns waitPeopleCount random DancePeople prefabs at
 * random spots from peoplePositions, keeps them in getInList and hides the park area. MissionStart
 * shows the park area and adds this transform to the game rule's main targets. Once the node is
 * active and the park area reports success, Update passes this node to the BusRoadInfo on the park
 * target so the waiting people start walking, then hides the area again.
 */
using System.Collections.Generic;
using UnityEngine;

//车站: waitPeopleCount 个乘客在 peoplePositions 等车, 停好车后上车
public class GetOnBusNode : MissionNode
{
    public ParkArea parkAre;
    public PeoplePositions peoplePositions;
    public int waitPeopleCount = 1;
    public List<DancePeople> getInList = new List<DancePeople>();

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<int>(waitPeopleCount, "waitPeopleCount");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        parkAre.gameObject.SetActive(false);
        for (int i = 0; i < waitPeopleCount; i++)
        {
            DancePeople people = Instantiate(PeoplePrefabLoader.GetSington().RandomDancePeoplePrefab());
            Transform position = peoplePositions.RandomGetInPosition();
            people.transform.position = people.GetGroundPosition(position.position);
            people.transform.rotation = position.rotation;
            getInList.Add(people);
        }
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parkAre.gameObject.SetActive(true);
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
    }

    private bool DoOnce = true;
    private void Update()
    {
        // DoOnce limits StartWalk to a single call, even if succeed is still set on later frames.
        if (isActive && parkAre.succeed && DoOnce)
        {
            DoOnce = false;
            parkAre.center.target.GetComponent<BusRoadInfo>().StartWalk(this);
            parkAre.gameObject.SetActive(false);
        }
    }
}
