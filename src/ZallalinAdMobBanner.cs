/*
 * Manages one shared AdMob banner through ZallalinSDK so it can be reused across components.
 * Static fields remember the last requested size and layout and whether the network reported a
 * loaded banner, so a component asking for the same size only repositions and shows it instead of
 * loading again. Start waits 2 seconds before the first load of the session. CloseBanner hides a
 * ready banner or replaces an unready one with a hidden reload. MoreGamesManager show and close
 * events hide the banner and bring it back. quitFlag stops calls into the SDK and the manager
 * during application quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelbeVel.Common;

public class ZallalinAdMobBanner : ZallalinComponent
{
	private static AdmobAd.BannerAdType preSizeType;
	private static AdmobAd.AdLayout preLayoutType;
	/// <summary>
	/// Set by OnReceiveAd and cleared by OnFailedToReceiveAd and by every fresh load; shared by all
	/// instances.
	/// </summary>
	private static bool bannerAdReadyFlag;
    public AdmobAd.BannerAdType bannerType;
    public AdmobAd.AdLayout adLayoutPosition;
	private bool isbanneron=false;
	public bool moreGamesHasShowFlag;
	private bool quitFlag;
    public static bool IsAdmobBannerReady()
    {
        return IsAdmobBannerReady(preSizeType);
    }

    /// <summary>
    /// True only when targetType matches the size of the last load and that load has reported
    /// success.
    /// </summary>
    public static bool IsAdmobBannerReady(AdmobAd.BannerAdType targetType)
    {
        if (preSizeType == targetType)
        {
            return bannerAdReadyFlag;
        }
        return false;
    }
	
	void OnEnable()
	{
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		MoreGamesManager.GetInstance().ShowEventHandler.AddListener(OnMoreGamesShow);
		MoreGamesManager.GetInstance().CloseEventHandler.AddListener(OnMoreGamesHide);
	}
	
	void OnDisable()
	{
        Debug.Log(gameObject.name + "--> On Disable Quit Flag : " + quitFlag);
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;

        if (Application.isPlaying && !quitFlag)
        {
            MoreGamesManager.GetInstance().ShowEventHandler.RemoveListener(OnMoreGamesShow);
            MoreGamesManager.GetInstance().CloseEventHandler.RemoveListener(OnMoreGamesHide);
        }
		if (isbanneron) {
			CloseBanner ();
		}			
	}

    static bool hasInitAdmob = false;
    IEnumerator Start()
    {
        float delayTime = 0;
        // Only the first banner of the session waits 2 seconds; once hasInitAdmob is set, later
        // components use a delay of 0.
        if (!hasInitAdmob)
        {
            delayTime = 2;
        }
        yield return new WaitForSeconds(delayTime);
        LoadBannerAd();
        yield return null;
    }

    public void LoadBannerAd()
    {
		// A full load happens when none has been made yet, the size changed, or the last load
		// failed. It passes moreGamesHasShowFlag as hide, so the banner stays hidden while more
		// games is showing.
		if (!hasInitAdmob || preSizeType != bannerType || !bannerAdReadyFlag) {
			preSizeType = bannerType;
			preLayoutType = adLayoutPosition;
			hasInitAdmob = true;
			bannerAdReadyFlag = false;
			ZallalinSDK.Instance ().LoadBannerAd (bannerType, adLayoutPosition, moreGamesHasShowFlag);
		} else {
			// Same size and already loaded: the banner only moves to this component's layout, and
			// it is shown unless more games is open.
			preLayoutType = adLayoutPosition;		
			ZallalinSDK.Instance ().RepositionBannerAd (adLayoutPosition);
			if (!moreGamesHasShowFlag) {
				ZallalinSDK.Instance ().ShowBannerAd ();
			}
		}
		isbanneron = true;
    }
	
	public void CloseBanner()
	{
        if (Application.isPlaying && !quitFlag)
        {
            isbanneron = false;
            // A loaded banner is just hidden so it can be reused; otherwise it is destroyed and
            // loaded again hidden, which clears a pending or failed load.
            if (bannerAdReadyFlag)
            {
                ZallalinSDK.Instance().HideBannerAd();
            }
            else
            {
                ZallalinSDK.Instance().DestroyBannerAd();
                ZallalinSDK.Instance().LoadBannerAd(bannerType, adLayoutPosition, true);
            }
        }
	}

    public void OnApplicationQuit()
    {
        quitFlag = true;
        Debug.Log(gameObject.name + "--> OnApplicationQuit : " + quitFlag);
    }

    void Update()
    {
    }

	public override void FreashData ()
	{
		if (ZallalinSDK.Instance ().isAdmobBannerOpen) {			
			if (!isbanneron){
				LoadBannerAd();
			}
		} else {
			CloseBanner();
		}
	}

    void OnReceiveAd()
    {
		Debug.Log (GetType () + " - OnReceiveAd() Fired.  -- " + Time.time);
        bannerAdReadyFlag = true;
    }

    void OnFailedToReceiveAd(string err)
    {
        bannerAdReadyFlag = false;
		Debug.Log (GetType () + " - OnFailedToReceiveAd() Fired. Error: " + err + " -- " + Time.time);
    }

	private void OnMoreGamesShow()
	{
		moreGamesHasShowFlag = true;
		CloseBanner();
	}

	private void OnMoreGamesHide()
	{
		moreGamesHasShowFlag = false;
		// Reload only when a banner is ready, so LoadBannerAd takes its reposition-and-show
		// branch.
		if (bannerAdReadyFlag)
		{
			LoadBannerAd();
		}
	}
}
