using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J32_UiTests
{
    static UITween ScaleTween(string id)
    {
        UITween tween = new GameObject(id).AddComponent<UITween>();
        tween.tweenName = id;
        tween.tweenType = UITween.UITweenType.uiScale;
        tween.showTargetScale = Vector3.one;
        tween.transform.localScale = Vector3.zero;
        return tween;
    }

    [Fact]
    public void J32_TweensPlayByTheirIdOnly()
    {
        Host.Reset();
        UITween help = ScaleTween("Help"), help2 = ScaleTween("Help"), other = ScaleTween("Other");
        Host.Frame();
        new GameObject("HelpPanel").AddComponent<HelpCtrl>();
        Host.Run(0.25f);
        Assert.True(UITween.GetIsTweening("Help"));
        Assert.InRange(help.transform.localScale.x, 0.3f, 0.7f);
        Host.Run(0.3f);
        Assert.Equal(Vector3.one, help.transform.localScale);
        Assert.Equal(Vector3.one, help2.transform.localScale);
        Assert.Equal(Vector3.zero, other.transform.localScale);
        help.HideUIByName();
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, help2.transform.localScale);
        Assert.True(help2.isHide);
    }

    static DropDownItemElement Element(string name, Transform parent, DropDownItem owner)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 30);
        go.transform.SetParent(parent);
        DropDownItemElement element = go.AddComponent<DropDownItemElement>();
        element.label = go.AddComponent<Text>();
        element.toggle = go.AddComponent<Toggle>();
        element.dropDownItem = owner;
        return element;
    }

    // A drop-down on a canvas with its mask, arrow and items; the menu is the drop-down itself
    // unless a menu is given.
    static DropDownItem DropDown(Transform menu = null)
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        DropDownItem dropDown = new GameObject("DropDown").AddComponent<DropDownItem>();
        dropDown.transform.SetParent(canvas.transform);
        if (menu != null)
        {
            menu.SetParent(dropDown.transform);
            typeof(DropDownItem).GetField("_menuRoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dropDown, menu);
        }
        dropDown.menuBgMask = new GameObject("Mask").AddComponent<RectTransform>();
        dropDown.menuBgMask.SetParent(dropDown.transform);
        dropDown.foldArrowFlag = new GameObject("Arrow").AddComponent<RectTransform>();
        dropDown.itemButtonRoot = new GameObject("Items").AddComponent<RectTransform>();
        dropDown.itemButtonRoot.SetParent(dropDown.menuRoot);
        dropDown.selectValue = Element("Value", dropDown.menuRoot, null);
        dropDown.itemPrefab = Element("Item", dropDown.itemButtonRoot, dropDown);
        return dropDown;
    }

    [Fact]
    public void J32_DropDownChoiceSelectsOneElementAndRaisesTheEvent()
    {
        Host.Reset();
        Transform menu = new GameObject("Menu").AddComponent<RectTransform>();
        DropDownItem dropDown = DropDown(menu);
        Transform canvas = dropDown.transform.parent;
        List<string> chosen = new List<string>();
        dropDown.ValueChangeEvent.AddListener(d => chosen.Add(d.Value));
        dropDown.Init(new List<string> { "Easy", "Normal", "Hard" }, "Easy");
        dropDown.ToggleFold();
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, dropDown.itemButtonRoot.localScale);
        Assert.Same(canvas, menu.parent);
        dropDown.itemButtons[2].toggle.OnPointerClick(null);
        Assert.Equal(new[] { "Hard" }, chosen);
        Assert.Equal("Hard", dropDown.selectValue.text);
        Assert.Equal(new[] { false, false, true }, dropDown.itemButtons.ConvertAll(e => e.toggle.isOn));
        Assert.Equal(new Vector3(0, -90, 0), dropDown.itemButtons[2].elementRect.anchoredPosition3D);
    }

    [Fact]
    public void J32_ADropDownWithItsDefaultMenuRootInitialisesAndOpens()
    {
        Host.Reset();
        DropDownItem dropDown = DropDown();
        Transform canvas = dropDown.transform.parent;
        dropDown.Init(new List<string> { "Easy", "Hard" }, "Hard");
        Assert.Same(canvas, dropDown.transform.parent);
        Assert.Equal(2, dropDown.itemButtons.Count);
        dropDown.ToggleFold();
        Host.Run(0.6f);
        Assert.Same(canvas, dropDown.transform.parent);
        Assert.Equal("Hard", dropDown.selectValue.text);
    }
}
