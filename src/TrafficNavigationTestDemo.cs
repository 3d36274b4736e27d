/*
 * Keeps one navigation route from the player car to the mission arrow's look target, and lets the
 * player hide navigation by pressing a key repeatedly. Each frame it counts Escape presses and
 * drops the count once buttonInterval passes without a press. After repeateCount quick presses it
 * toggles TrafficNavigation. It then adds a route when none exists, or retargets the single route
 * when the arrow points elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 导航演示
/// </summary>
public class TrafficNavigationTestDemo : MonoBehaviour
{
    public CarParkGameRule gamerule;
    public TrafficNavigation trafficNavigation;
    public float buttonInterval = 1;
    public float buttonIntervalLeft = 0;
    public int repeateCount = 10;
    public int nowRepeatCount = 0;


    public MissionArrow missionArrow;

    public Transform targetPoint
    {
        get
        {
            return this.missionArrow.lookTarget;
        }

    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (gamerule == null)
        {
            // The rule object is fetched from CarParkGameRule.single every frame until one is
            // found.
            gamerule = CarParkGameRule.single;
        }
        buttonIntervalLeft -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            nowRepeatCount++;
            // Every press restarts the window, so with the defaults ten presses, each under one
            // second apart, toggle navigation.
            buttonIntervalLeft = buttonInterval;
        }
        if (buttonIntervalLeft <= 0)
        {
            nowRepeatCount = 0;
        }
        if (nowRepeatCount >= repeateCount)
        {
            ToggleNavigation();
        }
        if (gamerule == null)
        {
            return;
        }

        if (trafficNavigation.targetNavigationList.Count == 0 && gamerule.userCar != null && targetPoint != null)
        {
            SetTarget();
        }
        else if (gamerule.userCar != null && targetPoint != null && trafficNavigation.targetNavigationList.Count == 1 && trafficNavigation.targetNavigationList[0].targetPoint.point != targetPoint)
        {
            trafficNavigation.ChangeNavigationPoint(trafficNavigation.targetNavigationList[0], null, targetPoint);
        }
    }
    public void SetTarget()
    {
        trafficNavigation.AddNavigation(gamerule.userCar.transform, targetPoint, NavigationOption.Both);
    }
    public void ToggleNavigation()
    {
        nowRepeatCount = 0;
        trafficNavigation.ToggleNavigation();
    }
    public void OnGUI()
    {
        if (nowRepeatCount > 0)
        {
            // Shows the press count and the enabled state the toggle would set.
            GUILayout.Label(
                nowRepeatCount.ToString() + "/" + repeateCount.ToString() + " to Toggle :" + (!this.trafficNavigation.enabled).ToString()
                + "  -> Time Left : " + buttonIntervalLeft.ToString("f2")
                );
        }
    }
}
