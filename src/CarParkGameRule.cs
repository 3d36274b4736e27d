/*
 * Runs a level. Start loads the current level's data, sets free or timed mode, gathers the mission
 * nodes under missionRoot and starts the root through a deferred Invoke. Update counts the timer
 * down, refreshes the people count and points the mission arrow at the nearest target. A
 * MissionComplete notification awards stars and money, saves progress and unlocks the next level.
 * A time out or CarDead ends in failure instead, and isOver lets only the first ending take
 * effect.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

//关卡规则: 读关卡数据, 开始任务树, 计时, 胜利和失败, 摄像机切换
public class CarParkGameRule : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances wake, the last one is what other scripts see.
    /// </summary>
    public static CarParkGameRule single;

    public InGameMission ingameMission;
    public RCCCarControllerV2 userCar;
    public CarParkUICtrl uiCtrl;
    public TruckUi truckUI;
    public BusRoadInfo busRoadInfo;
    public SmoothFollow followCamera;
    public MissionArrow missionArrow;
    //任务树的根节点
    public MissionNode missionRoot;

    public List<GetOnBusNode> getOnMissionList = new List<GetOnBusNode>();
    public List<GetOffBusNode> getOffMissionList = new List<GetOffBusNode>();
    public List<GetOnAndOffBusNode> getOnAndOffMissionList = new List<GetOnAndOffBusNode>();

    [Header("计时")]
    public float levelTime = 300f;
    /// <summary>
    /// Remaining seconds, refilled to levelTime in Start; its whole-second part becomes the time
    /// bonus on a win.
    /// </summary>
    public float time;
    public bool decreaseTime = true;

    [Header("奖励")]
    public int starReward = 100;
    public int personReward = 10;

    [Header("摄像机")]
    public string firstViewCamera = "FirstView";
    public string getOnBusCamera = "GetOnBus";
    public string backFarCamera = "CarBackFar";

    [Header("收音机")]
    public List<string> musicList = new List<string>();
    /// <summary>
    /// Index into musicList; -1 means the radio is off.
    /// </summary>
    public int nowMusic = -1;

    public bool isOver;
    /// <summary>
    /// Passed to GetNearestTarget every frame and switched by ChangeToLookOther and
    /// ChangeToLookMain.
    /// </summary>
    bool lookOther;
    /// <summary>
    /// Follow-camera setup name saved by ChangeGetOnBusCamera so that ResetCamera can return to it.
    /// </summary>
    string lastCamera;

    private void Awake()
    {
        single = this;
    }

    void Start()
    {
        GameDataEditor.GDEUserDataData userData = Main.Sington().GetUserData();
        ingameMission.InitData(Main.Sington().GetNowLevelData(userData.nowlevel));
        bool freeMode = ModeInfo.GetSington().IsInFreeMode();
        uiCtrl.SetMode(freeMode);
        uiCtrl.skipWalkingAnimationButton.onClick.AddListener(SkipAnimation);
        TimeManager.scale = 1;
        time = levelTime;
        // In free mode the countdown never runs, so a time out cannot happen there.
        decreaseTime = !freeMode;
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        if (missionRoot != null)
        {
            getOnMissionList.Clear();
            // Passing true includes inactive nodes as well.
            getOnMissionList.AddRange(missionRoot.GetComponentsInChildren<GetOnBusNode>(true));
            // Any GetOnAndOffBusNode returned as a GetOnBusNode is dropped here; it is kept in
            // getOnAndOffMissionList instead.
            getOnMissionList.RemoveAll(node => node is GetOnAndOffBusNode);
            getOffMissionList.Clear();
            getOffMissionList.AddRange(missionRoot.GetComponentsInChildren<GetOffBusNode>(true));
            getOnAndOffMissionList.Clear();
            getOnAndOffMissionList.AddRange(missionRoot.GetComponentsInChildren<GetOnAndOffBusNode>(true));
            //各节点在自己的 Start 里初始化, 之后再开始
            Invoke("StartMission", 0f);
        }
    }

    void StartMission()
    {
        missionRoot.MissionStart();
    }

    void Update()
    {
        if (decreaseTime && !isOver)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                // Clamped so the UI and the time bonus never see a negative value.
                time = 0;
                GameOver("TIME OUT");
            }
        }
        if (busRoadInfo != null)
        {
            uiCtrl.UpdatePeopleCountInfo(busRoadInfo.PeopleInfoStr);
        }
        if (missionArrow != null)
        {
            missionArrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, lookOther);
        }
    }

    #region 胜利和失败
    //最后的终点 (EndTriger) 发来的消息
    public void MissionComplete(NotificationCenter.Notification note)
    {
        // Ignores a second completion and any completion after a failure.
        if (isOver)
        {
            return;
        }
        isOver = true;
        CarControl = false;
        CompleteInGameMission(1);
        // Star 1 comes with finishing and star 3 with taking no hits; star 2 is not set here.
        if (ingameMission.totalHitTimes == 0)
        {
            CompleteInGameMission(3);
        }
        // Example: 2 stars at starReward 100 give 200, 87.6 s left gives 87, and 5 mission people
        // at personReward 10 give 50, so money rises by 337.
        int stars = (ingameMission.star1 ? 1 : 0) + (ingameMission.star2 ? 1 : 0) + (ingameMission.star3 ? 1 : 0);
        int starBonus = stars * starReward;
        int timeBonus = (int)time;
        int personBonus = busRoadInfo != null ? busRoadInfo.totalMissionPeopleCount * personReward : 0;
        //先打开胜利面板, 标签的子文字才找得到
        uiCtrl.OpenWin();
        uiCtrl.SetWinInfo(starBonus, timeBonus, "STARS," + stars, "TIME," + uiCtrl.GetTimeString(time), personBonus);

        GameDataEditor.GDEUserDataData userData = Main.Sington().GetUserData();
        userData.money += starBonus + timeBonus + personBonus;
        GameDataEditor.GDELevelDataData levelData = Main.Sington().GetNowLevelData(userData.nowlevel);
        // Keeps the best star count, so a worse replay never lowers it.
        levelData.nowStars = Mathf.Max(levelData.nowStars, stars);
        // When no data exists for nowlevel + 1, nothing is unlocked.
        GameDataEditor.GDELevelDataData nextLevel = Main.Sington().GetNowLevelData(userData.nowlevel + 1);
        if (nextLevel != null)
        {
            nextLevel.isunlcok = true;
        }
        RatemeLevelHandler.Instance.CompleteLevel(levelData.Key);
    }

    public void CompleteInGameMission(int missionIndex)
    {
        if (missionIndex == 1) ingameMission.star1 = true;
        if (missionIndex == 2) ingameMission.star2 = true;
        if (missionIndex == 3) ingameMission.star3 = true;
        // An index outside 1 to 3 sets no star but is still passed to OpenStar and SucceedInfo.
        ingameMission.OpenStar(missionIndex);
        uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(missionIndex), true);
    }

    public void CarDead()
    {
        GameOver("CRASH");
    }

    void GameOver(string info)
    {
        if (isOver)
        {
            return;
        }
        isOver = true;
        // Taking control away also hides every on-screen control object.
        CarControl = false;
        uiCtrl.ShowInfo(info);
        uiCtrl.OpenFail();
    }
    #endregion

    #region 时间和控制
    public void StopTime()
    {
        // Only pauses the countdown; ResetTime refills it and starts it again.
        decreaseTime = false;
    }

    public void ResetTime()
    {
        time = levelTime;
        decreaseTime = true;
    }

    public void Pause()
    {
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }

    public void Resume()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    /// <summary>
    /// The setter keeps the car's input flag and the visibility of every uiCtrl.ctrls object in
    /// step.
    /// </summary>
    public bool CarControl
    {
        get { return userCar.canControl; }
        set
        {
            userCar.canControl = value;
            for (int i = 0; i < uiCtrl.ctrls.Length; i++)
            {
                uiCtrl.ctrls[i].SetActive(value);
            }
        }
    }

    public void ToggleSkipButton(bool flag)
    {
        uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
    }

    //跳过上下车动画和放学动画
    public void SkipAnimation()
    {
        if (busRoadInfo != null)
        {
            busRoadInfo.SkipWalk();
        }
        if (FinishSchool.single != null)
        {
            FinishSchool.single.SkipAnimation();
        }
    }

    //下一首: 0 从第一首开始, 1 或 -1 换下一首, 最后一首之后关掉
    public string PlayNextMuisc(int step)
    {
        // Example: with three tracks and nowMusic at 2, a nonzero step gives 3, so the playlist
        // stops, nowMusic returns to -1 and an empty name comes back. Starting from -1, the next
        // step plays index 0.
        nowMusic = step == 0 ? 0 : nowMusic + 1;
        if (nowMusic >= musicList.Count)
        {
            nowMusic = -1;
            MasterAudio.StopPlaylist("PlaylistController");
            return string.Empty;
        }
        MasterAudio.StartPlaylist("PlaylistController", musicList[nowMusic]);
        return musicList[nowMusic];
    }
    #endregion

    #region 摄像机
    public bool IsInFirstView
    {
        get { return followCamera.nowFollowData.name == firstViewCamera; }
    }

    public void ChangeGetOnBusCamera()
    {
        // Saved before switching; until this runs, lastCamera is null.
        lastCamera = followCamera.nowFollowData.name;
        followCamera.ChangeCameraByNameWithFade(getOnBusCamera);
    }

    public void ResetCamera()
    {
        followCamera.ChangeCameraByNameWithFade(lastCamera);
    }

    public void ChangeBackCameraFar()
    {
        // Switches without a fade, unlike the get-on-bus change.
        followCamera.ChangeCameraByName(backFarCamera);
    }

    public void ChangeBackCameraAngle45()
    {
        // Both angle methods only set useAngel on the follow camera's CarBackCameraDeal.
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
    }

    public void ChangeBackCameraAngle0()
    {
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
    }

    //放学动画时关掉跟随摄像机, point 为空时恢复
    public void ToggleFinishSchoolAnimation(Transform point)
    {
        followCamera.gameObject.SetActive(point == null);
    }

    public void ChangeToLookOther()
    {
        lookOther = true;
        // The arrow turns red while lookOther is set and green when it is cleared.
        missionArrow.ChangeColor(Color.red);
    }

    public void ChangeToLookMain()
    {
        lookOther = false;
        missionArrow.ChangeColor(Color.green);
    }
    #endregion
}
