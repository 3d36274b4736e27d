/*
 * Settings panel widget; OnHide reverses the SettingButton tween that TopBarW shows when opening
 * settings.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingPanelW : Widget
{

    protected override void Awake()
    {
    }

    void OnDestroy()
    {
        DestroyWidget();
    }

    public void OnShow()
    {
       

    }
    public void OnHide()
    {
        UITween.HideTween("SettingButton");
    }

}
