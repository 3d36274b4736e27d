/*
 * Tracks whether an interstitial ad can be shown and switches two groups of objects to match,
 * polling SDKManager every frame. Start applies the detected state once. Update then compares each
 * new result with the last applied one and re-applies only when it changes. With auto-detect on,
 * any of the three ad kinds counts as ready; otherwise only the configured adType does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InterstitialAdStateButton : MonoBehaviour
{

    public bool adStateFlag;

    public SDKManager.InterstitialAdsType adType;

    /// <summary>
    /// Cached readiness of each ad kind from the last DetectAdState call.
    /// </summary>
    bool isInterstitialAdReadyFlag;
    bool isInterstitialHouseAdReadyFlag;
    bool isFullScreenInterstitialHouseAdReadyFlag;

    //  if not auto detect , ad type is adType and set extend ad active state , default is true
    public bool preAdStateFalg = true;

    /// <summary>
    /// Also forwarded to ShowInterstitialAds together with adType.
    /// </summary>
    public bool autoDetectAdStateAndChangeType = true;

    public List<GameObject> availableStateItems = new List<GameObject>();
    public List<GameObject> noAvailableStateItems = new List<GameObject>();

    #region  Unity CallBacks
    void Start()
    {
        SetAdState(DetectAdState());
    }

    void Update()
    {
        CheckAdState();
    }
    #endregion

    #region Check Ad State
    [ContextMenu("CheckAdState")]
    public void CheckAdState()
    {
        adStateFlag = DetectAdState();
        // preAdStateFalg holds the last applied state, so SetAdState and the object toggling run
        // only on a change, not every frame.
        if (adStateFlag != preAdStateFalg)
        {
            SetAdState();
        }
    }

    bool DetectAdState()
    {

        bool _stateFlag = false;
        isInterstitialAdReadyFlag = SDKManager.Instance().IsInterstitialAdReady();
        isInterstitialHouseAdReadyFlag = SDKManager.Instance().IsInterstitialHouseAdReady();
        isFullScreenInterstitialHouseAdReadyFlag = SDKManager.Instance().IsFullScreenInterstitialHouseAdReady();
        if (autoDetectAdStateAndChangeType)
        {
            _stateFlag = isInterstitialAdReadyFlag || isInterstitialHouseAdReadyFlag || isFullScreenInterstitialHouseAdReadyFlag;
        }
        else
        {
            // Example: with adType InterstitialHouseAd and only the plain interstitial ready, this
            // yields false, though auto-detect would yield true.
            if ((adType == SDKManager.InterstitialAdsType.InterstitialAd && isInterstitialAdReadyFlag)
                || adType == SDKManager.InterstitialAdsType.InterstitialHouseAd && isInterstitialHouseAdReadyFlag
                || adType == SDKManager.InterstitialAdsType.FullScreenInterstitialHouseAd && isFullScreenInterstitialHouseAdReadyFlag)
            {
                _stateFlag = true;
            }
        }
        return _stateFlag;
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        SetAdState(adStateFlag);
    }
    // flag : pre ad exist state  -> if dont use auto detect ad state , this flag means extend ad active for special ad type Button
    public void SetAdState(bool flag)
    {
        adStateFlag = flag;
        preAdStateFalg = flag;
        ToggleActive(availableStateItems, flag);
        ToggleActive(noAvailableStateItems, !flag);
    }

    #endregion

    #region Call CallBacks
    public void ShowInterstitialAds()
    {
        SDKManager.Instance().ShowInterstitialAds(adType, autoDetectAdStateAndChangeType);
    }
    #endregion


    #region Object Operate
    /// <summary>
    /// Null entries are skipped and SetActive runs only when the state differs; the list itself
    /// must not be null.
    /// </summary>
    public static void ToggleActive(List<GameObject> list, bool flag)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                if (list[i].activeSelf != flag)
                {
                    list[i].SetActive(flag);
                }
            }

        }
    }

    #endregion
}
