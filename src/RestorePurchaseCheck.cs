/*
 * On Start, gathers every Car record (and SceneData records when enabled) from the game data and
 * asks the SDK which purchase keys can be restored. Each restored item is unlocked and both AdMob
 * banner and interstitial ads are turned off. A restored car purchase also unlocks cars marked as
 * gifts.
 */
using GameDataEditor;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;


public class RestorePurchaseCheck : MonoBehaviour
{
    //恢复车内购
    public bool useCarData = true;
    //恢复关卡选择内购
    public bool useSceneData = false;
    //恢复切换mode内购
    public bool useModeData = false;
    //代入我们恢复内购的key
    public string modeBuyKey = "casual_0.99";
    //是否恢复赠送车
    bool giveGiftCar = false;
    
    List<GDECarData> carDatas = new List<GDECarData>();

    List<GDESceneDataData> sceneDatas = new List<GDESceneDataData>();

    // Use this for initialization
    void Start()
    {
        RestorePurchase();
    }
    [ContextMenu("RestorePurchase")]
    public void RestorePurchase()
    {
        #region 车恢复
        if (useCarData)
        {
            List<string> datakeys = Main.Sington().GetKeysBySchema("Car");
            foreach (var k in datakeys)
            {
                GDECarData car;
                Main.Sington().GetGameDate().TryGetCustom(k, out car);
                carDatas.Add(car);
            }
            for (int i = 0; i < carDatas.Count; i++)
            {
                // Each car's buycarkeykey is the purchase key checked with the SDK.
                if (SDKManager.Instance().CheckRestoreItem(carDatas[i].buycarkeykey) == true)
                {
                    carDatas[i].isunlcok = true;
                    SDKManager.Instance().CloseAdMobeBannerAllTheTime();
                    SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
                    // The flag stays set for the rest of the loop, so a gift car is unlocked only
                    // if it comes at or after the first restored car in key order.
                    giveGiftCar = true;
                }
                // Gift cars are recognized by the exact string "gift" in buycarneedrealmoney.
                if (giveGiftCar && carDatas[i].buycarneedrealmoney == "gift")
                {
                    carDatas[i].isunlcok = true;
                }
            }
        }
        #endregion
        #region 关卡恢复
        if (useSceneData)
        {
            List<string> datakeys = Main.Sington().GetKeysBySchema("SceneData");
            foreach (var k in datakeys)
            {
                GDESceneDataData scene;
                Main.Sington().GetGameDate().TryGetCustom(k, out scene);
                sceneDatas.Add(scene);
            }
            for (int i = 0; i < sceneDatas.Count; i++)
            {
                // Scenes have no gift rule; only their own paykey decides.
                if (SDKManager.Instance().CheckRestoreItem(sceneDatas[i].paykey) == true)
                {
                    sceneDatas[i].isunlcok = true;
                    SDKManager.Instance().CloseAdMobeBannerAllTheTime();
                    SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
                }
            }
        }
        #endregion
    }

}
