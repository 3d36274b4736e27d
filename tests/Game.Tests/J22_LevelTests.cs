/*
 * Builds the ingame scene in code through InGame and plays levels against it: mission order,
 * winning, failing in a dead zone or on the clock, saving node data, reading floats in another
 * culture, and the ad bonus on the win panel. InGame keeps the rule, the mission root and the
 * bus's two colliders in static fields; Build must run first, as Node and Guide hang their objects
 * under Root. Tests drive the nodes by SendMessage with ParkCube or Body and read results from UI
 * texts, node names and Main's data.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the ingame scene holds, built in code: the rule with its UI, the bus, the follow camera,
// and the level's mission tree under Level/Root.
static class InGame
{
    /// <summary>
    /// Set anew by each Build call.
    /// </summary>
    public static CarParkGameRule Rule;
    public static Transform Root;
    public static Collider ParkCube, Body;

    /// <summary>
    /// Objects for UI types get a RectTransform at creation, and SetParent with false keeps local
    /// values. An existing T on the new object, such as its Transform, is returned instead of
    /// adding a second one.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = typeof(Graphic).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(CarParkUICtrl) || typeof(T) == typeof(MissionInfoUI)
            ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// This is a label with a Value child; the win panel's time is read from that child.
    /// </summary>
    static Text LabelWithChild(string name, Transform parent)
    {
        Text text = Add<Text>(name, parent);
        Add<Text>("Value", text.transform);
        return text;
    }

    public static CarParkGameRule Build(int level = 1)
    {
        Main.Sington().GetUserData().nowlevel = level;
        CarParkUICtrl ui = Add<CarParkUICtrl>("UI");
        Transform u = ui.transform;
        ui.missionInfoUI = Add<MissionInfoUI>("MissionInfo", u);
        ui.missionInfoUI.SuccessImage = Add<Image>("Success", ui.missionInfoUI.transform);
        ui.missionInfoUI.FailImage = Add<Image>("Fail", ui.missionInfoUI.transform);
        ui.missionInfoUI.infoText = Add<Text>("Info", ui.missionInfoUI.transform);
        ui.gameTimeText = Add<Text>("Time", u);
        ui.infoText = Add<Text>("InfoText", u);
        ui.OverInfo = Add<Text>("OverInfo", u);
        ui.peopleCountText = Add<Text>("People", u);
        // The four panels are set by reflection, so each name must match a public field of
        // CarParkUICtrl exactly. Only blackmask starts active, so pause, win and fail show only
        // when the game turns them on.
        foreach (string n in new[] { "pause", "win", "fail", "blackmask" })
        {
            GameObject go = new GameObject(n);
            go.transform.SetParent(u);
            go.SetActive(n == "blackmask");
            typeof(CarParkUICtrl).GetField(n).SetValue(ui, go);
        }
        ui.starBonue = Add<Text>("StarBonus", u);
        ui.timeBonus = Add<Text>("TimeBonus", u);
        ui.totalBonus = Add<Text>("TotalBonus", u);
        // Both labels sit under win, so they stay hidden until the win panel shows.
        ui.starInfo = LabelWithChild("StarInfo", ui.win.transform);
        ui.timeInfo = LabelWithChild("TimeInfo", ui.win.transform);
        ui.ctrls = new[] { new GameObject("Ctrl") };
        ui.skipWalkingAnimationButton = Add<Button>("Skip", u);

        Rule = Add<CarParkGameRule>("GameRule");
        ui.gameRule = Rule;
        Rule.uiCtrl = ui;
        Rule.ingameMission = Add<InGameMission>("InGameMission");
        Rule.userCar = Add<RCCCarControllerV2>("Bus");
        // The bus gets a Rigidbody, the Player tag and a BoxCollider kept as Body for the end
        // trigger; ParkCube is a child collider used for guide points and dead zones.
        Rule.userCar.gameObject.AddComponent<Rigidbody>();
        Rule.userCar.gameObject.tag = "Player";
        Body = Rule.userCar.gameObject.AddComponent<BoxCollider>();
        ParkCube = Add<BoxCollider>("ParkCube", Rule.userCar.transform);
        Rule.followCamera = Add<SmoothFollow>("FollowCamera");
        Rule.followCamera.gameObject.AddComponent<CarBackCameraDeal>();
        Add<Camera>("AnchorPoint", Rule.followCamera.transform);
        foreach (string camera in new[] { "Camera", "GetOnBus", "FirstView", "CarBackFar" })
            Rule.followCamera.cameraList.Add(new SmoothFollowData { name = camera });
        // Root hangs under a Level object and is marked isParent; it is the tree that Node and
        // Guide add to.
        Root = Add<MissionNode>("Root", new GameObject("Level").transform).transform;
        Rule.missionRoot = Root.GetComponent<MissionNode>();
        Rule.missionRoot.isParent = true;
        return Rule;
    }

    public static T Node<T>(string name) where T : MissionNode
    {
        // The node goes under the current Root, so Build must have run first.
        T node = Add<T>(name, Root);
        node.nodeName = name;
        return node;
    }

    public static GuidePointNode Guide(string name)
    {
        GuidePointNode node = Node<GuidePointNode>(name);
        // The view is the child whose active state the tests check alongside isActive.
        node.view = new GameObject(name + "View");
        node.view.transform.SetParent(node.transform);
        return node;
    }
}

public class J22_LevelTests
{
    [Fact]
    public void J22_MissionsRunInOrderAndTheEndWinsStarsMoneyAndTheNextLevel()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        GuidePointNode first = InGame.Guide("Guide1");
        DoorNode door = InGame.Node<DoorNode>("Door");
        CompleteOneMission pickUps = InGame.Node<CompleteOneMission>("AllPickedUp");
        GuidePointNode last = InGame.Guide("LastStop");
        EndTriger end = InGame.Add<EndTriger>("End", last.view.transform);
        int money = Main.Sington().GetUserData().money;
        // Two frames pass before the first guide is checked as active.
        Host.Frame();
        Host.Frame();
        Assert.True(first.isActive && first.view.activeSelf);
        Assert.False(last.isActive || last.view.activeSelf);
        Assert.Equal(first.transform, rule.ingameMission.GetNearestTarget(rule.userCar.transform, false));

        Host.Run(9.9f);
        // The clock counts down from about 300, so after 9.9 seconds it reads 290 to 290.1, shown
        // as 04:50.
        Assert.InRange(rule.time, 290f, 290.1f);
        Assert.Equal("04:50", rule.uiCtrl.gameTimeText.text);
        // Reaching the first guide completes it and the Door and AllPickedUp nodes after it, sets
        // star2 and activates the last guide, with no win yet.
        first.SendMessage("OnTriggerEnter", InGame.ParkCube);
        Assert.Equal("Guide1--Done", first.name);
        Assert.Equal("Door--Done", door.name);
        Assert.Equal("AllPickedUp--Done", pickUps.name);
        Assert.True(rule.ingameMission.star2);
        Assert.True(last.isActive && last.view.activeSelf);
        Assert.False(rule.uiCtrl.win.activeSelf);

        end.SendMessage("OnTriggerEnter", InGame.Body);
        Assert.True(rule.uiCtrl.win.activeSelf);
        Assert.False(rule.userCar.canControl);
        // Three stars (no hits) at 100 each, and the 290 seconds left.
        Assert.Equal("300", rule.uiCtrl.starBonue.text);
        Assert.Equal("290", rule.uiCtrl.timeBonus.text);
        Assert.Equal("04:50", rule.uiCtrl.timeInfo.transform.GetChild(0).GetComponent<Text>().text);
        // Money grows by the two bonuses: 300 + 290 = 590.
        Assert.Equal(money + 590, Main.Sington().GetUserData().money);
        // Reloading the data shows that the stars and the unlock of level 2 were saved, not only
        // held in memory.
        GDEDataManager.Init("gde_data", false);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Host.Run(1f);
        // After the win the clock no longer runs down.
        Assert.Equal(290, (int)rule.time);
    }

    [Fact]
    public void J22_DeadZoneFailsOnceAndNoWinFollows()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        InGame.Guide("Guide1");
        DeadZone dead = InGame.Add<DeadZone>("DeadZone");
        int money = Main.Sington().GetUserData().money;
        Host.Frame();
        // Entering and leaving the dead zone fails the level with CRASH and takes away control.
        dead.SendMessage("OnTriggerEnter", InGame.ParkCube);
        dead.SendMessage("OnTriggerExit", InGame.ParkCube);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal("CRASH", rule.uiCtrl.infoText.text);
        Assert.False(rule.userCar.canControl);
        // A MissionComplete posted after the failure brings no win panel and no money.
        NotificationCenter.DefaultCenter.PostNotification(rule, "MissionComplete");
        Assert.False(rule.uiCtrl.win.activeSelf);
        Assert.Equal(money, Main.Sington().GetUserData().money);
    }

    [Fact]
    public void J22_TheClockFailsTheLevelAtZeroButNotWhilePaused()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        rule.levelTime = 5f;
        Host.Frame();
        rule.Pause();
        // While paused, ten seconds pass a 5-second level without failing; after resuming, 6
        // seconds run it out with TIME OUT.
        Host.Run(10f);
        Assert.False(rule.uiCtrl.fail.activeSelf);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        rule.Resume();
        Host.Run(6f);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal("TIME OUT", rule.uiCtrl.infoText.text);
    }

    [Fact]
    public void J22_SavingTheLevelWhileAStepRunsKeepsTheStepsPlainName()
    {
        Host.Reset();
        InGame.Build();
        MissionNode step = InGame.Node<MissionNode>("Step");
        InGame.Root.gameObject.AddComponent<EasyPrefabNode>();
        step.gameObject.AddComponent<EasyPrefabNode>();
        Host.Frame();
        Host.Frame();
        // A running step carries a suffix on its object name.
        Assert.Equal("Step--Running...", step.name);
        EasyPrefabNode level = InGame.Root.GetComponent<EasyPrefabNode>();
        // GetNowData saves nodeName as the plain Step rather than the running name, and completing
        // the step later renames it to Step--Done.
        level.GetNowData();
        Assert.Contains(level.nodeList[0].exData, d => d.Name == "nodeName" && d.value == "Step");
        step.MissionComplete();
        Assert.Equal("Step--Done", step.name);
    }

    [Fact]
    public void J22_ATopLevelMissionTreeCompletesAndGoesOnToItsNextStep()
    {
        Host.Reset();
        CarParkGameRule rule = InGame.Build();
        // Root is taken out of the Level object and named Level; with isCompleteParent set, the
        // first guide completes the whole tree, which then activates Guide2.
        InGame.Root.SetParent(null);
        rule.missionRoot.nodeName = "Level";
        GuidePointNode first = InGame.Guide("Guide1");
        first.isCompleteParent = true;
        GuidePointNode next = InGame.Guide("Guide2");
        Host.Frame();
        Host.Frame();
        first.SendMessage("OnTriggerEnter", InGame.ParkCube);
        Assert.Equal("Level--Done", InGame.Root.name);
        Assert.True(next.isActive);
    }

    [Fact]
    public void J22_ANodesFloatSettingReadsBackOnAMachineWithAnotherCulture()
    {
        Host.Reset();
        System.Globalization.CultureInfo before = System.Globalization.CultureInfo.CurrentCulture;
        // This is a copy of the invariant culture with a comma decimal separator, so 2.5 formatted
        // by this culture comes out as 2,5.
        System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        ParkCarNode saved = InGame.Add<ParkCarNode>("Park");
        ParkCarNode loaded = InGame.Add<ParkCarNode>("Park");
        saved.keepTime = 2.5f;
        try
        {
            // The value is written under the comma culture and read under the invariant one; the
            // finally block restores the thread's culture even when a step throws.
            System.Globalization.CultureInfo.CurrentCulture = comma;
            saved.GetExData();
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            loaded.SetExData(saved.dataList);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = before;
        }
        Assert.Equal(2.5f, loaded.keepTime);
    }

    [Fact]
    public void J22_AWatchedAdPaysTheMultipliedBonusThatTheWinPanelCountsUp()
    {
        Host.Reset();
        AdsLayer.Fresh();
        int start = Main.Sington().GetUserData().money;
        // The win panel's offer of more coins for an ad: the reward grows by twice the level's reward.
        GameObject go = new GameObject("MoreCoins");
        go.SetActive(false);
        WatchAdGetReward watch = go.AddComponent<WatchAdGetReward>();
        watch.keyWord = "MoreCoins";
        watch.watchAdButton = InGame.Add<Button>("Watch", go.transform);
        RewardResponses rewards = go.AddComponent<RewardResponses>();
        rewards.TargetText = InGame.Add<Text>("Reward", go.transform);
        rewards.TargetText.text = "100";
        rewards.TargetTotalText = InGame.Add<Text>("Total", go.transform);
        rewards.TargetTotalText.text = "500";
        rewards.cashAnim = InGame.Add<GetRewardAnim>("CashAnim", go.transform).gameObject;
        // CoinRewardWithAnim(2) doubles the 100 shown: 200 is paid, and the total goes from 500 to
        // 700.
        watch.OnReward.AddListener(() => rewards.CoinRewardWithAnim(2));
        go.SetActive(true);
        Host.Run(0.2f);

        View.Tap(watch, "Watch");
        // Four seconds let the count-up finish before the texts are read.
        Host.Run(4f);
        Assert.Equal("700", rewards.TargetTotalText.text);
        Assert.Equal(start + 200, Main.Sington().GetUserData().money);
    }
}
