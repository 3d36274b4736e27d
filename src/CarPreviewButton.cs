/*
 * Shows one car in the list with a lock overlay while the car is locked. A click makes that car
 * the garage's current car and leaves this button as the only highlighted one.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;
//车预览按钮
public class CarPreviewButton : MonoBehaviour
{
    public Image carView;

    public GameObject lockObj;

    public GDECarData data;

    public Button clickButton;

    public Garage garage;

    public int number;

    public Image choosedImage;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetUnChoosed");
        LoadIcon();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshButtonState");
    }

    public void LoadData(GDECarData _data)
    {
        data = _data;
        // The lock object is visible exactly when the car is still locked.
        SetLock(!data.isunlcok);
    }

    public void OnClick()
    {
        SetChoosed();
        MasterAudio.PlaySound("Menu_Click01");
        if (data.isunlcok)
        {
            garage.nowCar = number;
            garage.FreashPage();
        }
        else
        {
            garage.nowCar = number;
            garage.FreashPage();
            FindObjectOfType<UnlockAnimate>().shake();
        }
        // Every registered button clears its highlight on this notification, this one included, so
        // the following SetChoosed leaves only this button marked.
        NotificationCenter.DefaultCenter.PostNotification(this, "SetUnChoosed");
        SetChoosed();
    }
    [ContextMenu("SetChoosed")]
    public void SetChoosed()
    {
        choosedImage.gameObject.SetActive(true);
    }

    public void SetUnChoosed()
    {
        choosedImage.gameObject.SetActive(false);
    }

    void SetLock(bool setLock)
    {
        lockObj.SetActive(setLock);

    }

    public void LoadIcon()
    {
    }
}
