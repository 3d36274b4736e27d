/*
 * Keeps a rate-me opt-out flag in PlayerPrefs and opens the Android store page for this app,
 * turning the prompt off when the page is opened.
 */
using UnityEngine;

public class AppInfos : MonoBehaviour {

    public string AndroidBundleID;
    public string iOSAppID;

    public string ratemePrefsKey = "ratemeDisabled";

    public bool IsRatemeDisabled
    {
        get
        {
            // A missing key reads as 0, so the prompt starts enabled.
            return (PlayerPrefs.GetInt(ratemePrefsKey, 0) == 1) ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt(ratemePrefsKey, value ? 1 : 0);
        }
    }

    public void ResetRateme()
    {
        IsRatemeDisabled = false;
    }

    public void ShowGameRatePage()
    {
        IsRatemeDisabled = true;
        AndroidBundleID = Application.bundleIdentifier;
        Application.OpenURL("market://details?id=" + AndroidBundleID);
    }
}
