/*
 * Drives the in-game HUD and result panels of a parking round. It redraws a clock from
 * gameRule.time every frame and opens the pause, win and fail panels through named UITween
 * animations. It fills the win panel from comma-separated label pairs and switches object groups
 * on or off by game mode. Other components learn of control changes through the "FreashCtrl"
 * notification, which is posted at start and again whenever the pause panel closes.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;
using DarkTonic;
public class CarParkUICtrl : MonoBehaviour {
	public CarParkGameRule gameRule;
	public MissionInfoUI missionInfoUI;
	public Text gameTimeText;
	public Text infoText;
	public GameObject pause;
	public GameObject win;
	public GameObject fail;
	public	Text starBonue;
	public	Text	timeBonus;
	public Text goodsBonus;
	public Text totalBonus;
	public Text starInfo;
	public Text timeInfo;
	public Text goodInfo;
	public Text bestTime;
	public Text peopleCountText;
	public GameObject blackmask;
	public bool isShowFail;
	public List<GameObject> gameUIControl = new List<GameObject>();
	public List<GameObject> ObjectInPromode = new List<GameObject>();
	public List<GameObject> ObjectInFreeMode = new List<GameObject>();
	public GameObject[] ctrls;
	public TwoStateButton[] cameraButtons;
	public Button skipWalkingAnimationButton;
	public  int nowGameGetMoney;
	public Text OverInfo;
	void Start()
	{
		// The delay keeps the black mask over the scene for its first half second before it is
		// destroyed.
		Destroy (blackmask, 0.5f);
		FreashCtrl();
	}
	public void OpenPause()
	{
		pause.SetActive (true);
		UITween.ShowTween ("Pause");
	}
	public void ClosePause()
	{
		FreashCtrl();
		UITween.HideTween ("Pause");
		// The final true makes the delayed call ignore Time.timeScale, so the panel is deactivated
		// after one real second even while the game is paused, which leaves the hide tween time to
		// play.
		DOVirtual.DelayedCall (1f, delegate {
			pause.SetActive (false);
		},true);
	}
	public void OpenFail()
	{
		// The flag lets the fail panel open only once, because it is never cleared in this class.
		if (!isShowFail) {
				fail.SetActive (true);
				UITween.ShowTween ("Fail");
				isShowFail = true;
		}
	}
	public void FreashCtrl()
	{
		NotificationCenter.DefaultCenter.PostNotification (this,"FreashCtrl");
	}
	public void OpenWin()
	{
		win.SetActive (true);
		UITween.ShowTween ("win");
	}
	public string GetTimeString(float mtime)
	{
		// Example: 125.7 s gives m = 2 and s = 5, returned as "02:05"; past 99 minutes the minutes
		// field grows beyond two digits.
		int m = (int)(mtime/60);
		int s = (int)(mtime - m*60);
		return m.ToString ("00")+":"+s.ToString ("00");
	}
	public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB,int Personbonus)
	{
		nowGameGetMoney = timeB;
		starBonue.text = string.Empty + starB;
		timeBonus.text = string.Empty + timeB;
		totalBonus.text = string.Empty + (starB + timeB+Personbonus);
		// starsinfoB must hold a comma. The part before it goes to the main label and the part
		// after it goes to a Text under the label's first child. A string without a comma makes
		// the [1] lookup throw.
		string[] starInfoStringList = starsinfoB.Split (new char[]{ ',' });

		starInfo.text = starInfoStringList [0];
		if (starInfo.gameObject.activeSelf) {
			if (starInfo.transform.GetChild (0).GetComponentInChildren<Text> ()) {
				starInfo.transform.GetChild (0).GetComponentInChildren<Text> ().text = starInfoStringList [1];
			}
		}
		timeInfo.text = timeinfoB;
		string[] timeInfoStringList = timeinfoB.Split (new char[]{ ',' });
		timeInfo.text = timeInfoStringList[0];
		if (timeInfo.gameObject.activeSelf) {
			if (timeInfo.transform.GetChild (0).GetComponentInChildren<Text> ()) {
				timeInfo.transform.GetChild (0).GetComponentInChildren<Text> ().text = timeInfoStringList [1];
			}
		}
	}
	public void SetGoodInfo(int goodNumber_,string goodInfo_)
	{
		goodsBonus.text = string.Empty + goodNumber_.ToString ();
		string[] goodInfoStringList = goodInfo_.Split (new char[]{ ',' });
		goodInfo.text = goodInfoStringList[0];
		goodInfo.transform.GetChild (0).GetComponentInChildren<Text> ().text = goodInfoStringList [1];
	}
	void Update()
	{
		FreashTime();
	}
	public void ShowInfo(string info)
	{
		infoText.text = info;
		OverInfo.text = info;
		UITween.ShowTween ("ShowInfo");
	}
	public void ShowMissionInfo(string info,bool issuccess)
	{
		missionInfoUI.ShowInfo(info,issuccess);
	}
	void FreashTime()
	{
		int m = (int)(gameRule.time/60);
		int s = (int)(gameRule.time - m*60);
		gameTimeText.text = m.ToString ("00")+":"+s.ToString ("00");
	}
	public void ShowGameUI()
	{
		for (int i = 0; i < gameUIControl.Count; i++) {
			gameUIControl [i].SetActive (true);
		}
	}
	public void HideGameUI()
	{
		for (int i = 0; i < gameUIControl.Count; i++) {
			gameUIControl [i].SetActive (false);
		}
	}
	public void UpdatePeopleCountInfo(string countInfo)
	{
		if (peopleCountText != null) {
			peopleCountText.text = countInfo;
		}
	}
	public void SetMode(bool freeModeFlag)
	{
		// Free mode enables ObjectInFreeMode and disables ObjectInPromode; otherwise the reverse.
		ToggleItems (!freeModeFlag, ObjectInPromode);
		ToggleItems (freeModeFlag, ObjectInFreeMode);
	}
	public static void ToggleItems(bool flag,List<GameObject> items)
	{
		for(int i=0;i<items.Count;i++)
		{
			// Null entries are skipped, and SetActive is called only when the state actually
			// changes.
			if (items[i] != null)
			{
				if (items [i].activeSelf != flag) {
					items [i].gameObject.SetActive (flag);
				}
			}
		}
	}
}
