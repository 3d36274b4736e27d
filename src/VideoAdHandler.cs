/*
 * Starts Unity Ads once per scene start, plays a rewarded video on request, runs the caller's
 * action when it completes, then points the on-load ad at the default zone.
 */
using UnityEngine;
using MemoryLib;
using System;
using UnityEngine.SceneManagement;


public class VideoAdHandler : MonoBehaviour
{
    
    public static VideoAdHandler instance;
    /// <summary>
    /// Holds only the latest action; a second request before completion replaces it.
    /// </summary>
    System.Action callBack;

    void OnEnable()
    {
        // The most recently enabled handler becomes the shared instance.
        VideoAdHandler.instance = this;
    }

    void Start()
    {
        try
        {
       
            // Skips setup when the service already runs or no id is configured.
            if (!UnityEngine.Advertisements.Advertisement.isInitialized && !string.IsNullOrEmpty(vg_interstitial.unityAdsid))
            {
                UnityEngine.Advertisements.Advertisement.Initialize(vg_interstitial.unityAdsid, false);
            }
            
            // Logs even when initialization was skipped.
            Debug.Log("Advertisement has been Initialize with (" + vg_interstitial.unityAdsid + "," + vg_interstitial.unityAdPlatForm + ") " + Time.time);
        }
        catch
        {
            Debug.LogError("Advertisement Initialize Error");
        }
    }

    public void ShowAdvertisement(System.Action cb)
    {
        callBack = cb;
        UnityAdsHelper.ShowAd(ZallalinSDK.rewardUnityVideoZoneId(),OnVideoCompleted);
       

        (FindObjectOfType(typeof(ShowAdOnLoad)) as ShowAdOnLoad).zoneID = ZallalinSDK.defaultUnityVideoZoneId();

    }


    void OnVideoCompleted()
    {
        callBack.Invoke();
    }
}
