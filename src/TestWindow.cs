/*
 * Menu buttons that open the shop, settings, level select and daily bonus windows through
 * GameWindowInterface. For some windows it also passes two callbacks that switch related groups of
 * scene objects or a mask on and off. The static test field exposes the most recently awakened
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class TestWindow : MonoBehaviour
{
    public ClickChangeSprite settingobj;
    public GameObject Mask;
    public GameObject[] SettingHideOBJ;
    public GameObject [] LevelsHideOBJ;
    public GameObject[] ShopHideOBJ;
    void HideSettingOBJ(bool bol)
    {
		for (int i = 0; i < SettingHideOBJ.Length; i++)
		{
			SettingHideOBJ[i].SetActive(bol);
		}
    }
    public void HideLevelOBJ(bool bol)
    {
        for (int i = 0; i < LevelsHideOBJ.Length; i++)
        {
            LevelsHideOBJ[i].SetActive(bol);
        }
    }
    void HideShopOBJ(bool bol)
    {
		for (int i = 0; i < ShopHideOBJ.Length; i++)
		{
			ShopHideOBJ[i].SetActive(bol);
		}
    }


    /// <summary>
    /// Set in Awake, so if there are several instances, the last one awakened replaces the earlier
    /// ones.
    /// </summary>
    public static TestWindow test;
    private void Awake()
    {
        test = this;
    }
    
  
    public void OpenShop(GameObject but)
    {
    // The button passed in is switched off before the shop window opens.
    but.SetActive(false);
	 	  var window = GameWindowInterface.OpenWindow(GameWindow.Shop) as Shop;
    }

    bool isOpen;
    public void OpenHelp()
    {
        // Toggles the settings window: it opens when it is not active and closes otherwise.
        if (!GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            settingobj.ActivateState();
            UITween.SetTweenHide("unlockbg");

            // The first callback returns the settings button to its inactive state, retargets the
            // "unlockbg" tween and shows SettingHideOBJ. The second hides the tween and the
            // objects again.
            GameWindowInterface.OpenWindow(GameWindow.Setting, false, () =>
            {
                settingobj.NoActivateState();
                UITween.SetTweenTarget("unlockbg");
                HideSettingOBJ(true);
            }, () => 
            {

                UITween.SetTweenHide("unlockbg");
                HideSettingOBJ(false);

                Debug.Log("关闭设置按钮");

        });
        }
        else
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);
        }
    }

    public void OpenLevelWindow()
    {
	var g = GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false,()=> {

			HideLevelOBJ(true);
	}, () =>
	{

		HideLevelOBJ(false);


	}) as LevelSelect;
    }

    public void OpenDaily()
    {
        var window = GameWindowInterface.OpenWindow(GameWindow.DailyBonus,true,()=> {
            Mask.SetActive(false);
        },()=> {
            Mask.SetActive(true);
        });
    }

    public void OpenGarage()
    {
        // Only closes the shop and help windows; nothing is opened here.
        GameWindowInterface.CloseWindow(GameWindow.Shop);
        GameWindowInterface.CloseWindow(GameWindow.Help);
    }

}
