/*
 * Each time it is enabled, initialises AdMob with AdMobId and decides whether to request an ad. It
 * first rolls against showChangce, then checks a counter schedule kept in PlayerPrefs. If both
 * pass, it loads an interstitial or a 300x250 bottom banner, but only when the matching
 * ZallalinSDK flag is open. FreashData re-applies the banner flag later, and OnDestroy removes a
 * banner this component loaded.
 */
using UnityEngine;

public class ZallalinAdMob : ZallalinComponent {
	public string AdMobId = "ca-app-pub-0000000000000000/0000000000";
	public AdType adType = AdType.Interstitial;
	public TextAnchor bannerType = TextAnchor.UpperCenter;
	[Header("按次数率出现:")]
	public int[] showCount;
	[Header("按概率出现:")]
	public float showChangce = 1;
	[Header("数据保存的key:")]
	public string saveKey = "Ad";
	private bool isbanneron=false;
	void OnEnable () 
	{
		AdmobAd.Instance().Init(AdMobId);
		
		
		// Random.Range(0f,1f) never exceeds 1, so showChangce 1 always passes, while 0.3 lets
		// about 30% of enables continue.
		if (Random.Range(0f,1f) > showChangce)
			return;
		if (showCount.Length > 0) {
			// Example with showCount {2,3}: the first two enables raise the stored count to 1 and
			// 2 and return; the third resets it, moves the index to 1 and shows. After that, every
			// fourth enable shows, because the index stays on the last entry.
			int t = PlayerPrefs.GetInt (AdMobId+saveKey+"Timse", 0);
			int ptr = PlayerPrefs.GetInt (AdMobId+saveKey+"Index", 0);
			if (t >= showCount [ptr]) {
				PlayerPrefs.SetInt (AdMobId+saveKey+"Timse", 0);
				if (showCount.Length > ptr+1)
					PlayerPrefs.SetInt (AdMobId+saveKey+"Index", ptr + 1);
			} else {
				t ++;
				PlayerPrefs.SetInt (AdMobId+saveKey+"Timse", t);
				return;
			}
		}
		

		Debug.Log("ShowAd");       
		if (adType == AdType.Interstitial && ZallalinSDK.Instance ().isAdmobInterstitialOpen) 
		{            
			AdmobAd.Instance().LoadInterstitialAd();
		}
		
		if (adType == AdType.Banner && ZallalinSDK.Instance ().isAdmobBannerOpen) 
		{
			Debug.Log("show");
			isbanneron=true;
			AdmobAd.Instance().LoadBannerAd(new Vector2(300,250), AdmobAd.AdLayout.BottomCenter);
		}
	}

	void OnDestroy()
	{
		
		if (isbanneron) {
			AdmobAd.Instance().DestroyBannerAd();
		}
		isbanneron = false;
	}
	void Update ()
	{
		
	}

	public override void FreashData ()
	{
		if (adType == AdType.Banner) 
		{
			if (ZallalinSDK.Instance ().isAdmobBannerOpen) {
				if (!isbanneron){
					isbanneron = true;
					AdmobAd.Instance().LoadBannerAd(new Vector2(300,250), AdmobAd.AdLayout.BottomCenter);
				}
			} else {
				AdmobAd.Instance().DestroyBannerAd();
				isbanneron = false;
			}
		}
	}
	
	public enum AdType
	{
		Banner,
		Interstitial
	}
}
