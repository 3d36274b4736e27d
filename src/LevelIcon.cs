/*
 * Level button: SetLock and SetUnLock record the lock state and redraw the number, the lock image
 * and the first starCount stars. The click listener added in Start ignores locked levels.
 * Otherwise it makes this level the user's current level and loads the in-game scene through the
 * Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡按钮: 显示关卡号, 星星和锁; 点击已解锁的关卡进入游戏
/// </summary>
public class LevelIcon : MonoBehaviour
{
    public int level;
    public int starCount;

    public Text levelText;
    public GameObject[] stars;
    public GameObject lockImage;

    bool isLock;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void SetLock()
    {
        isLock = true;
        Freash();
    }

    public void SetUnLock()
    {
        isLock = false;
        Freash();
    }

    void Freash()
    {
        levelText.text = level.ToString();
        lockImage.SetActive(isLock);
        for (int i = 0; i < stars.Length; i++)
        {
            // With starCount 2 and three star objects, stars 0 and 1 are shown and star 2 is
            // hidden.
            stars[i].SetActive(i < starCount);
        }
    }

    public void OnClick()
    {
        if (isLock)
            return;
        Main.Sington().GetUserData().nowlevel = level;
        Loading.LoadScene("ingame", "Loading");
    }
}
