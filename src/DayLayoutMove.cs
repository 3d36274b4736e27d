/*
 * Scrolls a horizontal row of day slots so today's slot lines up near the left edge when there are
 * more slots than showNumber. Start fills in missing references, records the row's starting x, and
 * calls FreshPosition after 0.2 seconds. FreshPosition eases the row into place with DoLerp, or
 * disables the child ScrollRect when every slot fits. With AlwaysUpdatePosition set, Update snaps
 * the row from its recorded start position every frame instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayLayoutMove : MonoBehaviour
{
    public RectTransform LayoutRoot;
    public DailyBonusControl dailyBonusControl;
    public HorizontalLayoutGroup horizontalLayoutGroup;
    public float offset_XX;

    public bool AlwaysUpdatePosition = false;
    public int showNumber = 5;

    private float LayoutRootX;


    // Use this for initialization
    void Start()
    {
        if(dailyBonusControl == null)
        {
            dailyBonusControl = GetComponent<DailyBonusControl>();
        }
        if(horizontalLayoutGroup == null)
        {
            horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
        }

        Invoke("FreshPosition", .2f);
        LayoutRootX = LayoutRoot.anchoredPosition.x;

    }

    public void FreshPosition()
    {
        if(doFresh())
        {
            //移动动画
            float x = LayoutRoot.anchoredPosition.x - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left) + offset_XX;

            StartCoroutine(DoLerp(LayoutRoot, x, 1f, () => { }));
        }
        else
        {
            if(GetComponentInChildren<ScrollRect>() != null)
            {
                GetComponentInChildren<ScrollRect>().enabled = false;
            }
            
        }     

    }

    public  bool doFresh()
    {
        int DayNumber = PlayerPrefs.GetInt(dailyBonusControl.DayNumber);
        // The row moves only when there are more slots than showNumber; otherwise scrolling is
        // turned off.
        if (dailyBonusControl.dayList.Count <= showNumber)
        {
            return false;
        }
        return true;
    }

    public int Daynumber()
    {
        int DayNumber = PlayerPrefs.GetInt(dailyBonusControl.DayNumber);
        if (DayNumber <= 0)
        {
            DayNumber = 0;
        }
        // Integer division keeps the focus at least at slot showNumber/2, which is 2 for 5, so
        // days 0 to 2 leave the row in the same place and day 4 focuses slot 4.
        if(DayNumber <= showNumber/2)
        {
            DayNumber = showNumber / 2;
        }

        return DayNumber;
    }

    public void Update()
    {
        if(AlwaysUpdatePosition)
        {
            
            float x = LayoutRootX - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left) + offset_XX;

            LayoutRoot.anchoredPosition = new Vector2(x, LayoutRoot.anchoredPosition.y);
        }
        
    }

    public IEnumerator DoLerp(RectTransform c, float to, float time, Action callback)
    {
        float timer = 0f;
        while (timer <= time)
        {
            timer += Time.deltaTime;
            // Each frame lerps from the position already reached, with a growing factor, so most
            // of the motion happens early; the final assignment after the loop lands exactly on
            // the target.
            c.anchoredPosition = new Vector2(Mathf.Lerp(c.anchoredPosition.x, to, timer / time) , c.anchoredPosition.y);
            yield return null;
        }
        c.anchoredPosition = new Vector2(to, c.anchoredPosition.y);
        if (callback != null) callback();
    }


}
