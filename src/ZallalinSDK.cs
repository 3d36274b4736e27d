/*
 * Persistent singleton that gathers the game's ad, purchase and video-ad calls. Instance() loads a
 * prefab from Resources or builds an empty object. Awake keeps the first instance across scenes,
 * destroys duplicates, reads the three ad on/off flags from PlayerPrefs and makes sure a Unibill
 * object exists. The flags gate AdMob banner loads, shows and repositions and interstitial
 * requests; the Close/Open…AllTheTime methods store them, and after any purchase CheckAdState can
 * switch banner and interstitial off for good. Purchases and rewarded videos record the requesting
 * ZallalinComponent in messTarget, and completion notifies it only if it is still in the scene.
 */
using System;
using UnityEngine;

public class ZallalinSDK : MonoBehaviour {

	/// <summary>
	/// When true, any recorded purchase makes CheckAdState turn banner and interstitial ads off and
	/// store that choice.
	/// </summary>
	public bool alwayCloseAllAdsAfterPurchaseSuccess = true;
	/// <summary>
	/// These inspector values are only defaults: InitAd replaces each one with its stored
	/// PlayerPrefs value when a value exists.
	/// </summary>
	public bool isAdmobBannerOpen = true;
	public bool isAdmobInterstitialOpen = true;
	public bool isHouseadOpen = true;
	
    public enum UnityVideoAdPlatForm
    {
        Monetize,
        Advertise
    }

    #region instance
	/// <summary>
	/// The component that started the last purchase or rewarded video; OnBuy and
	/// WatchRewardUnityVideoAdComplete call back into it.
	/// </summary>
	ZallalinComponent messTarget;
	string messInfo;
	static bool _instanceFound = false;
	String InterstitialAdID = "ca-app-pub-0000000000000000/0000000000";
    /// <summary>
    /// Names the object after the type, which is also the resource name Instance() looks up.
    /// </summary>
    void Reset()
    {
        gameObject.name = typeof(ZallalinSDK).ToString();
    }

    void Awake()
    {
        // A second instance destroys its whole game object at once, so none of the init steps
        // below run twice.
        if (instance != null && instance != this)
        {         
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            InitAd();
            InitGoogleAnalytics();
            InitBill();
            CheckRequireItems();
        }
    }

    void Start()
    {
        // The purchase check runs half a second after Start instead of inside Awake.
        Invoke("CheckAdState", 0.5f);
    }
	#endregion

	#region 功能

    void CheckAdState()
    {
        Debug.Log("Check Ad State : " + alwayCloseAllAdsAfterPurchaseSuccess + " --> " + Time.time);
        // TotalPurchaseCount sums counts over every item, so any purchased item, consumable or
        // not, switches ads off here.
        if (alwayCloseAllAdsAfterPurchaseSuccess && TotalPurchaseCount() > 0)
        {
            CloseAdMobeBannerAllTheTime();
            CloseAdMobeInterstitialAllTheTime();
        }
    }

	void Update () 
	{
		// Hidden debug switch: more than 30 consecutive clicks inside the 100x100 pixel corner at
		// the screen origin turn on showDebug, and a click anywhere else resets the count. Nothing
		// in this class turns it off again.
		if(Input.GetMouseButtonDown (0))
		{
			if(Input.mousePosition.x<100&&Input.mousePosition.y<100)
			{
				showDebugTime++;
				if(showDebugTime>30)showDebug=true;
			}
			else
			{
				showDebugTime=0;
			}
		}
	}
	
	void OnFocusChanged (bool focus) 
	{	
	}
	
	void InitGoogleAnalytics ()
	{
		
	}

	void InitBill ()
	{
		
	}
	#endregion
	
	#region 邦定物体
	int showDebugTime = 0;
	bool showDebug=false;
	public void BillItem(ZallalinComponent target,String id)
	{	
		// The target is stored before the purchase starts so OnBuy knows whom to notify.
		messTarget = target;		
		Unibiller.initiatePurchase(id);
	}
	#endregion
	
	#region 购买

    public void InitCanRestoreFlag()
    {
        // The flag is stored as int 1 or 0; a missing key reads as 0, meaning restore has not
        // succeeded.
        _canRestore = PlayerPrefs.GetInt("CanRestorePurchaseItem", 0) == 1 ? true : false;
    }

    bool _canRestore = false;
    public bool canRestoreFlag
    {
        get
        {
            return _canRestore;
        }
        // Writes PlayerPrefs only when the value actually changes.
        private set
        {
            if (_canRestore != value)
            {
                _canRestore = value;
                PlayerPrefs.SetInt("CanRestorePurchaseItem", _canRestore ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Returns true only when a restore has succeeded before, id names a known non-consumable item,
    /// and that item's purchase count is above 0; only then is restoreAction invoked with id. An
    /// unknown id or a consumable item gives false.
    /// </summary>
    public bool CheckRestoreItem(string id, Action<string> restoreAction = null)
    {
        bool r = false;
        if (_canRestore)
        {
            PurchasableItem item = Unibiller.GetPurchasableItemById(id);
            if (null != item && PurchaseType.NonConsumable == item.PurchaseType)
            {
                if (Unibiller.GetPurchaseCount(item) > 0)
                {
                    r = true;
                }
            }
        }

        if (r && null != restoreAction)
        {
            restoreAction(id);
        }

        return r;
    }

    public void OnBuy()
    {
        // Ads are switched off before the buyer is told. The buyer is notified only if it is still
        // one of the scene's live ZallalinComponent objects, so a destroyed or null messTarget
        // receives nothing.
        CheckAdState();
        ZallalinComponent[] comps = FindObjectsOfType<ZallalinComponent>();
        foreach (ZallalinComponent item in comps)
        {
            if (item == messTarget)
            {
                messTarget.BuySucceeded();
            }
        }
    }

    public void RestoreTransactions()
    {
        Unibiller.restoreTransactions();
    }

    public void onTransactionsRestoredEvent(bool result)
    {
        // Only a successful restore sets the stored flag; a failure leaves any earlier value as it
        // was.
        if (result)
        {
            canRestoreFlag = result;
            MessageBox.ShowTip("Restore Purchase success!", "OK", null);
            Debug.Log("Can Be Restore items");
        }
        else
        {
            Debug.Log("Restore Transactions Fail");
        }
    }
	#endregion
	
	#region unityVideo
    public bool IsDefaultUnityVideoAdReady()
    {
        InitUnityVideoAd();
        return UnityAdsHelper.IsReady(defaultUnityVideoZoneId());
    }

    /// <summary>
    /// Advertise gives "defaultZone" and "rewardedVideoZone"; any other platform gives "video" and
    /// "rewardedVideo".
    /// </summary>
    public static string defaultUnityVideoZoneId()
    {
        return vg_interstitial.unityAdPlatForm ==  UnityVideoAdPlatForm.Advertise ? "defaultZone" : "video";
    }

	public static string rewardUnityVideoZoneId()
	{
		return vg_interstitial.unityAdPlatForm ==  UnityVideoAdPlatForm.Advertise ? "rewardedVideoZone" : "rewardedVideo";
	}

	public bool IsRewardUnityVideoAdReady()
	{
		InitUnityVideoAd();
		return UnityAdsHelper.IsReady(rewardUnityVideoZoneId());
	}

	public void WatchRewardUnityVideoAd(ZallalinComponent target)
	{
		messTarget = target;
		InitUnityVideoAd();
		// Completion is routed through WatchRewardUnityVideoAdComplete, which notifies the stored
		// target.
		VideoAdHandler.instance.ShowAdvertisement(WatchRewardUnityVideoAdComplete);
	}

    /// <summary>
    /// Creates the VideoAdHandler once, as a child of this persistent object; an exception is
    /// logged and swallowed.
    /// </summary>
    void InitUnityVideoAd()
    {
		if (VideoAdHandler.instance == null)
		{
			try 
			{
				VideoAdHandler.instance = new GameObject("VideoAdHandler").AddComponent<VideoAdHandler>();

				DontDestroyOnLoad(VideoAdHandler.instance.gameObject);
				VideoAdHandler.instance.transform.parent = transform;
			} 
			catch
			{
				Debug.Log ("InitUnityVideoAd : Error");
			}
		}
    }

    public void WatchRewardUnityVideoAdComplete()
    {
        ZallalinComponent[] comps = FindObjectsOfType<ZallalinComponent>();
        foreach (ZallalinComponent item in comps)
        {
            if (item == messTarget)
            {
                messTarget.OnUnityVideoAdCompleted();
            }
        }
    }
	
	#endregion

    #region Uniibill Items
    public void CheckRequireItems()
    {
        // Instantiates the "Unibill" resource only when Unibiller is not yet initialised and no
        // UnibillDemo exists in the scene.
        if (!Unibiller.Initialised && FindObjectOfType<UnibillDemo>() == null)
        {
            Instantiate(Resources.Load("Unibill"));
          }
    }
    #endregion

    #region ad priority
	public void change_priority(int num)
	{
		// A missing AdsHandler logs an error and returns; any exception from the handler is logged
		// and swallowed.
		try
		{
			if (AdsHandler.Instance == null)
			{
				Debug.LogError("Ads Handler is Null!");
				return;
			}
			AdsHandler.Instance.change_priority(num);
            Debug.Log("change_priority to :" + num);
		}
		catch
		{
            Debug.Log("change_priority Exception" + Time.time);
		}
	}
	
    #endregion

	#region initad
    private void InitAd()
    {
		// A stored 0 means false and any other number means true; a missing key falls back to the
		// inspector value, for example inspector true with stored 0 gives false.
		isAdmobBannerOpen = PlayerPrefs.GetInt("IsZallalinSDKBannerOpen", isAdmobBannerOpen ? 1 : 0) == 0 ? false : true;
		isAdmobInterstitialOpen = PlayerPrefs.GetInt("IsZallalinSDKInterstitialOpen", isAdmobInterstitialOpen ? 1 : 0) == 0 ? false : true;
		isHouseadOpen = PlayerPrefs.GetInt("IsZallalinSDKHouseAdOpen", isHouseadOpen ? 1 : 0) == 0 ? false : true;
	}
    #endregion
	#region interstitial ad
    void OnReceiveAdInterstitial()
	{
	}
	
	void OnFailedToReceiveAdInterstitial(string err)
	{

	}
	
	void OnDismissScreenInterstitial()
	{
		
	}
	bool isloadInterstitialSucceed=false;
	void OnGUI(){
		// The overlay at (10,10), 200x200, is drawn only after the hidden corner clicks unlock it.
		if(showDebug)
		GUI.TextArea(new Rect(10,10,200,200),info+"-isload"+isloadInterstitialSucceed.ToString());
	}
	#endregion
	
	#region 修改启动状态
	/// <summary>
	/// Each Close/Open method stores its flag for InitAd to read on later launches and sets the
	/// live field. None of them loads or removes ads; FreashZallalinComponents lets components
	/// react.
	/// </summary>
	public void CloseAdMobeBannerAllTheTime ()
	{
		PlayerPrefs.SetInt ("IsZallalinSDKBannerOpen", 0);
		Debug.Log (GetType () + " - CloseAdMobeBannerAllTheTime() Fired");
        isAdmobBannerOpen = false;
	}

	public void OpenAdMobeBannerAllTheTime ()
	{
		PlayerPrefs.SetInt ("IsZallalinSDKBannerOpen", 1);
		Debug.Log (GetType () + " - OpenAdMobeBannerAllTheTime() Fired");
        isAdmobBannerOpen = true;
	}

	public void CloseAdMobeInterstitialAllTheTime()
	{
		PlayerPrefs.SetInt ("IsZallalinSDKInterstitialOpen", 0);
		Debug.Log (GetType () + " - CloseAdMobeInterstitialAllTheTime() Fired");
        isAdmobInterstitialOpen = false;
	}

	public void OpenAdMobeInterstitialAllTheTime()
	{
		PlayerPrefs.SetInt ("IsZallalinSDKInterstitialOpen", 1);
		Debug.Log (GetType () + " - OpenAdMobeInterstitialAllTheTime() Fired");
        isAdmobInterstitialOpen = true;
	}

	public void CloseHouseAdAllTheTime()
	{
		PlayerPrefs.SetInt ("IsZallalinSDKHouseAdOpen", 0);
		Debug.Log (GetType () + " - CloseHouseAdAllTheTime() Fired");
		isHouseadOpen = false;
	}

	public void OpenHouseAdAllTheTime()
	{
		PlayerPrefs.SetInt ("IsZallalinSDKHouseAdOpen", 1);
		Debug.Log (GetType () + " - OpenHouseAdAllTheTime() Fired");
		isHouseadOpen = true;
	}

	#endregion
	string info = string.Empty;
	#region show Interstisial Admob
    public void FreashZallalinComponents()
    {
        // Calls FreashData on every ZallalinComponent in the scene; for example, banners load or
        // close after a flag change.
        ZallalinComponent[] comps = FindObjectsOfType<ZallalinComponent>();
        foreach (ZallalinComponent item in comps)
        {
            item.FreashData();
        }
    }

	public void ShowInterstisialAdmob (string id)
	{
        Debug.Log(string.Format("ShowInterstisialAdmob : {0} , Priority_Ad( 1 Admob , 2 UnityAds , 3 Own Ad): {1} --> Time : {2}", isAdmobInterstitialOpen, AdsHandler.Priority_Ad, Time.time));
		// Nothing is requested when the interstitial flag is off or no AdsHandler exists; handler
		// exceptions are logged and swallowed.
		if (isAdmobInterstitialOpen) {
			try{
				if(AdsHandler.Instance != null)
                    AdsHandler.Instance.LoadAd();
			} catch {
				Debug.Log ("Show Interstisial Error");
			}
		}
	}
    #endregion
    #region 通知Ad服务做相应的操作
	public void LoadBannerAd(AdmobAd.BannerAdType adType, AdmobAd.AdLayout layout, bool hide = false) {
        Debug.Log(string.Format("LoadBannerAd : {0} --> Hide : {1} --> Time :{2}", isAdmobBannerOpen, hide, Time.time));
        if (isAdmobBannerOpen) {
			try {
                AdmobAd.Instance().LoadBannerAd(adType, layout, hide);
			} catch {
				Debug.Log ("Load Banner Error");
			}
		}
	}

	public void ShowBannerAd() {
        Debug.Log("ShowBanner : " + isAdmobBannerOpen + "--> Time :" + Time.time);
		if (isAdmobBannerOpen) {
			try	{
                AdmobAd.Instance().ShowBannerAd();
			} catch {
				Debug.Log ("Show Banner Error");
			}
		}
	}

    public void RepositionBannerAd(AdmobAd.AdLayout layout)
    {
        Debug.Log("RepositionBannerAd : " + isAdmobBannerOpen + "--> Time :" + Time.time);
        if (isAdmobBannerOpen)
        {
            try
            {
                AdmobAd.Instance().RepositionBannerAd(layout);
            }
            catch
            {
                Debug.Log("RepositionBannerAd Error");
            }
        }
    }

	/// <summary>
	/// Unlike the load, show and reposition calls, hiding and destroying ignore isAdmobBannerOpen,
	/// so a banner can still be removed after the flag goes off.
	/// </summary>
	public void HideBannerAd() {
        Debug.Log("HideBannerAd : --> Time :" + Time.time);
		try	{
            AdmobAd.Instance().HideBannerAd();
		} catch {
			Debug.Log ("Hide Banner Error");
		}
	}

	public void DestroyBannerAd() 
	{
        Debug.Log("DestroyBannerAd : --> Time :" + Time.time);
		try	{
			AdmobAd.Instance().DestroyBannerAd();
		} catch {
			Debug.Log ("Destroy Banner Error");
		}
	}
    #endregion

	static ZallalinSDK instance = null;
	/// <summary>
	/// Prefers a ZallalinSDK prefab in Resources; instantiating either form runs Awake, which also
	/// assigns instance, and the rename drops any "(Clone)" suffix.
	/// </summary>
	public static ZallalinSDK Instance ()
	{
		if (instance == null) 
		{
			ZallalinSDK res=Resources.Load<ZallalinSDK>(typeof(ZallalinSDK).ToString());
			if(res!=null)
			{
				instance=Instantiate(res);
			}
			else
			{
				GameObject go = new GameObject(); 
				go.AddComponent<ZallalinSDK>();
				instance=go.GetComponent<ZallalinSDK>();
			}
			instance.name="ZallalinSDK";
			return instance;
		} 
		else
		{
			return instance;
		}
	}

    /// <summary>
    /// Sums Unibiller.GetPurchaseCount over every purchasable item and logs a per-item breakdown;
    /// with no items it returns 0.
    /// </summary>
    public int TotalPurchaseCount()
    {
        PurchasableItem[] items = Unibiller.AllPurchasableItems;
        int totalCount = 0;
        int c = 0;
        string info = string.Empty;
        for (int i = 0; i < items.Length; i++)
        {
            c = Unibiller.GetPurchaseCount(items[i]);
            totalCount += c;
            info +=  "id : " + items[i].Id + ", Count : " + c + " \n";
        }
        info = "Total Purchase Count : " + totalCount + "\n" + info;
        Debug.Log(info);
        return totalCount;
    }
}
