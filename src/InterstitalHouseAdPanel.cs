/*
 * Displays a house ad panel using a preloaded image and store link fetched from SDKManager, and
 * switches between ready and not-ready item groups. When nothing is preloaded, it falls back to
 * the more-games page. Callers use the static Show, which routes through the instance registered
 * in Awake. Closing hides the root and runs the callback passed to Show. Shows and clicks are
 * logged through the base class analytics helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class InterstitalHouseAdPanel : AnalyticsEvent {

    /// <summary>
    /// Set by the most recent Awake; Show logs an error and does nothing while it is null.
    /// </summary>
    static InterstitalHouseAdPanel instance;

    public GameObject itemRoot;

    public Image newGamePanelImage;

    public Sprite newGamePanelImageSprite;

    public List<GameObject> newGameReadyItems = new List<GameObject>();

    public List<GameObject> newGameNoReadyItems = new List<GameObject>();

    public Action onCloseCallback;

    public bool setNativeSize = true;

    public string newGamePanelGameLink = string.Empty;

    #region Unity CallBacks
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Cleared by any TogglePanel call, so Start hides the panel only if Show has not already
    /// opened it.
    /// </summary>
    bool initHide = true;
    void Start()
    {
        if (initHide)
        {
            TogglePanel(false);
        }
    }
    #endregion

    #region  Show New Games Panel
    public static void Show(string analyticsKeyWord = "", Action actionAfterClose = null, bool showMoreGamesWhileNoReady = true, bool showPublisherPage = false)
    {
        if (instance == null)
        {
            Debug.LogError("Null InterstitalHouseAdPanel" + Time.time);
            return;
        }
        // An empty keyword leaves the previously set analytics keyword in place.
        if (!string.IsNullOrEmpty(analyticsKeyWord))
        {
            instance.analyticsKeyWord = analyticsKeyWord;
        }
        instance.ShowNewGamesPanel(actionAfterClose, showMoreGamesWhileNoReady, showPublisherPage);
    }
    void TogglePanel(bool flag)
    {
        initHide = false;
        ToggleOjectActive(itemRoot, flag);
    }

    void ShowNewGamesPanel(Action actionAfterClose, bool showMoreGamesWhileNoReady = true, bool showPublisherPage = false)
    {
        onCloseCallback = actionAfterClose;
        // Fills the sprite and link fields by reference; the returned flag decides which item
        // group is active.
        bool ready = SDKManager.GetPreLoadInterstitialAdsInfo(ref newGamePanelImageSprite, ref newGamePanelGameLink);

        if (ready)
        {
            newGamePanelImage.sprite = newGamePanelImageSprite;
            if (setNativeSize)
            {
                newGamePanelImage.SetNativeSize();
            }
        }
        else
        {
            // When nothing is preloaded and the fallback is enabled, the panel is not opened at
            // all and the more-games page is shown instead.
            if (showMoreGamesWhileNoReady)
            {
                MoreGameButton.OpenMoreGames(showPublisherPage, analyticsKeyWord);
                return;
            }
        }
        ToggleOjectActive(newGameReadyItems, ready);
        ToggleOjectActive(newGameNoReadyItems, !ready);
        TogglePanel(true);
        CheckLogEvent(sendAnalyticsEvnet, () =>
        {
            LogItemClickEvent(_houseAdNewsPanel, analyticsKeyWord + "ready:" + ready + "GameLink:" + newGamePanelGameLink);
        });
    }
    #endregion

    #region Call Back
    public void OnClickNewGame()
    {
        CheckLogEvent(sendAnalyticsEvnet, () =>
        {
            LogItemClickEvent(_houseAdNewsPanel, analyticsKeyWord + "_OnClickNewGame:" + newGamePanelGameLink);
        });
        // With an empty link the click is only logged and no URL is opened.
        if (!string.IsNullOrEmpty(newGamePanelGameLink))
        {

            Debug.Log("New Game Panel Game Link :(" + newGamePanelGameLink + ") --> Time " + Time.time);
            Application.OpenURL(newGamePanelGameLink);
        }
        else
        {
            Debug.Log("New Game Panel Game Link : is empty . Should not have this event --> Time " + Time.time);
        }

    }

    public void CloseNewGamesPanel()
    {
        TogglePanel(false);
        if (onCloseCallback != null)
        {
            onCloseCallback();
        }
    }

    #endregion

    #region Object Operate
    /// <summary>
    /// Null lists and null entries are ignored, and SetActive is only called when the state
    /// actually changes.
    /// </summary>
    public static void ToggleOjectActive(List<GameObject> list, bool flag)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            ToggleOjectActive(list[i], flag);
        }
    }

    public static void ToggleOjectActive(GameObject obj, bool flag)
    {
        if (obj == null)
        {
            return;
        }
        if (obj.activeSelf != flag)
        {
            obj.SetActive(flag);
        }
    }

    #endregion
}
