/*
 * Checks that shop purchases pay coins only when PaidStore completes them, and that the timed
 * special offer shows, sells and ends by times kept in PlayerPrefs. Money reads the coin total
 * from Main's user data before and after each step. Now lets a test put a stored time one second
 * in the past.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class J14_ShopTests
{
    static int Money() { return Main.Sington().GetUserData().money; }

    [Fact]
    public void J14_ACoinPackBoughtUnpaidAddsNothingAndOnlyACompletedPurchasePays()
    {
        Host.Reset();
        AdsLayer.Fresh();
        // The menu's coin counter, whose "+" button opens the shop.
        GameObject menu = new GameObject("CoinCounter");
        // The object is kept inactive until the text and the child button exist, so Coins starts
        // with both in place.
        menu.SetActive(false);
        Coins counter = menu.AddComponent<Coins>();
        counter.text = menu.AddComponent<Text>();
        GameObject plus = new GameObject("Button");
        plus.transform.SetParent(counter.transform);
        menu.SetActive(true);
        SDKManager.Instance();
        Host.Run(0.2f);
        int start = Money();

        // Opening the shop hides the counter's plus button until the shop closes again.
        counter.OnShop();
        Assert.False(plus.activeSelf);
        SpecialOffer pack = Object.FindObjectsOfType<SpecialOffer>().Single(p => p.key == "coins_5000");
        pack.GetComponent<Button>().OnPointerClick(null);
        // Without a completed purchase the store logs a failure, the coins stay the same and the
        // pack stays in the shop.
        Host.Run(0.5f);
        Assert.Contains("Purchase failed: coins_5000", Host.Log);
        Assert.Equal(start, Money());
        Assert.True(pack);

        // Completing the purchase later pays 5000 coins and removes the pack.
        PaidStore.CompletePurchase("coins_5000");
        Host.Frame();
        Assert.Equal(start + 5000, Money());
        Assert.False(pack);
        GameWindowInterface.CloseWindow(GameWindow.Shop);
        Assert.True(plus.activeSelf);
    }

    // Seconds as the offer counts them: since the first day of year 1.
    static string Now(double plus)
    {
        // The double is turned to text in the current culture's number format, and plus is an
        // offset in seconds.
        return ((DateTime.Now - DateTime.MinValue).TotalSeconds + plus).ToString();
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    [Fact]
    public void J14_TheSpecialOfferShowsWhenItsWaitIsOverAndEndsWhenItsTimeIsUp()
    {
        Host.Reset();
        AdsLayer.Fresh();
        SDKManager.Instance();
        // Started before, and its hour of waiting is over.
        PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);
        PlayerPrefs.SetString("lastRemainTime", Now(-1));
        // The menu's offer button with its countdown, and the offer's panel.
        UITween panel = new GameObject("SpecialPanel").AddComponent<UITween>();
        panel.tweenName = "SpecialPanel";
        panel.tweenType = UITween.UITweenType.uiScale;
        panel.showTargetScale = Vector3.one;
        SpecialOfferButton buy = panel.gameObject.AddComponent<SpecialOfferButton>();
        buy.key = "special_offer";
        buy.AddCoin = 30000;
        SpecialOfferTime offer = new GameObject("SpecialOffer").AddComponent<SpecialOfferTime>();
        offer.special = panel.gameObject;
        offer.remainTime = Label("Remain");
        offer.remainTime2 = Label("Remain2");
        Host.Run(0.2f);
        Assert.Equal(Vector3.one, offer.transform.localScale);
        // With the stored time one second back, the 30-minute countdown is expected to read 29:59.
        Assert.Equal("29:59", offer.remainTime.text);

        offer.OnShow();
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        int start = Money();
        // The purchase pays the button's AddCoin of 30000, and the panel is expected to close to
        // zero scale.
        buy.ClickBuy();
        PaidStore.CompletePurchase("special_offer");
        Host.Run(0.6f);
        Assert.Equal(start + 30000, Money());
        Assert.Equal(Vector3.zero, panel.transform.localScale);

        // Half an hour later the offer ends until the next wait is over.
        PlayerPrefs.SetString("futureTime_30min", Now(-1));
        Host.Frame();
        Assert.Equal(Vector3.zero, offer.transform.localScale);
        // Once the 30-minute end lies in the past, the offer shrinks to zero and
        // SpecialOfferShowFlag is reset to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SpecialOfferShowFlag"));
    }
}
