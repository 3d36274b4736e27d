/*
 * Exercises two window systems. GameWindowInterface.OpenWindow and CloseWindow keep one instance
 * per GameWindow and show or hide it by scale. WidgetManager's Push and Pop keep a stack of
 * panels: a pushed panel hides the one below it, and a popped one hides once its tween is over.
 * TopBar builds a top bar whose buttons push panels, pop them again and mark the chosen one. Tests
 * run time with Host.Run so tweens finish before the asserts.
 */
using System.Linq;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus' top bar as a scene holds it: the bar with its cash button and the daily, setting and
// first-purchase buttons, each with its selected image and red point.
static class TopBar
{
    /// <summary>
    /// Each button gets a Button, a SelectedImage child and a RedPoint image child; with parent
    /// null it stays at the root.
    /// </summary>
    public static ThreeStateButton Button(string name, Transform parent = null)
    {
        ThreeStateButton button = new GameObject(name).AddComponent<ThreeStateButton>();
        button.transform.SetParent(parent);
        button._button = button.gameObject.AddComponent<Button>();
        button.selectedObj = new GameObject("SelectedImage");
        button.selectedObj.transform.SetParent(button.transform);
        button.redPoint = new GameObject("RedPoint").AddComponent<Image>();
        button.redPoint.transform.SetParent(button.transform);
        return button;
    }

    public static TopBarW Build()
    {
        GameObject go = new GameObject("TopBar");
        // The bar stays inactive until its buttons are assigned, so TopBarW wakes with them set.
        go.SetActive(false);
        TopBarW bar = go.AddComponent<TopBarW>();
        bar.dailyButton = Button("Daily", go.transform);
        bar.settingButton = Button("Setting", go.transform);
        bar.firstPuechaseButton = Button("FirstPurchase", go.transform);
        bar.cashButton = new GameObject("Cash").AddComponent<Button>();
        go.SetActive(true);
        return bar;
    }
}

public class J10_WindowTests
{
    [Fact]
    public void J10_OpenWindowLoadsTheWindowOnceAndCloseWindowHidesIt()
    {
        Host.Reset();
        GameWindowInterface window = GameWindowInterface.OpenWindow(GameWindow.Setting);
        Assert.True(window.isActivate);
        Assert.Equal(Vector3.one, window.transform.localScale);
        // Opening Setting again returns the same instance, and only one GameWindowInterface
        // exists.
        Assert.Same(window, GameWindowInterface.OpenWindow(GameWindow.Setting));
        Assert.Single(Object.FindObjectsOfType<GameWindowInterface>());
        GameWindowInterface.CloseWindow(GameWindow.Setting);
        Assert.False(window.isActivate);
        // Closing keeps the window object but scales it to zero.
        Assert.Equal(Vector3.zero, window.transform.localScale);
    }

    // A scene tween that the shop panel hides while it is shown.
    static UITween CoinAdder()
    {
        UITween tween = new GameObject("CoinAdder").AddComponent<UITween>();
        tween.tweenName = "CoinAdder";
        tween.tweenType = UITween.UITweenType.uiScale;
        tween.showTargetScale = Vector3.one;
        return tween;
    }

    [Fact]
    public void J10_PushShowsThePanelOnTopAndPopHidesItAfterItsTween()
    {
        Host.Reset();
        UITween coinAdder = CoinAdder();
        Host.Frame();
        int shown = 0, hidden = 0;
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true);
        Widget shop = WidgetManager.Instance.GetTopWidget();
        // The listeners are added after the first Push, so that show isn't counted; only the
        // second Push, which reuses the same panel, makes shown 1.
        shop.OnShow.AddListener(() => shown++);
        shop.OnHide.AddListener(() => hidden++);
        Assert.IsType<ShopW>(shop);
        Assert.Equal(1, WidgetManager.Instance.nowStackSize);
        Host.Run(0.6f);
        // After 0.6 the shown shop has tweened CoinAdder down to zero scale.
        Assert.Equal(Vector3.zero, coinAdder.transform.localScale);
        // A tweened Pop keeps the shop active until its tween ends. Then the stack is empty,
        // OnHide has fired once, and later CoinAdder is back at scale one.
        WidgetManager.Instance.Pop(true);
        Assert.True(shop.gameObject.activeSelf, "hidden only once its tween is over");
        Host.Run(0.6f);
        Assert.False(shop.gameObject.activeSelf);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Equal(1, hidden);
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, coinAdder.transform.localScale);
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true);
        Assert.Same(shop, WidgetManager.Instance.GetWidget(WidgetName.ShopPanle));
        Assert.Equal(1, shown);
    }

    [Fact]
    public void J10_APanelPushedOverAnotherHidesItUntilPopped()
    {
        Host.Reset();
        // Daily pushed under Setting is deactivated; Pop(false) shows it again at once as the top
        // panel.
        WidgetManager.Instance.Push(WidgetName.DailyPanel, true);
        WidgetManager.Instance.Push(WidgetName.SettingPanel, true);
        Widget daily = WidgetManager.Instance.GetWidget(WidgetName.DailyPanel);
        Assert.False(daily.gameObject.activeSelf);
        WidgetManager.Instance.Pop(false);
        Assert.True(daily.gameObject.activeSelf);
        Assert.Same(daily, WidgetManager.Instance.GetTopWidget());
        // A panel destroyed with its scene is forgotten and loads anew.
        Object.Destroy(daily.gameObject);
        Host.Frame();
        // A frame after the destroy the stack is empty and GetWidget returns null.
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Null(WidgetManager.Instance.GetWidget(WidgetName.DailyPanel));
    }

    [Fact]
    public void J10_TheTopBarOpensOnePanelAtATimeAndItsChosenButtonClosesIt()
    {
        Host.Reset();
        TopBarW bar = TopBar.Build();
        Host.Frame();
        Assert.True(bar.dailyButton.redPoint.gameObject.activeSelf, "the ad reward waits");

        // Cash opens the shop; Daily and Setting each push their own panel, and only the last one
        // pressed is marked choosed.
        bar.cashButton.onClick.Invoke();
        Assert.IsType<ShopW>(WidgetManager.Instance.GetTopWidget());
        bar.dailyButton._button.onClick.Invoke();
        Assert.IsType<DailyPanelW>(WidgetManager.Instance.GetTopWidget());
        Assert.True(bar.dailyButton.choosed);
        bar.settingButton._button.onClick.Invoke();
        Assert.IsType<SettingPanelW>(WidgetManager.Instance.GetTopWidget());
        Assert.True(bar.settingButton.choosed && !bar.dailyButton.choosed);
        Host.Run(1f);

        // the chosen button goes back: the panel below shows again once the tween is over
        bar.settingButton._button.onClick.Invoke();
        // Tapping the chosen Setting again pops it; after the tween Daily is back on top and
        // active.
        Assert.False(bar.settingButton.choosed);
        Host.Run(1f);
        Assert.IsType<DailyPanelW>(WidgetManager.Instance.GetTopWidget());
        Assert.True(WidgetManager.Instance.GetTopWidget().gameObject.activeSelf);
        bar.firstPuechaseButton._button.onClick.Invoke();
        Assert.IsType<FirstPurchaseW>(WidgetManager.Instance.GetTopWidget());
        Assert.True(bar.firstPuechaseButton.choosed);
        // Shop, Daily and FirstPurchase remain stacked: three panels.
        Assert.Equal(3, WidgetManager.Instance.nowStackSize);
    }

    [Fact]
    public void J10_AWindowClosedByOpeningItAgainIsNotClosedOnceMore()
    {
        Host.Reset();
        GameWindowInterface.OpenWindow(GameWindow.Setting);
        int closes = 0;
        // Opening Setting while it is already open closes it instead, calling the callback once.
        // Opening DailyBonus afterwards doesn't call it again, and nowWindow follows DailyBonus.
        GameWindowInterface setting = GameWindowInterface.OpenWindow(GameWindow.Setting, true, () => closes++);
        Assert.False(setting.isActivate);
        Assert.Equal(1, closes);
        GameWindowInterface.OpenWindow(GameWindow.DailyBonus);
        Assert.Equal(1, closes);
        Assert.Equal(GameWindow.DailyBonus, GameWindowInterface.nowWindow);
    }
}
