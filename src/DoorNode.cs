/*
 * On start, shows the Door UI tween and plays the opening sound when isOpen is set, or hides the
 * tween otherwise, then completes in the same call.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class DoorNode : MissionNode {
    public bool isOpen = true;
    public override void MissionInit()
    {
        base.MissionInit();
    }
    public override void MissionStart()
    {
        base.MissionStart();
        if (isOpen == true)
        {
            UITween.ShowTween("Door");
            MasterAudio.PlaySound("Door_Open");
        }
        else
        {
            UITween.HideTween("Door");
        }
        MissionComplete();
    }

    public override void MissionComplete()
    {
        base.MissionComplete();

    }
}
