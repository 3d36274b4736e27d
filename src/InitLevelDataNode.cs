/*
 * A mission node whose start plays the graduation cutscene and whose completion waits for that
 * cutscene to finish. MissionStart hides the UI, takes car control away and runs a black screen
 * effect. That effect is given a callback that starts FinishSchool's cutscene from this node's
 * position and one that calls FinishSchool.PlayEvent. FinishSchool later calls FinishEvent, which
 * restores control, resets time and completes the mission.
 */
using System.Collections.Generic;
using UnityEngine;
//实现一个动画，可以在外部进行，在完成动画之后返回
public class InitLevelDataNode : MissionNode
{
    [Header("使用的摄像机序列")]
    public int SchoolAnimationIndex = 0;
    public List<Vector3> upPosition = new List<Vector3>();

	public override void GetExData()
	{
		base.GetExData();

		this.RegisterValue<int>(SchoolAnimationIndex, "SchoolAnimationIndex");
	}
    //获得目前的位置
    [ContextMenu("获取点")]
    void GetPos()
    {

        // GetComponentsInChildren also returns this node's own Transform, which is skipped. The
        // list is appended to and never cleared, so running the menu item twice adds every point
        // again.
        var childs = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            if(childs[i] != transform)
            {
                upPosition.Add(childs[i].position);
            }
        }
    }
    public List<Vector3> GetRandomVector(int num)
    {
        List<Vector3> list = new List<Vector3>(upPosition);
        // Pads the list with random points around the node, up to ±1 on x and ±3 on z at its own
        // height. With 3 stored points and num 5, two random points are added. If num is not
        // larger than the stored count, all stored points are returned.
        while (num > list.Count)
        {
            list.Add(new Vector3(transform.position.x + UnityEngine.Random.Range(-1f,1f),transform.position.y, transform.position.z + UnityEngine.Random.Range(-3f, 3f)));
        }
        return list;

    }

    public void PlaySchoolAnim()
    {
		UITween.ShowTween("UIControl");
        CarParkGameRule.single.CarControl = false;
        // FinishSchool picks the camera point nearest to this node; FinishEvent is passed along as
        // the callback for the end of the cutscene.
        VelreNex.HintInfoManage.PlayBlackEffect(()=> {
            FinishSchool.single.PlayAnimation(this, FinishEvent);
        }, FinishSchool.single.PlayEvent);


    }

    public override void MissionInit()
    {
        base.MissionInit();
    }
    public override void MissionStart()
    {
        base.MissionStart();
        PlaySchoolAnim();
    }

    public void FinishEvent()
    {
        CarParkGameRule.single.CarControl = true;
        UITween.HideTween("UIControl");
        CarParkGameRule.single.ResetTime();
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
