/*
 * When started, asks the game rule to complete in-game mission number missionIndex, then finishes
 * itself in the same call.
 */
using UnityEngine;

public class CompleteOneMission : MissionNode {
    [Header("第几个任务")]
    public int missionIndex = 2;

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<int>(missionIndex,"missionIndex");
    }

    public override void MissionStart()
    {
        base.MissionStart();
        CarParkGameRule.single.CompleteInGameMission(missionIndex);
        MissionComplete();
    }
}
