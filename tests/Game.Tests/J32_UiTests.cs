/*
 * Checks UITween, the drop-down, ScrollbarAdjust and the colour picker, each built in code and
 * driven through Host frames. UITweens are played and hidden by their shared name, so every tween
 * with that name moves together while others stay put. A show cut short by a hide raises OnOver
 * once, at the end of the hide. In the drop-down tests, Init makes one element per option and
 * marks the chosen one; opening lifts the menu to the canvas and closing puts it back. The colour
 * picker keeps a typed hue above 255 and repaints its existing square when the hue arrow is
 * dragged. The last test checks that SetTarget and SetHide end a move of a plain Transform at the
 * show or hide position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J32_UiTests
{
    /// <summary>
    /// A scale tween named by its id that starts at zero scale and shows at full scale.
    /// </summary>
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
        // HelpCtrl plays the tweens named Help: a quarter second in they are about halfway, and by
        // 0.55 s both Help tweens are at full scale while Other stays at zero.
        Host.Run(0.25f);
        Assert.True(UITween.GetIsTweening("Help"));
        Assert.InRange(help.transform.localScale.x, 0.3f, 0.7f);
        Host.Run(0.3f);
        Assert.Equal(Vector3.one, help.transform.localScale);
        Assert.Equal(Vector3.one, help2.transform.localScale);
        Assert.Equal(Vector3.zero, other.transform.localScale);
        // Hiding one Help tween by name hides the other one too.
        help.HideUIByName();
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, help2.transform.localScale);
        Assert.True(help2.isHide);
    }

    /// <summary>
    /// Each element is a 100 by 30 row with its own label and toggle.
    /// </summary>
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
            // The private _menuRoot is set by reflection so that the given menu, not the drop-down
            // itself, becomes the menu root.
            typeof(DropDownItem).GetField("_menuRoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dropDown, menu);
        }
        dropDown.menuBgMask = new GameObject("Mask").AddComponent<RectTransform>();
        dropDown.menuBgMask.SetParent(dropDown.transform);
        dropDown.foldArrowFlag = new GameObject("Arrow").AddComponent<RectTransform>();
        dropDown.itemButtonRoot = new GameObject("Items").AddComponent<RectTransform>();
        // Items hang under the menu root, so the menu root decides which object moves to the
        // canvas when the drop-down opens.
        dropDown.itemButtonRoot.SetParent(dropDown.menuRoot);
        // The value display has no owner, while the item prefab points at the drop-down.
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
        // Opening has moved the separate menu up under the canvas.
        Assert.Same(canvas, menu.parent);
        // Clicking the third item raises the event once with Hard, shows Hard in the value display
        // and leaves only that item's toggle on.
        dropDown.itemButtons[2].toggle.OnPointerClick(null);
        Assert.Equal(new[] { "Hard" }, chosen);
        Assert.Equal("Hard", dropDown.selectValue.text);
        Assert.Equal(new[] { false, false, true }, dropDown.itemButtons.ConvertAll(e => e.toggle.isOn));
        // The test expects this third row at y -90.
        Assert.Equal(new Vector3(0, -90, 0), dropDown.itemButtons[2].elementRect.anchoredPosition3D);
    }

    [Fact]
    public void J32_ADropDownWithItsDefaultMenuRootInitialisesAndOpens()
    {
        Host.Reset();
        DropDownItem dropDown = DropDown();
        Transform canvas = dropDown.transform.parent;
        dropDown.Init(new List<string> { "Easy", "Hard" }, "Hard");
        // Here the menu is the drop-down itself, already under the canvas, so neither Init nor
        // opening moves it.
        Assert.Same(canvas, dropDown.transform.parent);
        Assert.Equal(2, dropDown.itemButtons.Count);
        dropDown.ToggleFold();
        Host.Run(0.6f);
        Assert.Same(canvas, dropDown.transform.parent);
        Assert.Equal("Hard", dropDown.selectValue.text);
    }

    [Fact]
    public void J32_ADropDownInAPanelGoesBackThereWhenItClosesAndShowsANewListOfTheSameLength()
    {
        Host.Reset();
        DropDownItem dropDown = DropDown();
        Transform canvas = dropDown.transform.parent;
        Transform panel = new GameObject("Panel").AddComponent<RectTransform>();
        panel.SetParent(canvas);
        dropDown.transform.SetParent(panel);
        dropDown.Init(new List<string> { "Easy", "Hard" }, "Easy");
        dropDown.ToggleFold();
        // Opening from inside the panel lifts the drop-down to the canvas, and closing returns it
        // to the panel.
        Assert.Same(canvas, dropDown.transform.parent);
        dropDown.ToggleFold();
        Assert.Same(panel, dropDown.transform.parent);

        // A second Init with the same number of options relabels the two rows and moves the
        // selection to Night.
        dropDown.Init(new List<string> { "Day", "Night" }, "Night");
        Assert.Equal(new[] { "Day", "Night" }, dropDown.itemButtons.ConvertAll(e => e.text));
        Assert.Equal(new[] { false, true }, dropDown.itemButtons.ConvertAll(e => e.toggle.isOn));
        dropDown.itemButtons[0].toggle.OnPointerClick(null);
        Assert.Equal("Day", dropDown.Value);
    }

    [Fact]
    public void J32_AScrollbarWhoseContentFitsKeepsItsValueWhenPressed()
    {
        Host.Reset();
        GameObject go = new GameObject("Scrollbar");
        go.SetActive(false);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(20, 300);
        Scrollbar scrollbar = go.AddComponent<Scrollbar>();
        scrollbar.direction = Scrollbar.Direction.BottomToTop;
        // Size 1 means the content fits, and the value is left at its default of 0.
        scrollbar.size = 1;
        scrollbar.handleRect = new GameObject("Handle").AddComponent<RectTransform>();
        scrollbar.handleRect.SetParent(go.transform);
        scrollbar.handleRect.gameObject.AddComponent<Image>();
        ScrollbarAdjust adjust = go.AddComponent<ScrollbarAdjust>();
        // Called directly, because Unity calls Reset only in the editor.
        adjust.Reset();
        go.SetActive(true);
        Host.Frame();
        // A press at y 200 on the 300-point bar leaves the value at 0.
        adjust.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(10, 200) });
        Host.Frame();
        Assert.Equal(0f, scrollbar.value);
    }

    [Fact]
    public void J32_ShowingThenHidingATweenMidWayEndsHiddenAndCallsBackOnce()
    {
        Host.Reset();
        UITween grow = ScaleTween("Grow");
        int over = 0;
        grow.OnOver.AddListener(() => over++);
        Host.Frame();
        grow.Show();
        // The hide comes a quarter second into the show; there is no OnOver by 0.6 s, one by 0.9
        // s, and the scale ends at zero.
        Host.Run(0.25f);
        grow.Hide();
        Host.Run(0.35f);
        Assert.Equal(0, over);
        Host.Run(0.3f);
        Assert.Equal(1, over);
        Assert.Equal(Vector3.zero, grow.transform.localScale);
    }

    // A colour picker: its hue arrow runs up 359 points, with the hue field and the colour square.
    static ColorSlot ColorPicker()
    {
        GameObject go = new GameObject("ColorSlot");
        go.SetActive(false);
        ColorSlot slot = go.AddComponent<ColorSlot>();
        slot.hArrowTransform = new GameObject("HueArrow").AddComponent<RectTransform>();
        slot.hArrowTransform.SetParent(go.transform);
        slot.hArrowEndPosition = new Vector3(0, 359, 0);
        slot.svDotTransform = new GameObject("Dot").AddComponent<RectTransform>();
        slot.hInputField = new GameObject("Hue").AddComponent<InputField>();
        slot.colorTextureImage = new GameObject("Colours").AddComponent<Image>();
        go.SetActive(true);
        Host.Frame();
        // Starting from pure red puts the picker at hue 0.
        slot.ColorValue = new Color32(255, 0, 0, 255);
        return slot;
    }

    [Fact]
    public void J32_AHueTypedAbove255IsTaken()
    {
        Host.Reset();
        ColorSlot slot = ColorPicker();
        slot.hInputField.text = "300";
        // The hue field is read through SetH, and a hue of 300 is kept and gives magenta, which is
        // full red plus full blue.
        slot.SetH(slot.hInputField);
        Assert.Equal(300, slot.h);
        Assert.Equal(new Color32(255, 0, 255, 255), slot.ColorValue);
    }

    [Fact]
    public void J32_DraggingTheHueArrowRepaintsTheSameColourSquare()
    {
        Host.Reset();
        ColorSlot slot = ColorPicker();
        Texture2D square = slot.colorTexture;
        Sprite sprite = slot.colorTextureImage.sprite;
        // With this flag set the picker follows the mouse each frame; with the arrow running up
        // 359 points, mouse y 120 is expected to give hue 120.
        slot.inChangeSlotFlag = true;
        Host.MousePosition = new Vector3(0, 60, 0);
        Host.Frame();
        Host.MousePosition = new Vector3(0, 120, 0);
        Host.Frame();
        Assert.Equal(120, slot.h);
        Assert.Same(square, slot.colorTexture);
        Assert.Same(sprite, slot.colorTextureImage.sprite);
        // The same texture and sprite are kept, and the pixel at (255, 255) is pure green for hue
        // 120.
        Assert.Equal(Color.green, square.GetPixel(255, 255));
    }

    [Fact]
    public void J32_SetTargetAndSetHideStopAMoveUnderWayOfAnObjectWithoutARectTransform()
    {
        Host.Reset();
        // No RectTransform is added, and isTransfromPosition makes the tween move the plain
        // Transform's local position.
        UITween move = new GameObject("Slide").AddComponent<UITween>();
        move.tweenType = UITween.UITweenType.uiPosition;
        move.isTransfromPosition = true;
        move.showTargetPosition = new Vector3(100, 0, 0);
        move.hidePosition = new Vector3(-100, 0, 0);
        Host.Frame();
        move.Hide();
        Host.Run(0.25f);
        // SetTarget partway through the hide ends the move at the show position; SetHide partway
        // through the show ends it at the hide position.
        move.SetTarget();
        Host.Run(0.5f);
        Assert.Equal(new Vector3(100, 0, 0), move.transform.localPosition);
        move.Show();
        Host.Run(0.25f);
        move.SetHide();
        Host.Run(0.5f);
        Assert.Equal(new Vector3(-100, 0, 0), move.transform.localPosition);
    }
}
