/*
 * Tests the Garage's map choice. SceneSelect's LevelListMaker copies the map button template into
 * a SceneButton per map. Each button can buy its map with coins or real money, or be chosen and
 * then opened. Maps builds the whole hierarchy while its root is inactive, so every reference is
 * set before the components wake, and Map finds a button by its data key. A last test checks that
 * the main back button first closes the level and map panel, and only a second press leaves the
 * Garage.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J09_MapTests
{
    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static T Child<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    // The Garage's map choice as its scene holds it: the list with the map button it copies, the
    // map view, the places of the chosen map's buy buttons and the dialogs' layer.
    static SceneSelect Maps()
    {
        new GameObject("FWindow");
        new GameObject("BuyPosition1");
        new GameObject("BuyPosition2");
        MapViewInfo view = new GameObject("MapView").AddComponent<MapViewInfo>();
        view.name = Child<Text>("Name", view.gameObject);
        view.view = Child<Image>("View", view.gameObject);
        view.lockImage = Child<Image>("Lock", view.gameObject);
        GameObject root = new GameObject("Maps");
        // The root stays inactive until SceneSelect and its maker have their references, so their
        // start-up sees a complete template.
        root.SetActive(false);
        GameObject map = Child("Map", root);
        map.AddComponent<RectTransform>();
        map.AddComponent<UnlockAnimate>();
        SceneButton button = map.AddComponent<SceneButton>();
        button.sceneName = Child<Text>("Name", map);
        button.needCoin = Child<Text>("Coins", map);
        button.needMoney = Child<Text>("Price", map);
        button.view = Child<Image>("View", map);
        button.lockImage = Child<Image>("Lock", map);
        button.outLine = Child<Image>("OutLine", map);
        button.buyButton = Child("BuyWithCoins", map);
        button.buyButton2 = Child("BuyWithMoney", map);
        SceneSelect select = root.AddComponent<SceneSelect>();
        select.sceneCreator = root.AddComponent<LevelListMaker>();
        // The map object is the template the maker copies, so each copy carries SceneButton and
        // UnlockAnimate.
        select.sceneCreator.copyLevel = map;
        select.info = Child<Text>("Info", root);
        root.SetActive(true);
        return select;
    }

    static SceneButton Map(string key)
    {
        // Copies whose data is still null are skipped; Single throws if no button, or more than
        // one, carries the key.
        return Object.FindObjectsOfType<SceneButton>().Single(b => b.data != null && b.data.Key == key);
    }

    static int Money() { return Main.Sington().GetUserData().money; }

    [Fact]
    public void J9_AMapBoughtWithCoinsUnlocksForItsPriceAndAPaidOneStaysLocked()
    {
        Host.Reset();
        AdsLayer.Fresh();
        SDKManager.Instance();
        SceneSelect maps = Maps();
        Host.Run(0.2f);
        SceneButton seaside = Map("map2");
        Assert.True(seaside.lockImage.gameObject.activeSelf);
        Assert.Equal("SEASIDE", seaside.sceneName.text);

        // The real-money purchase fails here and logs "Purchase failed: unlock_map2", leaving the
        // map locked.
        seaside.OnBuyByRealMoney();
        Host.Run(0.5f);
        Assert.Contains("Purchase failed: unlock_map2", Host.Log);
        Assert.True(seaside.lockImage.gameObject.activeSelf);

        Main.Sington().GetUserData().money = 25000;
        // With 25000 coins, confirming the dialog leaves 5000. The map unlocks, becomes nowScene
        // and its info fills the panel.
        seaside.OnBuy();
        View.Tap(Object.FindObjectOfType<InfoWindowsCtrl>(), "Body/Yes");
        Assert.Equal(5000, Money());
        Assert.False(seaside.lockImage.gameObject.activeSelf);
        Assert.Equal("map2", Main.Sington().GetUserData().nowScene);
        Assert.Equal(seaside.data.info, maps.info.text);
    }

    [Fact]
    public void J9_TooFewCoinsOfferTheShopAndTheChosenOpenMapGoesOnToTheGarage()
    {
        Host.Reset();
        AdsLayer.Fresh();
        Host.Scenes.AddRange(SRScenes.All.Select(s => s.name));
        Host.SceneLoaded = name => { if (name == "Loading") new GameObject("Loading").AddComponent<Loading>(); };
        SceneSelect maps = Maps();
        Host.Run(0.2f);
        SceneButton seaside = Map("map2");
        // OnClick on a locked map only makes it SceneSelect's nowButton.
        seaside.OnClick();
        Assert.Same(seaside, maps.nowButton);
        // With the starting 1000 coins the first Yes leads to a second dialog whose Yes opens the
        // Shop window; the coins and the lock stay unchanged.
        seaside.OnBuy();
        View.Tap(Object.FindObjectOfType<InfoWindowsCtrl>(), "Body/Yes");
        Host.Frame();
        View.Tap(Object.FindObjectOfType<InfoWindowsCtrl>(), "Body/Yes");
        Assert.True(GameWindowInterface.GetWindow(GameWindow.Shop).isActivate);
        Assert.Equal(1000, Money());
        Assert.True(seaside.lockImage.gameObject.activeSelf);

        SceneButton downtown = Map("map1");
        // The first tap on open map1 makes it nowScene and loads nothing. A second tap on the
        // already chosen map loads it, and the Garage is reached after 2.
        downtown.OnClick();
        Assert.Equal("map1", Main.Sington().GetUserData().nowScene);
        Host.Frame();
        Assert.Equal("", Application.loadedLevelName);
        downtown.OnClick();
        Host.Run(2f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void J9_BackHidesTheLevelAndMapPanelBeforeLeavingTheGarage()
    {
        Host.Reset();
        Host.Scenes.AddRange(SRScenes.All.Select(s => s.name));
        Application.LoadLevel("Garage");
        Host.Frame();
        // The Garage's level and map panel, open, and its back button.
        LevelAndScenePanelControl levels = new GameObject("LevelAndScene").AddComponent<LevelAndScenePanelControl>();
        levels.panel = new GameObject("Panel");
        levels.Show();
        GameObject go = new GameObject("Back");
        // The object is inactive while Button is added, so MainBackButton wakes with backButton
        // set.
        go.SetActive(false);
        MainBackButton back = go.AddComponent<MainBackButton>();
        back.backButton = go.AddComponent<Button>();
        go.SetActive(true);
        Host.Frame();

        // The first press only hides the open panel and stays in the Garage; the next press leaves
        // for Cover.
        back.backButton.OnPointerClick(null);
        Assert.False(levels.isShow);
        Assert.False(levels.panel.activeSelf);
        Host.Run(2f);
        Assert.Equal("Garage", Application.loadedLevelName);
        back.backButton.OnPointerClick(null);
        Host.Run(1f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}
