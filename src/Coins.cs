/*
 * Shows the user's money in a text label. It reads the amount on enable, then polls it every
 * checkTime seconds; when the value has changed, an added TextChangeAnimation counts to the new
 * number.
 */
using UnityEngine;
using UnityEngine.UI;
public class Coins : MonoBehaviour 
{
    public Text text;
    float nowTime;
    int nowMoney;
    public float checkTime = 0.5f;
    TextChangeAnimation textAnim;
	// Use this for initialization
	void Start ()
    {
        // Uses real time since startup, so polling keeps going while timeScale is zero.
        nowTime = Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        nowMoney = Main.Sington().GetUserData().money;
        text.text = nowMoney.ToString();
    }

    void FreashCoins()
    {
        int tm = Main.Sington().GetUserData().money;
        if (tm == nowMoney)
            return;
        else nowMoney = tm;

        if (!textAnim)
        {
            // Added on the first change and reused after that.
            textAnim = text.gameObject.AddComponent<TextChangeAnimation>();
        }

        textAnim.ChangeNum(nowMoney);

    }
    public void OnShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }

	// Update is called once per frame
	void Update ()
    {
        if (nowTime + checkTime < Time.realtimeSinceStartup)
        {
            nowTime = Time.realtimeSinceStartup;
            FreashCoins();


        }
	    
	}
}
