// Stand-in for the native push plugin (NativeGCM, NativeGCMAgent, NativeNotificationAgent) and its
// settings class vg_interstitial; not that plugin. No server is reached: Init records its sender
// ids and address, RegisterDevice reports a stand-in registration id at once, and houseadslink
// points at this machine. A clicked notification is raised by test code only
// (NotificationClicked). Host.Reset clears the events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class vg_interstitial
{
    public static string GAndroidPushNotId = "0";
    public static string houseadslink = "http://127.0.0.1";
    public static string GBundleId = Application.bundleIdentifier;
}

public class NativeGCM
{
    static readonly NativeGCM instance = new NativeGCM();

    public string serverUrl;

    public static NativeGCM Instance() { return instance; }

    public void Init(string[] senderIds, bool showNotifications, string serverUrl)
    {
        this.serverUrl = serverUrl;
        Debug.Log("NativeGCM.Init " + string.Join(",", senderIds) + " " + serverUrl);
    }

    public void RegisterDevice() { NativeGCMAgent.DeviceRegistered("stand-in-registration-id"); }
}

public static class NativeGCMAgent
{
    public static event Action<string> OnDeviceRegistered;

    // Never raised here: there is no push server to fail, unregister or send a message.
    public static event Action<string> OnFailedToRegisterDevice { add { } remove { } }
    public static event Action OnDeviceUnregistered { add { } remove { } }
    public static event Action<string> OnFailedToUnregisterDevice { add { } remove { } }
    public static event Action<string> OnMessageSentToCloud { add { } remove { } }
    public static event Action<string, string> OnFailedToSendMessageToCloud { add { } remove { } }
    public static event Action<string, string> OnDeviceRegistrationIdPosted { add { } remove { } }
    public static event Action<string, string> OnFailedToPostDeviceRegistrationId { add { } remove { } }
    public static event Action<Dictionary<string, string>> OnNotificationReceived { add { } remove { } }

    static NativeGCMAgent() { Host.Resetting += () => OnDeviceRegistered = null; }

    // The first object is kept across scenes; a later one is destroyed.
    public static void RetainGameObject(ref bool instanceFound, GameObject go)
    {
        if (instanceFound)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        instanceFound = true;
        UnityEngine.Object.DontDestroyOnLoad(go);
    }

    internal static void DeviceRegistered(string registrationId) { OnDeviceRegistered?.Invoke(registrationId); }
}

public static class NativeNotificationAgent
{
    public static event Action<Dictionary<string, string>> OnNotificationClicked;

    static NativeNotificationAgent() { Host.Resetting += () => OnNotificationClicked = null; }

    public static void RetainGameObject(ref bool instanceFound, GameObject go) { NativeGCMAgent.RetainGameObject(ref instanceFound, go); }

    // For test code only: the player taps a notification.
    internal static void NotificationClicked(Dictionary<string, string> notification) { OnNotificationClicked?.Invoke(notification); }
}
