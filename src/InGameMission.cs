/*
 * Holds the per-level mission state that the trigger and mission-node scripts share: three mission
 * texts, counters the triggers update, and the main and other target lists that nodes add
 * themselves to. InitData takes the three texts from the level data. FailInfo and SucceedInfo turn
 * a 1-based task number into a display line. GetNearestTarget picks the closest entry of either
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameMission : MonoBehaviour
{
    public bool star1;
    public bool star2;
    public bool star3;
    public List<string> missionInfos;

    public float nowCarspeed;
    public float openLeftFlashTime;
    public float openRightFlashTime;
    public float doubleFlashKeepTime;
    public float swperKeepTime;
    public float firstCameraKeepTime;
    public float maxSpeedKeepTime;
    public bool isInCanNotHitTrigger;
    public int npcHitTimes;
    public int totalHitTimes;
    public float totalRunDistance;
    public float arrowCtrlKeeptime;
    public float wheelCtrlKeepTime;
    public float gravityCtrlKeepTime;
    public int parkFailTimes;
    public List<Transform> mainTarget = new List<Transform>();
    public List<Transform> othertarget = new List<Transform>();
    private GameDataEditor.GDELevelDataData levelData;
    private void Start()
    {
    }

    public void InitData(GameDataEditor.GDELevelDataData data)
    {
        levelData = data;
        // The list is rebuilt on every call, so indexes 0 to 2 always hold mission1 to mission3.
        missionInfos = new List<string>();
        missionInfos.Add(data.mission1);
        missionInfos.Add(data.mission2);
        missionInfos.Add(data.mission3);
    }

    public string FailInfo(int index)
    {
        // index is 1-based: FailInfo(3) gives "TASK3 " followed by missionInfos[2], and 0 or any
        // value above 3 throws.
        return "TASK" + index+" "+ missionInfos[index-1];
    }

    public string SucceedInfo(int index)
    {
        return "TASK" + index+ " " + missionInfos[index-1];
    }

    public void OpenStar(int index)
    {

    }

    public void CloseStar(int index)
    {

    }

    public void FreashStars()
    {
    }

    public void AddNpcHit()
    {
        // Hits count only while isInCanNotHitTrigger is set.
        if (isInCanNotHitTrigger == true)
        {
            npcHitTimes++;
        }
    }

    public void AddHit()
    {
        if (isInCanNotHitTrigger == true)
        {
            totalHitTimes++;
            // Only the first counted hit shows task 3 as failed; later hits only raise the count.
            if (totalHitTimes == 1)
            {
                CarParkGameRule.single.uiCtrl.ShowMissionInfo(FailInfo(3), false);
            }
        }
    }
    private Vector3 point1;
    private Vector3 point2;
    /// <summary>
    /// Measures distance on the horizontal plane: both y values are zeroed, so (0,5,0) and (3,0,4)
    /// are 5 apart.
    /// </summary>
    private float GetTwoTargetDistance(Transform target1, Transform target2)
    {
        point1 = target1.position; point2 = target2.position;
        point1.y = 0;point2.y = 0;
        return Vector3.Distance(point1, point2);
    }

    public Transform GetNearestTarget(Transform self, bool isother)
    {
        // Uses the other list when isother is true and the main list otherwise; an empty list
        // gives null.
        if(isother)
        {
            if (othertarget.Count == 0)
            {
                return null;
            }
            else if (othertarget.Count == 1)
            {
                return othertarget[0];
            }
            else
            {
                Transform mostSmall = othertarget[0];
                for (int i = 1; i < othertarget.Count; i++)
                {
                    // The strict greater-than keeps the earlier entry on ties, so the first of
                    // several equally close targets wins.
                    if (GetTwoTargetDistance(mostSmall, self) > GetTwoTargetDistance(othertarget[i], self))
                    {
                        mostSmall = othertarget[i];
                    }
                }
                return mostSmall;
            }
        }
        else
        {
            if (mainTarget.Count == 0)
            {
                return null;
            }
            else if (mainTarget.Count == 1)
            {
                return mainTarget[0];
            }
            else
            {
                Transform mostSmall = mainTarget[0];
                for (int i = 1; i < mainTarget.Count; i++)
                {
                    if (GetTwoTargetDistance(mostSmall, self) > GetTwoTargetDistance(mainTarget[i], self))
                    {
                        mostSmall = mainTarget[i];
                    }
                }
                return mostSmall;
            }
        }
    }
}
