/*
 * Holds the reward actions and page arrows for the first-purchase panel. CashReward adds money to
 * the user data. CarReward unlocks a car by zero-based index, through the scene's Garage when one
 * exists and otherwise through GDE data loaded by Car schema keys. MapReward does the same for
 * SceneData and posts FreashPage. The arrows move selectType1.nowPage within 0 to maxPage - 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class FirstPurchaseControl : MonoBehaviour {
    public SelectType1 selectType1;
    public Button leftButton;
    public Button rightButton;
	// Use this for initialization
	void Start () {
    
	}

    /// <summary>
    /// Listeners are added on enable and removed on disable, so repeated enabling does not stack
    /// duplicate handlers.
    /// </summary>
    void OnEnable(){
        leftButton.onClick.AddListener(OnLeft);
        rightButton.onClick.AddListener(OnRight);
    }
    void OnDisable()
    {
        leftButton.onClick.RemoveListener(OnLeft);
        rightButton.onClick.RemoveListener(OnRight);
    }
    public void CashReward(int number)
    {
        Main.Sington().GetUserData().money += number;
    }

    public void CarReward(int number)
    {
        if (FindObjectOfType<Garage>() != null)
        {
            FindObjectOfType<Garage>().cars[number].isunlcok = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
        }
        else
        {
            List<GDECarData> dataList = new List<GDECarData>();
            // The list follows the key order from GetKeysBySchema, and number indexes into it. An
            // out-of-range number throws ArgumentOutOfRangeException.
            List<string> baseKeys                   = Main.Sington().GetKeysBySchema("Car");

            for (int i = 0; i < baseKeys.Count; i++)
            {
                GDECarData data;
                GDEDataManager.DataDictionary.TryGetCustom(baseKeys[i], out data);
                dataList.Add(data);
            }

            dataList[number].isunlcok = true;
        }
    }

    public void MapReward(int number)
    {
        List<GDESceneDataData> dataList = new List<GDESceneDataData>();
        List<string> baseKeys = Main.Sington().GetKeysBySchema("SceneData");

        for (int i = 0; i < baseKeys.Count; i++)
        {
            GDESceneDataData data;
            GDEDataManager.DataDictionary.TryGetCustom(baseKeys[i], out data);
            dataList.Add(data);
        }

        dataList[number].isunlcok = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
    }

    public void OnLeft()
    {
        // A successful step whitens both arrows. Pressing at the first page blackens only the left
        // arrow.
        if (selectType1.nowPage > 0)
        {
            leftButton.GetComponent<UnityEngine.UI.Image>().color = Color.white;
            rightButton.GetComponent<UnityEngine.UI.Image>().color = Color.white;
            selectType1.nowPage--;
        }
        else
        {
            leftButton.GetComponent<UnityEngine.UI.Image>().color  = Color.black;
        }
    }

    public void OnRight()
    {
        // With maxPage 3 the pages run 0 to 2, so pressing right at page 2 blackens the right
        // arrow instead.
        if (selectType1.nowPage < selectType1.maxPage - 1)
        {
            leftButton.GetComponent<UnityEngine.UI.Image>().color = Color.white;
            rightButton.GetComponent<UnityEngine.UI.Image>().color = Color.white;
            selectType1.nowPage++;
        }
        else
        {
            rightButton.GetComponent<UnityEngine.UI.Image>().color = Color.black;
        }
    }
}
