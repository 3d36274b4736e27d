/*
 * Runs a repeating special-offer cycle on wall-clock times kept in PlayerPrefs as seconds since
 * DateTime.MinValue, so the countdown goes on while the app is closed. With the flag at 0 the
 * offer is hidden and counts down to lastRemainTime. When that reaches zero the flag becomes 1,
 * and the offer is shown with a countdown to futureTime_30min until the flag returns to 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SpecialOfferTime : MonoBehaviour
{

    double _lastRemainTime;
    double futureTime_24Hour;

    public Text remainTime;
    public Text remainTime2;
    public Text remainShowTime;
    public GameObject special;
    /// <summary>
    /// With the defaults the offer first appears an hour after the first launch, stays for 30
    /// minutes, then hides for an hour before it appears again.
    /// </summary>
    public float waitTime = 3600;
    public float showTime = 1800;

    string lastRemainTime = "lastRemainTime";
    string futureTime_30min = "futureTime_30min";
    string SpecialOfferShowFlag = "SpecialOfferShowFlag";

    // Use this for initialization
    void Start()
    {
        special.GetComponent<UITween>().SetHide();
        hideSpecialOffer();
        // Only the first launch seeds these keys; later launches reuse the saved times.
        if (PlayerPrefs.GetInt("fristStart_SpecialOffer", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);
            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
            PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
        }
        // lastRemainTime is cached here and after each renewal, while futureTime_30min is read
        // again every frame.
        _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
    }

    // Update is called once per frame
    void Update()
    {
        if (CanUpdateTime())
        {
            //显示剩余时间
            hideSpecialOffer();
            float time = (float)(_lastRemainTime - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            if (remainShowTime != null)
                SetTime(remainShowTime, time);

            if (time <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);
                // The next showing is set showTime + waitTime ahead, so once this one ends the
                // offer waits waitTime again.
                PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
            }
        }
        else
        {            
            showSpecialOffer();
            float time = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            SetTime(remainTime, time);
            SetTime(remainTime2, time);
            if (time <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }
        }
    }

    public void OnShow()
    {
        special.GetComponent<UITween>().ShowAllThisName();
    }

    public void OnClose()
    {
        special.GetComponent<UITween>().HideAllThisName();
    }


    public bool CanUpdateTime()
    {
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1)
        {
            return false;
        }
        return true;
    }


    public void showSpecialOffer()
    {
        if (transform.localScale != Vector3.one)
        {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Hiding scales the object to zero instead of deactivating it, so this Update keeps running.
    /// OnClose fires only on the change from visible to hidden.
    /// </summary>
    public void hideSpecialOffer()
    {
        if (transform.localScale != Vector3.zero)
        {
            transform.localScale = Vector3.zero;
            OnClose();
        }
    }   

    public void SetTime(Text text, float time)
    {
        // Below an hour the text is mm:ss, e.g. 754 s gives 12:34. From an hour up it is hh:mm:ss,
        // and hours past 24 wrap because TimeSpan.Hours leaves out days.
        if (time < 3600)
        {
            //0xx:xx
            int min = (int)(time / 60);
            int sc = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + sc.ToString("00");

        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                            t.Hours,
                            t.Minutes,
                            t.Seconds
                            );
        }

    }
}
