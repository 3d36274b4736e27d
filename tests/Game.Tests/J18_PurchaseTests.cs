/*
 * Covers the paid offers tied to level progress: the first purchase offer and rate prompt after
 * three won levels, restoring bought cars, and the first purchase pack bought from the top bar.
 * Purchases go through PaidStore.CompletePurchase, and Unlocked reads a car's isunlcok flag from
 * Main's game data to check what each purchase gave.
 */
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J18_PurchaseTests
{
    static bool Unlocked(string car)
    {
        GDECarData data;
        Main.Sington().GetGameDate().TryGetCustom(car, out data);
        return data.isunlcok;
    }

    [Fact]
    public void J18_ThreeLevelsWonBringTheFirstPurchaseOfferAndTheRatePromptOnlyWithNoPurchase()
    {
        Host.Reset();
        AdsLayer.Fresh();
        Host.Scenes.Add("ingame");
        FirstPurchaseRewardButton offer;
        // Each pass plays one level: a fresh offer button is expected to hide itself while fewer
        // than three levels are done, and no dialog shows before the end.
        for (int level = 1; level <= 3; level++)
        {
            offer = new GameObject("FirstPurchase").AddComponent<FirstPurchaseRewardButton>();
            Host.Run(1f);
            Assert.False(offer.gameObject.activeSelf);
            Application.LoadLevel("ingame");
            Host.Frame();
            InGame.Build(level);
            EndTriger end = InGame.Add<EndTriger>("End");
            Host.Run(0.1f);
            Assert.Null(Object.FindObjectOfType<MessageBox>());
            // The end is entered twice, yet after three passes only three played levels are
            // counted.
            end.SendMessage("OnTriggerEnter", InGame.Body);
            end.SendMessage("OnTriggerEnter", InGame.Body);
        }
        Assert.Equal(3, RatemeLevelHandler.PlayedLevelCount());
        Assert.StartsWith("Are you enjoying", Object.FindObjectOfType<MessageBox>().transform.Find("MessageBoxRoot/Message").GetComponent<Text>().text);
        offer = new GameObject("FirstPurchase").AddComponent<FirstPurchaseRewardButton>();
        Host.Run(1f);
        Assert.True(offer.gameObject.activeSelf);
        // Once a purchase has been made, the offer's CheckButtonState turns false.
        PaidStore.CompletePurchase("unlock_map2");
        Assert.False(offer.CheckButtonState());
    }

    [Fact]
    public void J18_ARestoreUnlocksTheOwnedCarAndTheGiftCar()
    {
        Host.Reset();
        AdsLayer.Fresh();
        Main.Sington();
        SDKManager.Instance();
        Host.Run(0.2f);
        // Bought before, on another install: the store knows it, the game data does not.
        PaidStore.CompletePurchase("unlock_car2");
        new GameObject("Check").AddComponent<RestorePurchaseCheck>();
        // The store already holds the purchase, but a check on its own is expected to leave car2
        // locked.
        Host.Frame();
        Assert.False(Unlocked("car2"));

        GameObject go = new GameObject("Restore");
        go.SetActive(false);
        go.AddComponent<RestorePurchaseButton>().hideButtonOnAndroid = false;
        go.SetActive(true);
        // After the restore button is pressed, the next check unlocks both car2 and car3.
        go.GetComponent<RestorePurchaseButton>().OnPointerUp(null);
        new GameObject("Check").AddComponent<RestorePurchaseCheck>();
        Host.Frame();
        Assert.True(Unlocked("car2"));
        Assert.True(Unlocked("car3"));
    }

    [Fact]
    public void J18_TheFirstPurchasePackOpensFromTheTopBarAfterThreeLevelsAndItsRewardComesOnce()
    {
        Host.Reset();
        AdsLayer.Fresh();
        for (int i = 1; i <= 3; i++) RatemeLevelHandler.Instance.CompleteLevelWithoutDialog("level" + i);
        new GameObject("FirstPurchase").AddComponent<FirstPurchaseSingleton>();
        new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        TopBarW bar = TopBar.Build();
        bar.firstPuechaseButton.gameObject.AddComponent<FirstPurchaseCheckButton>();
        SDKManager sdk = SDKManager.Instance();
        // With three levels completed, the top bar's first purchase button is expected to show.
        Host.Run(1f);
        Assert.True(bar.firstPuechaseButton.gameObject.activeSelf);

        bar.firstPuechaseButton._button.onClick.Invoke();
        FirstPurchaseItem pack = WidgetManager.Instance.GetTopWidget().GetComponentInChildren<FirstPurchaseItem>();
        Host.Frame();
        pack.GetComponent<Button>().onClick.Invoke();
        // A click with no completed purchase logs a failure and leaves car2 locked; money is noted
        // here for the later reward.
        Host.Run(1f);
        Assert.Contains("Purchase failed: unlock_car2", Host.Log);
        Assert.False(Unlocked("car2"));
        int money = Main.Sington().GetUserData().money;

        PaidStore.CompletePurchase("unlock_car2");
        Host.Run(1f);
        Assert.True(Unlocked("car2"));
        Assert.False(sdk.isAdmobInterstitialOpen);
        // Nine more seconds pass before the button hides and the 100000 coin reward is checked,
        // with the FirstPurchaseW widget still on top.
        Host.Run(9f);
        Assert.False(bar.firstPuechaseButton.gameObject.activeSelf);
        Assert.Equal(money + 100000, Main.Sington().GetUserData().money);
        Assert.IsType<FirstPurchaseW>(WidgetManager.Instance.GetTopWidget());

        // shown again, the pack of the owned car is sold out; a later purchase brings no second reward
        WidgetManager.Instance.Pop(false);
        WidgetManager.Instance.Push(WidgetName.FirstPuechasePanel, true);
        Assert.True(pack.transform.Find("Owned").gameObject.activeSelf);
        PaidStore.CompletePurchase("unlock_map2");
        // The pack shows as Owned, and another purchase after it leaves money at the single 100000
        // reward.
        Host.Run(8f);
        Assert.Equal(money + 100000, Main.Sington().GetUserData().money);
    }
}
