/*
 * Queues mission result messages and slides a bar in to show them one at a time. ShowInfo queues a
 * message and calls Show. While the bar is free, Show takes the oldest message, sets its text and
 * its success or fail icon, sizes the bar to the text, slides it in and schedules HideBar. HideBar
 * slides the bar out, then frees it and shows the next message.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MissionInfoData
{
    public bool isSuccess;
    public string info;
}
public class MissionInfoUI : MonoBehaviour
{
    public Vector2 showPosition;
    public Vector2 hidePosition;
    public Image SuccessImage;
    public Image FailImage;
    public Text infoText;
    public float keepTime = 2f;
    public List<MissionInfoData> infoList = new List<MissionInfoData>();
    public bool isCanUse = true;
    private void Awake()
    {
        GetComponent<RectTransform>().anchoredPosition = hidePosition;
    }

    public void ShowInfo(string info,bool isSuccess)
    {
        MissionInfoData data = new MissionInfoData();
        data.isSuccess = isSuccess;
        data.info = info;
        infoList.Add(data);
        Show();
    }

    public void Show()
    {
        // isCanUse is false while a message is on screen, so new messages wait in infoList until
        // HideOver.
        if (!isCanUse)
        {
            return;
        }

        if (infoList.Count>0)
        {
            infoText.text = infoList[0].info;
            if (infoList[0].isSuccess)
            {
                FailImage.enabled = false;
                SuccessImage.enabled = true;
            }
            else
            {
                FailImage.enabled = true;
                SuccessImage.enabled = false;
            }
            // Width grows with the text: a 20-character message gives 50 + 130 = 180, and the
            // height stays 32.5.
            GetComponent<RectTransform>().sizeDelta = new Vector2(50 + infoList[0].info.Length * 6.5f, 32.5f);
            GetComponent<RectTransform>().DOAnchorPos(showPosition, 0.5f);
            Invoke("HideBar", keepTime);
            infoList.RemoveAt(0);
            isCanUse = false;
        }
    }

    void HideBar()
    {
        GetComponent<RectTransform>().DOAnchorPos(hidePosition, 0.5f).OnComplete(HideOver);
    }

    void HideOver()
    {
        isCanUse = true;
        Show();
    }

    #region ToolFunction
    /// <summary>
    /// Editor context-menu helpers that store the bar's current position as the show or the hide
    /// spot.
    /// </summary>
    [ContextMenu("SetShowPosition")]
    public void SetShowPosition()
    {
        showPosition = GetComponent<RectTransform>().anchoredPosition;
    }

    [ContextMenu("SetHidePosition")]
    public void SetHidePosition()
    {
        hidePosition = GetComponent<RectTransform>().anchoredPosition;
    }
    #endregion
}
