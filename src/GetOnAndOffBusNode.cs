/*
 * Extends the bus boarding node with a count of passengers who get off, registered as extra data
 * under getOffPeopleNumber.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public class GetOnAndOffBusNode : GetOnBusNode
{
    public int getOffPeopleNumber = 1;
    public List<DancePeople> getOutList = new List<DancePeople>();
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<int>(getOffPeopleNumber, "getOffPeopleNumber");
    }
}
