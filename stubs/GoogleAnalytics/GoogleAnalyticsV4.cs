// Stand-in for Google Analytics' Unity plugin (GoogleAnalyticsV4, the object a scene holds); not
// that library. Nothing is sent: each event is kept in `events` as "category|action|label|value"
// and logged.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    public readonly List<string> events = new List<string>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static GoogleAnalyticsV4 getInstance() { return instance; }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string e = eventCategory + "|" + eventAction + "|" + eventLabel + "|" + value;
        events.Add(e);
        Debug.Log("GoogleAnalyticsV4.LogEvent " + e);
    }
}
