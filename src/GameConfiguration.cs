/*
 * Holds game-wide settings as statics: reward amounts, fuel cost, the star total needed to unlock
 * the mode, and the current GameMode. It also reads saved flags from PlayerPrefs.
 */
using UnityEngine;
using GameDataEditor;

public class GameConfiguration : MonoBehaviour {



    /// <summary>
    /// The static mode lasts for the whole app session until ChangeGameMode replaces it.
    /// </summary>
    static GameMode gameMode = GameMode.Treasure_hunt;

    /// <summary>
    /// 寻宝奖励
    /// </summary>
    public static int TreasureRewardMoney = 2000;

    /// <summary>
    /// 檢查点奖励
    /// </summary>
    public static int CheckPointRewardMoney = 500;

    /// <summary>
    /// 每条消耗油量
    /// </summary>
    public static int OilConsume = 10;

    /// <summary>
    /// 解锁寻宝所需总星
    /// </summary>
    public static int NeedUnlockStar = 36;


    static string ModeUnlock = "modeunlock";
    public static bool isFreeMode()
    {

        // This counts as free mode only when the stored int is exactly 1.
        return PlayerPrefs.GetInt(ModeInfo.GetSington().IsFreeMode) == 1;
    }

    public static GameMode GetGameMode()
    {
        return gameMode;
    }

    public static void ChangeGameMode(GameMode mode)
    {
        gameMode = mode;
    }

    public static bool isNormalMode()
    {
        return gameMode == GameMode.Normal;
    }


    /// <summary>
    /// 返回当前已开启的总数
    /// </summary>
    public static int GetNowUnLockStar()
    {
        int sum = 0;

        // Only unlocked levels add their nowStars to the sum, so stars recorded on locked levels
        // are not counted.
        var list = Main.Sington().GetAnyData<GameDataEditor.GDELevelDataData>("LevelData");

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isunlcok)
                sum += list[i].nowStars;
        }
        return sum;
    }

    /// <summary>
    /// 获取模式解锁状态
    /// </summary>
    public static bool GetModeUnlockState()
    {
        // With no saved key, the default of 0 means locked.
        return PlayerPrefs.GetInt(ModeUnlock,0) == 1;
    }

    /// <summary>
    /// 设置模式已解锁
    /// </summary>
    public static void SetUnlockMode()
    {
        PlayerPrefs.SetInt(ModeUnlock,1);
    }
}
