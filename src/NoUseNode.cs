/*
 * Mission node with no behavior of its own; it completes as soon as it starts.
 */
using UnityEngine;

public class NoUseNode : MissionNode
{
    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        MissionComplete();
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
