/*
 * Decides when to ask the player to rate the game, based on how many distinct levels have been
 * completed since the dialog was last shown. Completed level IDs and a baseline snapshot are
 * stored in PlayerPrefs as comma-joined strings. CheckLevelTrigger compares their counts and
 * caches the result in canShowDialgoNow. CompleteLevel records a level, then either shows the
 * dialog or runs the caller's callback; showing the dialog moves the baseline up and increments
 * the show count. A single persistent instance is kept across scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;
using System.Text;

public class RatemeLevelHandler : MonoBehaviour {

    #region Unity CallBacks
    public const string nowShowRatemeCountPrefsKey = "Rateme_nowShowRateme";
    public const string preLevelPrefsKey = "Rateme_preLevel";
    public const string nowLevelPrefsKey = "Rateme_nowLevel";

    /// <summary>
    /// Number of new levels needed beyond the baseline before the dialog may show again.
    /// </summary>
    public int showRatemeLevelInterval = 3;

    public int showRatemeCountLimit = 2;

    /// <summary>
    /// When set, the show count is reset to zero on every launch, so the limit applies per session.
    /// </summary>
    public bool countLimitOnlyCurrentPlay = true;

    /// <summary>
    /// When set, the baseline is moved to the current list on launch, so only levels completed this
    /// session count toward the interval.
    /// </summary>
    public bool countLevelOnlyCurrentPlay = false;

    public List<string> preLevelIds = new List<string>();

    public List<string> nowLevelIds = new List<string>();

    bool canShowDialgoNow = false;

    public bool hasTwoLevel = true;

    bool sceneChangeFlagWhileDelay = false;

    public bool onlyShowDiaglogAfterGameCompleteMenu = true;

    UnityAction onCloseCallBack;

    static RatemeLevelHandler instance = null;
    public static RatemeLevelHandler Instance
    {
        get { return GetInstance(); }
    }

    public static RatemeLevelHandler UnSafeInstance { get { return instance; } }


    public static RatemeLevelHandler GetInstance()
    {
        if (instance == null)
        {
            // Loads a prefab named after the type from Resources and instantiates it as the shared
            // instance.
            RatemeLevelHandler resource = Resources.Load<RatemeLevelHandler>(typeof(RatemeLevelHandler).ToString());
            instance = Instantiate(resource);
            instance.name = typeof(RatemeLevelHandler).Name;
            return instance;
        }
        else
        {
            return instance;
        }
    }

    void Awake()
    {

        // A second copy, such as one placed in a later scene, destroys itself so the first
        // instance and its state survive.
        if (instance == null || this == instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            if (countLevelOnlyCurrentPlay)
            {
                UpdatePreLevel();
            }
            if (countLimitOnlyCurrentPlay)
            {
                PlayerPrefs.SetInt(nowShowRatemeCountPrefsKey, 0);
                Debug.Log("Rest Reteme Count Limit : " + PlayerPrefs.GetInt(nowShowRatemeCountPrefsKey, 0));
            }


            CheckLevelTrigger();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {

    }
    #endregion

    #region Main Methods
    public void CompleteLevel(string levelId, UnityAction callBack = null)
    {
        CompleteLevelWithoutDialog(levelId);
        // Stored after the level is recorded; OnRatemeDialogClose later runs it once and clears
        // it.
        onCloseCallBack = callBack;
        if (onlyShowDiaglogAfterGameCompleteMenu)
        {
            ShowRatemeDialogWithCheck(callBack);
        }
        else
        {
            OnRatemeDialogClose();
        }
    }

    public void CompleteLevelWithoutDialog(string levelId)
    {


        // Finishing a level clears the scene-change flag, so a dialog can be offered again until
        // the next scene load.
        sceneChangeFlagWhileDelay = false;
        // A repeated ID is ignored, so replaying a level does not advance the count.
        if (!nowLevelIds.Contains(levelId))
        {
            nowLevelIds.Add(levelId);
            PlayerPrefs.SetString(nowLevelPrefsKey, List2String(nowLevelIds));
            CheckLevelTrigger();
        }
        else
        {
            Debug.Log(" Already have target ID : " + levelId);
        }
    }



    [ContextMenu("CheckLevelTrigger")]
    void CheckLevelTrigger()
    {
        String2List(ref nowLevelIds, PlayerPrefs.GetString(nowLevelPrefsKey, string.Empty));

        String2List(ref preLevelIds, PlayerPrefs.GetString(preLevelPrefsKey, string.Empty));

        Debug.Log("now Ids (" + List2String(nowLevelIds) + " ) --> Old ids ( " + List2String(preLevelIds) + " ) + current Limit : " + PlayerPrefs.GetInt(nowShowRatemeCountPrefsKey, 0) + " --> Limit In :" + showRatemeCountLimit);
        Debug.Log("Is Diable : " + SDKManager.Instance().IsRatemeDisabled());
        // Example: 2 baseline IDs, interval 3 and 5 saved IDs give 5 >= 5. The dialog is then
        // allowed if fewer than showRatemeCountLimit shows have happened and SDKManager does not
        // report rate-me as disabled.
        if (nowLevelIds.Count >= (preLevelIds.Count + showRatemeLevelInterval)
            && PlayerPrefs.GetInt(nowShowRatemeCountPrefsKey, 0) < showRatemeCountLimit
            && !SDKManager.Instance().IsRatemeDisabled())
        {
            canShowDialgoNow = true;
        }
        else
        {
            canShowDialgoNow = false;
        }
    }


    public void UpdatePreLevel()
    {
        PlayerPrefs.SetString(preLevelPrefsKey, PlayerPrefs.GetString(nowLevelPrefsKey, string.Empty));
    }

    public void AddShowRateMe()
    {
        PlayerPrefs.SetInt(nowShowRatemeCountPrefsKey, PlayerPrefs.GetInt(nowShowRatemeCountPrefsKey, 0) + 1);
    }

    public void ShowRatemeDialog()
    {
        OnShowRateMe();
        if (hasTwoLevel)
        {
            MessageBox.ShowYesNoDialog("Are you enjoying " + Application.productName + " ?", "Yes", () =>
            {
                MessageBox.ShowRatepanel(Application.productName);
            }, "No", () =>
            {
                OnRatemeDialogClose();
                MessageBox.Instance().CloseMessageBox();
            });
        }
        else
        {
            MessageBox.ShowYesNoDialog("Would you like to rate us?", "Yes", () =>
            {
                OnRatemeDialogClose();
                SDKManager.Instance().ShowGameRatePage();
            }, "No", () =>
            {
                OnRatemeDialogClose();
            });
        }
    }

    public void OnShowRateMe()
    {
        // Moving the baseline first means the next dialog needs another full interval of new
        // levels.
        UpdatePreLevel();
        AddShowRateMe();
        CheckLevelTrigger();
    }

    [ContextMenu("ResetPlayerPrefs")]
    public void ResetPlayerPrefs()
    {
        PlayerPrefs.DeleteKey(nowShowRatemeCountPrefsKey);
        PlayerPrefs.DeleteKey(preLevelPrefsKey);
        PlayerPrefs.DeleteKey(nowLevelPrefsKey);
    }
    #endregion

    #region Match Prefers
    public static string List2String(List<string> array)
    {
        string ret = string.Empty;
        if (array != null && array.Count > 0)
        {
            for (int i = 0; i < array.Count; i++)
            {
                ret += array[i] + ",";
            }
            // Drops the trailing comma, so ["a","b"] builds "a,b," and returns "a,b"; a null or
            // empty list gives an empty string.
            ret = ret.Substring(0, ret.Length - 1);
        }
        return ret;
    }

    public static string[] String2Array(string str)
    {
        return str.Split(new char[] { ',' });
    }

    public static void String2List(ref List<string> array, string str)
    {
        array.Clear();
        array.AddRange(String2Array(str));
        // Splitting an empty string yields one empty entry, removed here so an empty pref gives
        // zero IDs.
        if (string.IsNullOrEmpty(array[0]))
        {
            array.RemoveAt(0);
        }
    }
    #endregion

    #region Set Dely Call
    public void ShowRatemeDialogWithCheck(UnityAction callBack)
    {
        Debug.Log("ShowRateMeDialogWithCheck : " + sceneChangeFlagWhileDelay + " canShowDialgoNow : " + canShowDialgoNow + " --> " + Time.time);
        if (!sceneChangeFlagWhileDelay)
        {
            if (canShowDialgoNow)
            {
                ShowRatemeDialog();
            }
            else
            {
                OnRatemeDialogClose();
            }

        }
        else
        {
            OnRatemeDialogClose();
        }
    }

    public void OnLevelWasLoaded()
    {
        // A scene load marks the pending check as stale, so ShowRatemeDialogWithCheck closes
        // instead of showing. When dialogs are not tied to the completion menu, the dialog is
        // shown here instead, once, by clearing the cached flag.
        sceneChangeFlagWhileDelay = true;
        if (!onlyShowDiaglogAfterGameCompleteMenu)
        {
            if (canShowDialgoNow)
            {
                canShowDialgoNow = false;
                ShowRatemeDialog();
            }
        }
    }

    public void OnRatemeDialogClose()
    {
        Debug.Log("OnRatemeDialogClose : " + Time.time);
        if (onCloseCallBack != null)
        {
            // Cleared before the call so a callback that triggers another close cannot run twice.
            UnityAction callback = onCloseCallBack;
            onCloseCallBack = null;
            callback();
        }
    }


    /// <summary>
    /// Counts completed level IDs straight from PlayerPrefs, so it works without an instance.
    /// </summary>
    public static int PlayedLevelCount()
    {
        List<string> array = new List<string>();
        String2List(ref array, PlayerPrefs.GetString(nowLevelPrefsKey, string.Empty));
        return array.Count;
    }
    #endregion
}
