/*
 * Builds one preview button per car in the garage's list and gives the drag strip the same page
 * count. The strip's final page becomes the garage's current car, and a "FreshButtonState"
 * notification reloads every button's lock state.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using GameDataEditor;
using milaTor.Widget;

public class CarListView : Widget
{
    public LevelListMaker carButtonsMaker;

    public CarButtonDrag carButtonDrag;

    public List<GameObject> ButtonList;

    public List<GDECarData> cars = new List<GDECarData>();

    Garage garage;

    //车库在自己的 Awake 里读车, 到 Start 才一定读好
    void Start()
    {
        garage = FindObjectOfType<Garage>();
        // Assigning the reference shares the garage's list, so button i and page i both refer to
        // garage.cars[i].
        cars = garage.cars;
        CreatCarView();

        carButtonDrag.maxPage = cars.Count;
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshButtonState");
    }

    void OnDestroy()
    {
        DestroyWidget();
    }

    public void CreatCarView()
    {
        ButtonList = carButtonsMaker.MakeList(cars.Count);

        for (int i = 0; i < ButtonList.Count; i++)
        {
            ButtonList[i].GetComponent<CarPreviewButton>().number = i;
            ButtonList[i].GetComponent<CarPreviewButton>().LoadData(cars[i]);
        }
    }

    public void FreshButtonState()
    {
        for (int i = 0; i < ButtonList.Count; i++)
        {
            ButtonList[i].GetComponent<CarPreviewButton>().LoadData(cars[i]);
        }
    }

    public void DragEnd(int number)
    {
        MasterAudio.PlaySound("Menu_Click01");
        // Locked cars are selected as well; they only add the unlock shake.
        if (cars[number].isunlcok)
        {
            garage.nowCar = number;
        }
        else
        {
            garage.nowCar = number;
            FindObjectOfType<UnlockAnimate>().shake();
        }
        garage.FreashPage();
    }
}
