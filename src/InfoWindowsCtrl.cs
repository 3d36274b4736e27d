/*
 * A single modal dialog is shown by the static AddInfo (message with yes/no/ok buttons) or
 * AddWatchADInfo (buy or watch-an-ad choice). Each call destroys any existing dialog, instantiates
 * the "Dialog" prefab from Resources, and places it under the object named "FWindow". The caller's
 * GameObject and method names are stored, and button handlers later invoke those methods through
 * SendMessage. Update polls the SDK every frame to swap the button sprite and, in single-button
 * mode, to show either the watch or the buy button. The ad path goes from OnWatchAd to SDKManager,
 * which calls OnRewardAdCompleted on this component, and that sends watchadFunction and closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : SDKComponent {

    /// <summary>
    /// Holds the most recently created dialog; both factory methods destroy whatever it references
    /// before replacing it, and CloseInfo destroys it.
    /// </summary>
    private static InfoWindowsCtrl sington;
    
	public Text info;
	public Text moneyInfo;
	public Transform body;
	public UITween bgImage;

	/// <summary>
	/// Receiver of every SendMessage call made by the buttons; messFunction is the method name sent
	/// by OnYes.
	/// </summary>
	public GameObject messTarget;
	public string messFunction;
    public string noFunction;

	public GameObject ok;
	public GameObject yes;
	public GameObject no;

    public GameObject closeButton;

    public GameObject buyOBJ;
    public GameObject watchOBJ;

    /// <summary>
    /// Selects which buttons PlayButton2 reveals: only ok when true, the buy, watch, yes and no
    /// buttons when false.
    /// </summary>
    public bool istip;
    //单个按钮的情况下
    public Text itembuyText;

    public Image buttonimage;
    public Sprite noad;
    public Sprite havead;

    public Sprite haveoil;

    public string watchadFunction;

    /// <summary>
    /// Only Update reads this; when true, one of buyOBJ or watchOBJ is shown in ok's place
    /// depending on ad availability.
    /// </summary>
    public bool isSingleButton;

    /// <summary>
    /// Method sent to messTarget by Close when not empty, so it also runs after a completed reward
    /// ad.
    /// </summary>
    public string backcall;
    public	void OnYes(){
		messTarget.SendMessage (messFunction);
		Destroy (gameObject);
	}
	public	void OnNo(){
        // The no callback is optional and is skipped when no name was given or the target is gone.
        if (noFunction != string.Empty && messTarget != null)
        {
            messTarget.SendMessage(noFunction);
        }
		Destroy (gameObject);
	}
    public void PlayButton()
    {
        info.GetComponent<UITween>().Show();
    }

    public void PlayButton2()
    {
        if (istip)
        {
            ok.GetComponent<UITween>().Show();
        }
        else
        {
            buyOBJ.GetComponent<UITween>().Show();
            watchOBJ.GetComponent<UITween>().Show();

            yes.GetComponent<UITween>().Show();
            no.GetComponent<UITween>().Show();
        }
    }
    /// <summary>
    /// Runs every frame, so the buttons follow ad readiness while the dialog stays open.
    /// </summary>
    void Update()
    {
        if(SDKManager.Instance().IsRewardAdReady())
        {
            if (isSingleButton)
            {
                watchOBJ.SetActive(true);
                buttonimage.sprite = haveoil;
                buyOBJ.SetActive(false);
                // Moves the single visible button onto ok's position so the layout keeps one
                // centred button.
                watchOBJ.GetComponent<RectTransform>().anchoredPosition = ok.GetComponent<RectTransform>().anchoredPosition;
            }
            else
            {
                buttonimage.sprite = havead;
            }
        }
        else
        {
            if (isSingleButton)
            {
                buttonimage.sprite = noad;
                buyOBJ.SetActive(true);
                watchOBJ.SetActive(false);
                buyOBJ.GetComponent<RectTransform>().anchoredPosition = ok.GetComponent<RectTransform>().anchoredPosition;
            }
            else
            {
                buttonimage.sprite = noad;
            }
        }
    }
    //用于点击后，播放广告
    public void OnWatchAd()
    {
        // Does nothing unless a watch-ad method name was supplied.
        if (watchadFunction != string.Empty)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                // Passes this component so the SDK can call OnRewardAdCompleted back on it.
                SDKManager.Instance().WatchRewardAd(this);
            }
            else
            {
                // AddInfo replaces the static reference with a plain tip dialog that targets this
                // object, and Close then sends backcall and destroys this window.
                AddInfo(gameObject, "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", string.Empty, true, string.Empty, string.Empty);
                Close();
            }
        }
    }
    //用于广告播放完成的回调函数
    public override void OnRewardAdCompleted()
    {
        // Logs the name of the reward method about to run.
        Debug.Log("看广告成功执行事件："+ watchadFunction);
		messTarget.SendMessage (watchadFunction);
		Close ();
    }
    
    public void Close()
    {
        if(backcall!=string.Empty)
        messTarget.SendMessage(backcall);
        Destroy(gameObject);
    }
    /// <summary>
    /// Static close that needs no instance reference; it does nothing when no dialog exists.
    /// </summary>
    public static void CloseInfo()
    {
        if (sington != null)
            Destroy(sington.gameObject);
    }
	/// <summary>
	/// Optional arguments default to empty strings, so a bare call shows a message whose no
	/// callback is skipped.
	/// </summary>
	public static void AddInfo(GameObject target,string info,string yesFunction ="",bool isTip = false,string nofunction="",string iteminfo="")
    {
        
		if (sington != null) {
			Destroy (sington.gameObject);
		}
		sington = ((GameObject)Instantiate (Resources.Load ("Dialog"))).GetComponent<InfoWindowsCtrl>();
		sington.info.GetComponent<UITween> ().SetShow ();
		sington.ok.GetComponent<UITween> ().SetShow ();
		sington.yes.GetComponent<UITween> ().SetShow ();
		sington.no.GetComponent<UITween> ().SetShow ();
        sington.watchOBJ.SetActive(false);
        sington.buyOBJ.SetActive(false);
        sington.bgImage.Show ();
		// GameObject.Find returns null when no "FWindow" exists, and reading its transform would
		// then throw.
		sington.transform.parent = GameObject.Find ("FWindow").transform;
		sington.transform.localScale = Vector3.one;
		sington.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
		sington.info.text = info;
		sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        sington.istip = isTip;
        sington.closeButton.gameObject.SetActive(false);
        // When iteminfo is empty, the prefab's own moneyInfo text is kept.
        if(iteminfo!=string.Empty)
        sington.moneyInfo.text = iteminfo;

    }

    /// <summary>
    /// buyFunction is stored in messFunction, the same field OnYes sends, while watchadFunction and
    /// backcall drive the ad path.
    /// </summary>
    public static void AddWatchADInfo(GameObject target, string info,string itemtext = "",string buyFunction="",  string watchadFunction = "", string backcall = "")
    {

        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.buyOBJ.GetComponent<UITween>().SetShow();
        sington.watchOBJ.GetComponent<UITween>().SetShow();

        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.itembuyText.text = itemtext;
        sington.messTarget = target;
        sington.messFunction = buyFunction;
        sington.watchadFunction = watchadFunction;
        sington.backcall = backcall;


        // Hides yes, no and ok so only the buy and watch buttons remain.
        sington.yes.SetActive(false);
        sington.no.SetActive(false);
        sington.ok.SetActive(false);


        sington.bgImage.Show();
    }
}
