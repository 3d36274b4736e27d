/*
 * Runs the shop window. OpenWindow hides the "Button" child of every Coins object. Outside the
 * Garage scene it shows the close button and coin display; in Garage it hides the remove-ad
 * button, coin display, settings object and close button instead. Every object it hides is
 * recorded in coinbutton, and CloseWindow reactivates and forgets them all. Back reloads the last
 * scene through the Loading scene.
 */
using UnityEngine;
using System.Collections.Generic;
using milaTor.Widget;
public class Shop : GameWindowInterface
{
    public GameObject closeButton;
    public GameObject coins;
    public List<GameObject> coinbutton = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
    }
    public void Back()
    {
        Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
    }
    public void AddButton(GameObject obj)
    {
        coinbutton.Add(obj);
    }
    public override void OpenWindow()
    {
        base.OpenWindow();
        // FindObjectsOfType returns only active objects, so Coins on inactive objects keep their
        // buttons.
        Coins[] costlist = FindObjectsOfType<Coins>();
        foreach (Coins item in costlist)
        {
            if (item)
            {
                Transform truebutton = item.transform.FindChild("Button");
                if (truebutton)
                {
                    truebutton.gameObject.SetActive(false);
                    AddButton(truebutton.gameObject);
                }
            }
        }

        if (Application.loadedLevelName != "Garage")
        {
            closeButton.SetActive(true);
            coins.SetActive(true);
        }
        else
        {
            // In Garage, an active RemoveAdButton must exist in the scene, or the next line fails.
            RemoveAdButton removuBT = FindObjectOfType<RemoveAdButton>();
            removuBT.gameObject.SetActive(false);
            AddButton(removuBT.gameObject);


            coins.SetActive(false);
            TestWindow.test.settingobj.gameObject.SetActive(false);
            AddButton(TestWindow.test.settingobj.gameObject);
            closeButton.SetActive(false);
        }
    }
    public override void CloseWindow()
    {
        base.CloseWindow();
        // Removes entries from the front until the list is empty, re-showing each one.
        while (coinbutton.Count > 0)
        {
            coinbutton[0].SetActive(true);
            coinbutton.RemoveAt(0);
        }
    }
    #region Buy function
    void OnBuy1()
    {

    }
    void OnBuy2()
    {

    }
    void OnBuy3()
    {

    }
    void OnBuy4()
    {

    }
    void OnBuy5()
    {

    }
    void OnBuy6()
    {

    }
    #endregion
}
