/*
 * Builds the Garage scene by hand and drives it the way a player would. Build wires the car, paint
 * and wheel carousels to inactive cell templates. It then places the Garage and the car list under
 * a root that stays inactive until both are in, with the car list first so it wakes first. Tests
 * run a frame so the scene fills itself, then swipe the car list, tap car buttons or carousel
 * cells, grant cars as rewards or press the garage tip. They read nowCar, the page, cells ordered
 * by dataIndex, lock markers and the lock icon's position.
 */
using System.Linq;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The Garage scene's objects as the scene holds them: the car, paint and wheel carousels with their
// cell templates, the lock that shakes, the car list with its pager and button
// template, the dialog layer and the garage.
static class GarageScene
{
    /// <summary>
    /// Returns the component the new object already has, such as its Transform, and adds one
    /// otherwise; the parent is optional.
    /// </summary>
    public static T Make<T>(string name, Component parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static EnhancedScroller Scroller(string name)
    {
        return Make<EnhancedScroller>(name);
    }

    static T Cell<T>(T cell) where T : Component
    {
        // The template stays inactive, as a prefab would, so the template itself is not shown.
        cell.gameObject.SetActive(false);
        return cell;
    }

    static CarItemsView ItemCell(CarItemsView.ItemType type)
    {
        CarItemsView cell = Make<CarItemsView>("ItemCell");
        cell.type = type;
        cell.view = Make<Image>("View", cell);
        cell.lockObj = Make<Transform>("Lock", cell).gameObject;
        return Cell(cell);
    }

    public static Garage Build()
    {
        Make<RectTransform>("FWindow");
        // The lock icon; tests find it by its UnlockAnimate and watch its local position shake and
        // settle.
        Make<UnlockAnimate>("Lock");
        BuyCarControl buyCar = Make<BuyCarControl>("BuyCar");
        buyCar.scroller = Scroller("CarScroller");
        BuyCarItemView carCell = Make<BuyCarItemView>("CarCell");
        carCell.view = Make<Image>("View", carCell);
        carCell.lockObj = Make<Transform>("Lock", carCell).gameObject;
        carCell.giftImage = Make<Transform>("Gift", carCell).gameObject;
        buyCar.cellViewPrefab = Cell(carCell);
        PaintItemControl paint = Make<PaintItemControl>("Paint");
        paint.scroller = Scroller("PaintScroller");
        paint.cellViewPrefab = ItemCell(CarItemsView.ItemType.paint);
        WheelItemControl wheel = Make<WheelItemControl>("Wheel");
        wheel.scroller = Scroller("WheelScroller");
        wheel.cellViewPrefab = ItemCell(CarItemsView.ItemType.wheel);

        // A scene load wakes its objects in no set order: here the car list wakes before the garage.
        Transform scene = Make<Transform>("GarageScene");
        scene.gameObject.SetActive(false);
        Garage garage = Make<Garage>("Garage", scene);
        garage.buyCarControl = buyCar;
        garage.paintItemControl = paint;
        garage.wheelItemControl = wheel;
        // Each carousel gets a link back to the same Garage.
        buyCar.garage = paint.garage = wheel.garage = garage;
        CarList(garage, scene);
        scene.gameObject.SetActive(true);
        return garage;
    }

    static void CarList(Garage garage, Transform scene)
    {
        GameObject list = new GameObject("CarList");
        list.transform.SetParent(scene);
        // Being the first sibling puts the car list ahead of the Garage under the root.
        list.transform.SetAsFirstSibling();
        CarButtonDrag drag = list.AddComponent<CarButtonDrag>();
        drag.rectTransfrom = Make<RectTransform>("Pages", list.transform);
        LevelListMaker maker = list.AddComponent<LevelListMaker>();
        CarPreviewButton button = Make<CarPreviewButton>("CarButton", drag.rectTransfrom);
        button.gameObject.AddComponent<RectTransform>();
        button.garage = garage;
        button.lockObj = Make<Transform>("Lock", button).gameObject;
        button.choosedImage = Make<Image>("Choosed", button);
        // The button is handed to the maker to copy; tests then find the buttons by number.
        maker.copyLevel = button.gameObject;
        CarListView view = list.AddComponent<CarListView>();
        view.carButtonsMaker = maker;
        view.carButtonDrag = drag;
    }

    // What the saved data holds once the game data is loaded again.
    public static T LoadAgain<T>(string key) where T : IGDEData, new()
    {
        // Reinit reads the stored data back, so only values the game saved show up here.
        GDEDataManager.Init("gde_data", false);
        T data;
        GDEDataManager.DataDictionary.TryGetCustom(key, out data);
        return data;
    }

    public static T[] Cells<T>(EnhancedScroller scroller) where T : EnhancedScrollerCellView
    {
        // Ordered by dataIndex, so element i holds data i whatever the order of the children.
        return scroller.GetComponentsInChildren<T>().OrderBy(c => c.dataIndex).ToArray();
    }
}

public class J05_GarageTests
{
    static CarPreviewButton CarButton(int number)
    {
        // Single fails unless exactly one button has this number.
        return Object.FindObjectsOfType<CarPreviewButton>().Single(b => b.number == number);
    }

    [Fact]
    public void J05_ASwipeOnTheCarListShowsTheNextCarAndItsLockedCarShakes()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        Transform lockIcon = Object.FindObjectOfType<UnlockAnimate>().transform;
        // Before any swipe, the paint carousel starts at car1's first paint.
        Assert.Equal("car1_paint1", GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller)[0]._data.Key);

        // a quick flick to the left turns one page
        CarButtonDrag drag = Object.FindObjectOfType<CarButtonDrag>();
        // A delta of -60 on x, with down, drag and end in one go, makes a quick flick to the left.
        PointerEventData flick = new PointerEventData(null) { delta = new Vector2(-60, 0), dragging = true };
        drag.OnPointerDown(flick);
        drag.OnDrag(flick);
        drag.OnEndDrag(flick);
        // One page on gives page 1 and car 1, and the paint carousel now lists car2's paints.
        Assert.Equal(1, drag.nowPage);
        Assert.Equal(1, garage.nowCar);
        Assert.Equal("car2_paint1", GarageScene.Cells<CarItemsView>(garage.paintItemControl.scroller)[0]._data.Key);
        Host.Frame(0.1f);
        // At 0.1 into the shake the icon is off its rest position; 0.5 later it is back at zero.
        Assert.NotEqual(Vector3.zero, lockIcon.localPosition);
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, lockIcon.localPosition);
    }

    [Fact]
    public void J05_ATapOnACarSelectsItAndOnlyALockedOneShakes()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        Transform lockIcon = Object.FindObjectOfType<UnlockAnimate>().transform;

        // Car 2 is locked, so selecting it shakes the icon.
        CarButton(2).OnClick();
        Assert.Equal(2, garage.nowCar);
        Assert.True(CarButton(2).choosedImage.gameObject.activeSelf);
        Host.Frame(0.1f);
        Assert.NotEqual(Vector3.zero, lockIcon.localPosition);
        Host.Run(0.5f);

        // Car 0 is unlocked, so the selection moves and car 2's marker goes off, but the icon
        // stays still.
        CarButton(0).OnClick();
        Assert.Equal(0, garage.nowCar);
        Assert.False(CarButton(2).choosedImage.gameObject.activeSelf);
        Host.Frame(0.1f);
        Assert.Equal(Vector3.zero, lockIcon.localPosition);
    }

    [Fact]
    public void J05_ACarCellTappedInTheCarouselIsCentredThenShown()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        BuyCarItemView[] cells = GarageScene.Cells<BuyCarItemView>(garage.buyCarControl.scroller);
        // Nine cells make three copies of three cars in a row, so cell i stands for car i % 3:
        // cell 2 is the gift car, cell 4 the locked car 1, and cell 7 = 2 × 3 + 1 is car 1 again.
        Assert.Equal(9, cells.Length);
        Assert.True(cells[2].giftImage.activeSelf, "the third car is a gift");
        Assert.True(cells[4].lockObj.activeSelf);

        // the cell of the third copy stands for the second car
        cells[7].OnClick();
        // After 0.1 the carousel is still centring and car 0 remains selected; after 0.2 more, car
        // 1 is shown.
        Host.Frame(0.1f);
        Assert.Equal(0, garage.nowCar);
        Host.Run(0.2f);
        Assert.Equal(1, garage.nowCar);
    }

    [Fact]
    public void J05_ACarGivenAsARewardShowsUnlockedInTheGarage()
    {
        Host.Reset();
        Garage garage = GarageScene.Build();
        Host.Frame();
        Assert.True(CarButton(2).lockObj.activeSelf);
        // The first-purchase reward unlocks only the gift car, car 2.
        garage.firstPurchaseReward();
        Assert.True(garage.cars[2].isunlcok, "the gift car");
        Assert.False(garage.cars[1].isunlcok);

        GameObject panel = new GameObject("FirstPurchasePanel");
        // The panel's object stays inactive and CarReward is called on it directly.
        panel.SetActive(false);
        panel.AddComponent<FirstPurchaseControl>().CarReward(1);
        Assert.False(CarButton(1).lockObj.activeSelf);
        Assert.False(CarButton(2).lockObj.activeSelf);
        // Car 1 now shows unlocked on its list button and on carousel cell 1 as well.
        Assert.False(GarageScene.Cells<BuyCarItemView>(garage.buyCarControl.scroller)[1].lockObj.activeSelf);
    }

    [Fact]
    public void J05_TheGarageTipOpensTheFirstPurchasePanelOnceAndGoes()
    {
        Host.Reset();
        TopBarW bar = TopBar.Build();
        GarageTip tip = new GameObject("GarageTip").AddComponent<GarageTip>();
        // The tip button is a child of the tip.
        tip.targetButton = TopBar.Button("TipButton", tip.transform);
        Host.Frame();

        // Clicking the tip's button puts FirstPurchaseW on top and marks both the tip's button and
        // the bar's first-purchase button as chosen.
        tip.targetButton._button.onClick.Invoke();
        Assert.IsType<FirstPurchaseW>(WidgetManager.Instance.GetTopWidget());
        Assert.True(bar.firstPuechaseButton.choosed);
        Assert.True(tip.targetButton.choosed);
        Host.Frame();
        // One frame later the tip object is gone.
        Assert.False(tip);
    }

    [Fact]
    public void J05_TheTipsButtonOpensTheFirstPurchasePanelOnlyWhileTheTipIsThere()
    {
        Host.Reset();
        TopBarW bar = TopBar.Build();
        GarageTip tip = new GameObject("GarageTip").AddComponent<GarageTip>();
        // Left without a parent, so the button outlives the tip.
        tip.targetButton = TopBar.Button("TipButton");
        Host.Frame();
        tip.targetButton._button.onClick.Invoke();
        Host.Frame();
        Assert.False(tip);

        // After the tip is gone, a click still leaves FirstPurchaseW on top with the bar's button
        // chosen.
        tip.targetButton._button.onClick.Invoke();
        Assert.IsType<FirstPurchaseW>(WidgetManager.Instance.GetTopWidget());
        Assert.True(bar.firstPuechaseButton.choosed);
    }
}
