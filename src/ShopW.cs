/*
 * Shop panel widget that adapts to the scene it opens in. In the Garage scene the close button,
 * the coin display and the dark background mask are turned off, and elsewhere they are shown.
 * While the shop is visible, the show and hide listeners hide the CoinAdder tween and restore it
 * on close.
 */
using milaTor.Widget;
using UnityEngine;
using DG.Tweening;

public class ShopW : Widget
{
    public GameObject closeButton;
    public GameObject coins;
    /// <summary>
    /// “黑底蒙版”的对象
    /// </summary>
    public GameObject inGameBgMask;
    protected override void Awake()
    {
        OnShow.AddListener(OnShopShow);
        OnHide.AddListener(OnShopHide);
    }

    public void Start()
    {
		bool isgarage = Application.loadedLevelName == "Garage";

        ToggleButton(closeButton, !isgarage);
        ToggleButton(coins, !isgarage);
        ToggleButton(inGameBgMask, !isgarage);
    }

    void OnDestroy()
    {
        DestroyWidget();
    }

    public void ToggleButton(GameObject target,bool flag)
    {
        // Skips null targets and calls SetActive only when the state actually changes.
        if (target != null && target.activeSelf != flag)
        {
            target.SetActive(flag);
        }
    }

    public void OnShopShow()
    {
        UITween.HideTween("CoinAdder");
    }
    public void OnShopHide()
    {
        UITween.ShowTween("CoinAdder");
    }

}
