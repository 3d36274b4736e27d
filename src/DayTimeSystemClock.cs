/*
 * Keeps one persistent clock in hours that survives scene loads; Awake destroys later duplicates
 * and GetSington finds or creates the instance. Without a linked day-time system, it advances its
 * own hour every updateIntervalCount frames. Once Init links a system, the clock copies its speed
 * and interval, pushes its own hour into it, and afterwards only mirrors that system's hour each
 * frame. A negative hour means the time is unset and is filled from the local clock.
 */
using System;
using UnityEngine;

public class DayTimeSystemClock : MonoBehaviour
{
    private static DayTimeSystemClock sington;
    public LanvozaDayTimeSystem dayTimeSystem;
    public float changeSpeed = 0.05f;
    public int updateIntervalCount = 10;
    public float nowTime = -1;
    public static DayTimeSystemClock GetSington()
    {
        if (sington == null)
        {
            sington = FindObjectOfType<DayTimeSystemClock>();
        }
        if (sington == null)
        {
            sington = new GameObject(typeof(DayTimeSystemClock).ToString()).AddComponent<DayTimeSystemClock>();
        }
        return sington;
    }

    private void Reset()
    {
        gameObject.name = typeof(DayTimeSystemClock).ToString();
    }

    void Awake()
    {
        if (sington != null && sington != this)
        {
            Destroy(gameObject);
        }
        else
        {
            sington = this;
            DontDestroyOnLoad(gameObject);
            if (nowTime < 0)
            {
                nowTime = GetNowLocalTime();
            }
        }

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (dayTimeSystem == null)
        {
            if (Time.frameCount % updateIntervalCount == 0)
            {
                TimeTick();
            }
        }
        else
        {
            nowTime = dayTimeSystem.nowTime;
        }
    }

    public void Init(LanvozaDayTimeSystem timeSystem)
    {
        updateIntervalCount = timeSystem.updateIntervalCount;
        changeSpeed = timeSystem.changeSpeed;
        dayTimeSystem = timeSystem;
        if (nowTime < 0)
        {
            nowTime = GetNowLocalTime();
        }
        dayTimeSystem.nowTime = nowTime;
    }

    public void TimeTick()
    {
        // Scaled by the interval so that, averaged over frames, the hour moves by about
        // changeSpeed per second. Example: 0.05 * 10 * 0.016 adds 0.008 hours per tick.
        nowTime += changeSpeed * updateIntervalCount * Time.deltaTime;
        nowTime = DayTimeData.RepeatDayTime(nowTime);
    }

    public static float GetNowLocalTime()
    {
        // Hour plus minutes as a fraction, so 14:30 gives 14.5; seconds are dropped.
        return Mathf.Repeat(DateTime.Now.Hour, 24) + DateTime.Now.Minute * 1.0f / 60;
    }
}
