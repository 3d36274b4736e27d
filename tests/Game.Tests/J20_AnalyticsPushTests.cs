/*
 * Checks that clicks reach GoogleAnalyticsV4 with the loaded scene's name. It also checks that the
 * push and notification listeners register with the house ads server and that a notification opens
 * another game's store page.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J20_AnalyticsPushTests
{
    // A button whose click the scene sends to its AnalyticsEvent.
    static Button Tracked(string name, bool send)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        AnalyticsEvent analytics = button.gameObject.AddComponent<AnalyticsEvent>();
        // When send is false the click still calls LogAnalyticsEvent, and the test expects nothing
        // from it to reach the tracker.
        analytics.sendAnalyticsEvnet = send;
        button.onClick.AddListener(() => analytics.LogAnalyticsEvent(name + " Clicked"));
        return button;
    }

    [Fact]
    public void J20_AClickReachesTheTrackerWithTheSceneName()
    {
        Host.Reset();
        Host.Scenes.Add("Garage");
        Application.LoadLevel("Garage");
        Host.Frame();
        GoogleAnalyticsV4 tracker = new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        Tracked("Shop", true).onClick.Invoke();
        Tracked("Quiet", false).onClick.Invoke();
        // Each event is the text, the scene name, an empty field and 0, joined by bars.
        Assert.Equal(new[] { "Shop Clicked|Garage||0" }, tracker.events);
    }

    [Fact]
    public void J20_PushRegistersWithTheHouseAdsServerAndANotificationOpensItsGame()
    {
        Host.Reset();
        new GameObject("Push").AddComponent<NativeGCMListener>();
        new GameObject("Notifications").AddComponent<NativeNotificationListener>();
        Host.Frame();
        Assert.Equal(vg_interstitial.houseadslink, NativeGCM.Instance().serverUrl);
        Assert.Contains(Host.Log, l => l.Contains("OnDeviceRegistered fired"));

        // An opengame action opens the store page of the package named in actioninfo.
        NativeNotificationAgent.NotificationClicked(new Dictionary<string, string> { { "action", "opengame" }, { "actioninfo", "com.other.game" } });
        Assert.Equal("market://details?id=com.other.game", Host.OpenedURLs.Single());
    }
}
