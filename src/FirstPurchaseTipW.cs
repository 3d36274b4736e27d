/*
 * Runs the first-purchase reward sequence and grants the reward. PlayAnim starts the UI animation.
 * Four seconds later it plays and hides the reward animations, hides the particles and the
 * Congratulation tween, and calls GetReward. After the first animation's time it pops this widget.
 * GetReward adds coinNumber to the user's money and unlocks two cars, through the Garage when one
 * exists in the scene. Otherwise it marks the first two Car entries directly, then posts
 * FreashPage.
 */
using System.Collections.Generic;
using milaTor.Widget;
using UnityEngine;
using DG.Tweening;
using GameDataEditor;
public class FirstPurchaseTipW : Widget {
	
	public int coinNumber = 100000;
	public GetRewardAnim[] anims;
	public UiAnimation uiAnimation;
	public GameObject[] particl;

    public List<GDECarData> cars = new List<GDECarData>();
	protected override void Awake()
	{

	
	}
    void Start()
    {
    }
	[ContextMenu("PlayAnim")]
	public void PlayAnim(){
		uiAnimation.StartPlay ();
		// The true argument makes DOTween's delay ignore Time.timeScale.
		DOVirtual.DelayedCall (4f, () => {
			for(int i=0;i<anims.Length;i++){
				anims[i].PlayAnim ();
				anims[i].gameObject.SetActive(false);
			}
			particl[0].SetActive(false);
			particl[1].SetActive(false);

			UITween.HideTween("Congratulation");

			GetReward ();

			DOVirtual.DelayedCall (anims [0].animTime, () => {
				WidgetManager.Instance.Pop (true);

			}, true);

		}, true);
	}

	public void  GetReward () {
        Main.Sington ().GetUserData ().money = Main.Sington ().GetUserData ().money + coinNumber;

        if (FindObjectOfType<Garage>() != null)
        {
        	FindObjectOfType<Garage>().firstPurchaseReward();
        }
        else
        {
			List<string> lstKey = Main.Sington().GetKeysBySchema("Car");
			for (int i = 0; i < lstKey.Count; i++)
			{
				GDECarData carData;

				GameDataEditor.DictionaryExtensions.TryGetCustom  (GameDataEditor.GDEDataManager.DataDictionary, lstKey[i], out carData);
				cars.Add(carData);
			}
			// Needs at least two Car keys; this marks the first two in key order.
			cars[0].isunlcok = true;
			cars[1].isunlcok = true;

        }

        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
	}
    void OnDestroy()
    {
        DestroyWidget();
    }
}
