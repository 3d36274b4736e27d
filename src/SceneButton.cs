/*
 * One entry in the map selection list. LoadData fills the labels, preview and lock state from a
 * scene data record. Buying with coins, with real money or through a rewarded ad marks the map
 * unlocked, selects it and reloads the entry. Every button listens for FreashSceneChoose. The
 * button whose key matches the user's current scene shows its outline, moves its buy buttons to
 * the fixed buy positions, posts FreashInfo and updates the map preview, while the others park
 * their buy buttons far off screen.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
public class SceneButton :SDKComponent {

    public Text sceneName;

    public Text needCoin;

    public Text needMoney;

    public Image view;

    public Image lockImage;

    public Image outLine;

    public GameObject buyButton;
    public GameObject buyButton2;

    public GDESceneDataData data;
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");

    }
	public void LoadData (string key) {
	
        
        Main.Sington().GetGameDate().TryGetCustom<string, object, GDESceneDataData>(key,out data);
        // Preview sprites are loaded from the Resources Icon folder by the record's viewImage
        // name.
        view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
        needCoin.text =string.Empty + data.money;
        needMoney.text = string.Empty + data.usd;
        sceneName.text = data.sceneShowName.ToUpper();

        if (data.isunlcok == true)
        {
            view.color = Color.white;
            lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
        else
        {
            // Dims locked maps: white times 0.5 also halves alpha, giving (0.5, 0.5, 0.5, 0.5).
            view.color = Color.white * 0.5f;
            lockImage.gameObject.SetActive(true); buyButton.SetActive(true); buyButton2.SetActive(true);
        }

        // The buy buttons are moved up to the list's parent, beside this button rather than under
        // it, and FreashSceneChoose then places them directly.
        buyButton.transform.parent = this.transform.parent;
        buyButton2.transform.parent = this.transform.parent;


    }
    void FreashSceneChoose()
    {

        // Skips buttons notified before LoadData has set their record.
        if (data == null)
            return;

            if (Main.Sington().GetUserData().nowScene == data.Key)
            {
            outLine.gameObject.SetActive(true);
                 NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
                buyButton.transform.position = GameObject.Find("BuyPosition1").transform.position;
            buyButton2.transform.position = GameObject.Find("BuyPosition2").transform.position;

        }
            else{

            outLine.gameObject.SetActive(false);

            // Unselected buttons hide their buy buttons by moving them far below the view, leaving
            // them active.
            buyButton.transform.position = new Vector3(0, -100000, 0);
            buyButton2.transform.position = new Vector3(0, -100000, 0);
        }

        if (Main.Sington().GetUserData().nowScene == data.Key)
        {

            FindObjectOfType<MapViewInfo>().Show(view.sprite, data.sceneShowName.ToUpper(), !data.isunlcok);

            if (data.isunlcok == true)
            {
                UITween.HideTween("LockMapButton");
            }
            else
            {
                UITween.ShowTween("LockMapButton");
            }
        }
        




    }
	public void OnClick () {
	    // A first click selects the map; a second click on the already selected, unlocked map
	    // loads the Garage scene through Loading.
	    if(data.isunlcok == true&&Main.Sington().GetUserData().nowScene == data.Key)
        {
            Loading.LoadScene("Garage", "Loading");
        }
        Main.Sington().GetUserData().nowScene = data.Key;
         NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    public void OnBuy()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this MAP?", "BuyYes");

    }

    public void WhyNoAd()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "No Ad Available\n PLEASE CHECK YOUR INTERNET CONNECTION",  "", true);
    }
    public void OnBuyByRealMoney()
    {
		SDKManager.Instance().BillItem(this, data.paykey);
    }
    public override void OnRewardAdCompleted()
    {

        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        MasterAudio.PlaySound("Buy");

        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");




    }


    /// <summary>
    /// Unlocks the map the same way as the ad reward, and also turns off banner and interstitial
    /// ads.
    /// </summary>
    public override void BuySucceeded()
    {

        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
       MasterAudio.PlaySound("Buy");

        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
       


        SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();

    }


    void BuyYes()
    {
       // Checks the coins before taking them, so the balance never drops below zero here; e.g. 300
       // coins against a price of 500 opens the not-enough-cash prompt instead.
       if (Main.Sington().GetUserData().money >= data.money) { 
           Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
            LoadData(data.Key);
            MasterAudio.PlaySound("Buy");

            NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
	}
       else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
       
        

    }
    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }
}
