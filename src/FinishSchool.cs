/*
 * Runs the graduation cutscene. It spawns a batch of random dancers, places them at the student
 * points of one camera point, starts them walking with staggered delays, and then plays that
 * point's camera tween. A call to PlayAnimation stops game time, music and UI and records a
 * callback. PlayEvent is expected next and starts the camera tween. When the tween ends,
 * AnimationEnd undoes all of that, destroys the dancers and runs the stored callback. The shared
 * isPlay flag rejects overlapping runs, and nowPlayIndex says which camera point every later step
 * works on.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class FinishSchool : MonoBehaviour
{

    public static FinishSchool single;
    public PeoplePrefabLoader peopleload;
    public List<DancePeople> nowStudents = new List<DancePeople>();
    public List<FinishSchoolAnimationPoint> schoolPoints = new List<FinishSchoolAnimationPoint>();
    public float durationTime = 5;
    public float GetOndurationTime = 5;
    public float randomRotationValue = 10;
    public int animationStudentCount = 15;
    //是否正在播放
    public bool isPlay = false;
    bool isInit = false;

    public Action AnimationNode = null;
    public int nowPlayIndex = 0;
    private void Awake()
    {
        single = this;
    }
    void Start()
    {

    }
    /// <summary>
    /// Spawns animationStudentCount dancers only once per run; isInit is cleared in AnimationEnd
    /// after they are destroyed, so the next run spawns a fresh random set.
    /// </summary>
    public void InitLoadStudent()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        for (int i = 0; i < animationStudentCount; i++)
        {
            DancePeople people = Instantiate(peopleload.RandomDancePeoplePrefab());
            nowStudents.Add(people);
        }
    }
   public Vector3 RandomRotationAngle(Vector3 rota)
    {

        return new Vector3(rota.x, UnityEngine.Random.Range(rota.y-10, rota.y+10), rota.z);
    }
	//快速找到一个最近的摄像机点
    public void PlayAnimation(InitLevelDataNode data,Action posNode = null)
    {
        if (data != null)
        {
            if (schoolPoints.Count > 0)
            {
                // If data or schoolPoints is missing, nothing starts and the callback never fires.
                int mindex = -1;
                float mindis = float.MaxValue;
                Vector3 movecenter = Vector3.zero;
                for (int i = 0; i < schoolPoints.Count; i++)
                {
                    // Distance is measured on the ground plane only: an offset of (3, 5, 4) has y
                    // zeroed and gives 5, so height differences never affect which point wins.
                    movecenter = schoolPoints[i].transform.position - data.transform.position;
                    movecenter.y = 0;
                    if (movecenter.magnitude < mindis)
                    {
                        mindex = i;
                        mindis = movecenter.magnitude;
                    }
                }

                PlayAnimation(mindex, posNode);
            }
        }
    }

    //目标点不一样，但是播放的片段都是一样的
    public void PlayAnimation(int playindex,Action posNode = null)
    {
        // A second request while a cutscene runs is dropped, together with its callback.
        if (isPlay)
        {
            return;
        }
        isPlay = true;
        nowPlayIndex = playindex;
		CarParkGameRule.single.StopTime();
        MasterAudio.StopPlaylist("PlaylistController");
        //播放时停止
        AnimationNode = posNode;
        InitLoadStudent();
		CarParkGameRule.single.uiCtrl.HideGameUI();
        //摄像机始动
        schoolPoints[nowPlayIndex].targetCamera.enabled = true;
        CarParkGameRule.single.ToggleFinishSchoolAnimation(schoolPoints[nowPlayIndex].transform);
        schoolPoints[nowPlayIndex].ToggleLodSouceObject(true);

        // Copies the point list so that each student takes a distinct point, removed once used,
        // while the camera point's own list stays intact.
        List<Transform> posList = new List<Transform>();
        posList.AddRange(schoolPoints[nowPlayIndex].studentPosition);
        for (int i = 0; i < nowStudents.Count; i++)
        {
            Transform movepoint = null; 
            if (posList.Count > 0)
            {
                // Range(0, Count*100) % Count gives an evenly spread index: with 4 points, values
                // 0..399 map 100 times onto each of 0..3.
                movepoint = posList[UnityEngine.Random.Range(0, posList.Count * 100) % posList.Count];
                posList.Remove(movepoint);
            }

            nowStudents[i].transform.position = nowStudents[i].GetGroundPosition(movepoint.position);
            nowStudents[i].transform.rotation = movepoint.rotation;
            nowStudents[i].transform.Rotate(0, UnityEngine.Random.Range(-randomRotationValue, randomRotationValue), 0);

        }

        MasterAudio.PlaySound("FinishSound");

        for (int i = 0; i < nowStudents.Count; i++)
        {
            // The delay grows with the student's index. Student 0 gets an inner Range(0,0) of 0
            // and a delay in [0, 1.5]. Student 3 gets an inner int from 0 to 2 and a delay between
            // that and 4.5 seconds.
            float delayTime = UnityEngine.Random.Range(UnityEngine.Random.Range(0, i), i + 1.5f);
            DOVirtual.DelayedCall(delayTime, nowStudents[i].WalkToForward);
        }

        Debug.Log("播放走路动画  ==");
    }


    //实际播放动画
    public void PlayEvent()
    {

        MasterAudio.PlaySound("FinishSound2");
        // AnimationEnd is handed to the tween as its finish action, so cleanup and the stored
        // callback depend on this tween completing.
        schoolPoints[nowPlayIndex].cameraTween.Play(AnimationEnd);
		CarParkGameRule.single.ToggleSkipButton(true);
    }
    void AnimationEnd()
    {
        isPlay = false;
        schoolPoints[nowPlayIndex].targetCamera.enabled = false;
        schoolPoints[nowPlayIndex].cameraTween.enabled = false;
        schoolPoints[nowPlayIndex].ToggleLodSouceObject(false);
		CarParkGameRule.single.ToggleSkipButton(false);
        //销毁
        while (nowStudents.Count > 0)
        {
            Destroy(nowStudents[0].gameObject);
            nowStudents.Remove(nowStudents[0]);
        }
        isInit = false;
        
		CarParkGameRule.single.ToggleFinishSchoolAnimation(null) ;
		CarParkGameRule.single.uiCtrl.ShowGameUI();
        MasterAudio.StartPlaylist("PlaylistController","InGame");
        // The callback is kept across the run; for a mission node it is FinishEvent, which gives
        // control back and completes the mission.
        if (AnimationNode!=null)
        {
            
            AnimationNode();
        }
        
    }

    public void SkipAnimation()
    {
        if (!isPlay)
        {
            return;
        }
        // Calls End on the tween once for each entry in its animList that is still flagged
        // nowPlaying.
        if (schoolPoints[nowPlayIndex].cameraTween.GetAnimationState())
        {
            var camt = schoolPoints[nowPlayIndex].cameraTween;
            for (int i =0; i < camt.animList.Count; i++)
            {
                if (camt.animList[i].nowPlaying)
                {

                    camt.End();
                }
            }
        }

    }
    void CheckAnimationEnd()
    {
        
    }

}
