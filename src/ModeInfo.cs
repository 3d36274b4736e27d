/*
 * Stores game-mode flags and the car's last position and rotation in PlayerPrefs, under the key
 * names held in its string fields, and keeps one instance alive across scene loads. GameStartSet
 * sets the flags to zero on the first run. UnlockFreeMode makes the unlock permanent once the star
 * threshold is reached.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{
    private static ModeInfo sington;

    public string IsFreeMode = "IsFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";

    public string carPosition_X = "carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";

    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";

    /// <summary>
    /// Builds a GameObject kept across scene loads on first use; only this method assigns the
    /// static field, so an instance placed in a scene is not what it returns.
    /// </summary>
    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject obj = new GameObject();
            obj.name = "ModeInfoSington";
            DontDestroyOnLoad(obj);
            sington = obj.AddComponent<ModeInfo>();
        }

        return sington;
    }

    public void StoreCarPosition(Vector3 position, Vector3 angle)
    {
        PlayerPrefs.SetFloat(carPosition_X, position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);

        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition()
    {
        // Before StoreCarPosition has run, each missing key reads as 0, giving Vector3.zero.
        Vector3 position = new Vector3(
            PlayerPrefs.GetFloat(carPosition_X),
            PlayerPrefs.GetFloat(carPosition_Y),
            PlayerPrefs.GetFloat(carPosition_Z));
        return position;
    }

    public Vector3 oldCarAngle()
    {
        Vector3 angle = new Vector3(
             PlayerPrefs.GetFloat(carAngle_X),
             PlayerPrefs.GetFloat(carAngle_Y),
             PlayerPrefs.GetFloat(carAngle_Z));
        return angle;
    }

    void Start()
    {
        GameStartSet();
    }

    public void GameStartSet()
    {
        // The marker key reads as 0 while absent, so this reset runs only until it has been
        // written once.
        if (PlayerPrefs.GetInt("FristTime_Set") == 0)
        {
            PlayerPrefs.SetInt(IsFreeMode, 0);
            PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
            PlayerPrefs.SetInt(HaveEnteredFreeMode, 0);
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }

    public bool IsInFreeMode()
    {
        if (PlayerPrefs.GetInt(IsFreeMode) == 1) { return true; }
        else return false;
    }

    public bool UnlockFreeMode()
    {
        // Reaching the threshold writes the flag, so later calls return true even when this check
        // no longer passes.
        if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock, 1);
            return true;
        }
        else if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1) { return true; }
        else return false;
    }

    public int NowStarNumber()
    {
        int allStar = 0;

        // Adds up the stars of level indices 0 to 64.
        for (int i = 0; i < 65; i++)
        {
            allStar += Main.Sington().GetNowLevelData(i).nowStars;

        }

        return allStar;
    }
}
