/*
 * Shows short hint messages one at a time from a static queue shared by all callers. ShowHit
 * appends a text and a duration to two parallel lists and skips texts that are already queued.
 * FixedUpdate polls every fifth frame and starts the head of the queue. A DOTween delay hides the
 * hint after its duration, and a second delay of 0.5 s removes it from the queue and frees the
 * display for the next hint.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System.Security.Policy;

/// <summary>
/// 小提示管理器
/// </summary>
public class FreeModHit : MonoBehaviour {

   static List<string> showinfos = new List<string>();
   static  List<float> showtime = new List<float>();

    /// <summary>
    /// 显示小提示
    /// </summary>
    /// <param name="info">内容</param>
    /// <param name="duration">小提示显示周期</param>
    public static void ShowHit(string info,float duration = 2)
    {
        // A duplicate text is ignored, so its duration is not queued either. This keeps the two
        // lists the same length.
        if (!showinfos.Contains(info))
        {
            showinfos.Add(info);
            showtime.Add(duration);
        }
    }

    /// <summary>
    /// 清空小提示
    /// </summary>
    public static void ClearHit()
    {
        showtime.Clear();
        showinfos.Clear();
    }

    /// <summary>
    /// 当前显示时间
    /// </summary>
    float nowtime;
   public string info;
    /// <summary>
    /// 显示动画
    /// </summary>
    UITween showanim;
    /// <summary>
    /// 是否正在显示
    /// </summary>
    bool isShowing;

    Text showtext;
	// Use this for initialization
	void Start () {
        // Clearing at start drops any hints queued before this display existed.
        ClearHit();

       showtext = GetComponentInChildren<Text>();
        showanim = showtext.GetComponent<UITween>();

        showanim.SetShow();
	
	}
	
	void FixedUpdate () {

        // The check runs on every fifth frame, and isShowing keeps a second hint from starting
        // until RecoverHit clears it.
        if (Time.frameCount % 5 == 0)
        {
            if (!isShowing && showinfos.Count > 0)
            {
                StartShowHit();
            }
        }
	}

    void StartShowHit()
    {
        isShowing = true;
        info = showinfos[0];
        nowtime = showtime[0];

        showtext.text = info;
        showanim.Show();

        // Total time per hint is its duration plus the 0.5 s hide delay, which is 2.5 s with the
        // default duration.
        DOVirtual.DelayedCall(nowtime, HideHit);
    }

    void HideHit()
    {
        showanim.Hide();
        DOVirtual.DelayedCall(0.5f, RecoverHit);
    }

    void RecoverHit()
    {
        // Both Remove calls find the first equal element, which is index 0, so the head entry of
        // each list is dropped together.
        showinfos.Remove(showinfos[0]);
        showtime.Remove(showtime[0]);

        isShowing = false;
    }
}
