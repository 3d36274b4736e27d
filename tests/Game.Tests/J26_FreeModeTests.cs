/*
 * Checks free mode with a FreeModeCheckPointManager of two points and a MessageTrigger prefab that
 * posts TriggerCheckPoint when a Default-layer body enters. Free mode is switched on through the
 * IsFreeMode preference before Build; the free-mode objects then show, and rule.time still equals
 * levelTime after 0.1. Rewards and spawning are read from the user's money and the manager's
 * current checkpoint.
 */
using UnityEngine;
using Xunit;

public class J26_FreeModeTests
{
    [Fact]
    public void J26_ACheckpointPaysItsRewardOnceThenTheNextOneAppears()
    {
        Host.Reset();
        PlayerPrefs.SetInt("IsFreeMode", 1);
        CarParkGameRule rule = InGame.Build();
        GameObject freeOnly = new GameObject("FreeOnly");
        freeOnly.SetActive(false);
        rule.uiCtrl.ObjectInFreeMode.Add(freeOnly);
        FreeModeCheckPointManager points = InGame.Add<FreeModeCheckPointManager>("CheckPoints");
        points.allPointList.Add(new GameObject("P1").transform);
        points.allPointList.Add(new GameObject("P2").transform);
        points.allPointList[0].position = new Vector3(0, 0, 50);
        points.allPointList[1].position = new Vector3(0, 0, 300);
        GameObject prefab = new GameObject("CheckPoint");
        MessageTrigger trigger = prefab.AddComponent<MessageTrigger>();
        trigger.message = "TriggerCheckPoint";
        trigger.targetLayerName = "Default";
        points.freeModeCheckPointPrefab = prefab;
        // Money is read before the run so that each reward can be checked as a difference of 500.
        int money = Main.Sington().GetUserData().money;
        Host.Run(0.1f);
        Assert.True(freeOnly.activeSelf);
        Assert.Equal(rule.levelTime, rule.time);
        Assert.Equal(new Vector3(0, 0, 50), points.currentCheckPoint.transform.position);

        points.currentCheckPoint.SendMessage("OnTriggerEnter", InGame.Body);
        Host.Run(0.1f);
        Assert.Equal(money + 500, Main.Sington().GetUserData().money);
        Assert.Null(points.currentCheckPoint);
        // Posting the notification again after the checkpoint is gone must not pay a second time.
        NotificationCenter.DefaultCenter.PostNotification(trigger, "TriggerCheckPoint");
        Assert.Equal(money + 500, Main.Sington().GetUserData().money);

        // With the car moved to z 250, 50 short of P2, the next checkpoint must appear at P2.
        rule.userCar.transform.position = new Vector3(0, 0, 250);
        Host.Run(0.1f);
        Assert.Equal(new Vector3(0, 0, 300), points.currentCheckPoint.transform.position);
        points.currentCheckPoint.SendMessage("OnTriggerEnter", InGame.Body);
        Assert.Equal(money + 1000, Main.Sington().GetUserData().money);
        Assert.Equal(2, points.triggerInCount);
    }
}
