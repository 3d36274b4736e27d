/*
 * Checks the Escape key outside and inside a level. PressEscape presses the key and runs one frame
 * so the game sees it. Outside a level, two presses must make a single ExitGame prompt with its
 * thank-you message, show the house-ad panel's root and log one request for the house
 * interstitial. Close deactivates the prompt, and the next Escape shows it again. In the ingame
 * scene, Escape must make no prompt.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J04_ExitPromptTests
{
    static void PressEscape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
    }

    [Fact]
    public void J4_EscapeShowsExitGameOnceAndAsksForTheHouseInterstitial()
    {
        Host.Reset();
        // Resets the ad layer's statics so that the banner and init flags start as on a fresh
        // launch.
        AdsLayer.Fresh();
        InterstitalHouseAdPanel panel = AdsLayer.HouseAdPanel();
        Main.Sington();
        Host.Frame();
        Assert.False(panel.itemRoot.activeSelf);
        PressEscape();
        // The second press must add neither a second prompt nor a second interstitial request.
        PressEscape();
        Assert.Single(Object.FindObjectsOfType<GameObject>(), go => go.name == "ExitGame");
        Assert.True(panel.itemRoot.activeSelf);
        Assert.Single(Host.Log, l => l.StartsWith("ShowInterstitialAds : InterstitialHouseAd"));

        GameObject exit = GameObject.Find("ExitGame");
        Assert.Equal("Thanks for playing!", exit.transform.Find("Message").GetComponent<Text>().text);
        View.Tap(exit.transform, "Close");
        Assert.False(exit.activeSelf);
        PressEscape();
        // GameObject.Find only finds active objects, so this shows that a prompt named ExitGame is
        // active again.
        Assert.True(GameObject.Find("ExitGame").activeSelf);
    }

    [Fact]
    public void J4_EscapeInGameIsLeftToTheLevel()
    {
        Host.Reset();
        Host.Scenes.Add("ingame");
        Main.Sington();
        Application.LoadLevel("ingame");
        // Escape inside ingame is left to the level, so no prompt appears.
        Host.Frame();
        PressEscape();
        Assert.Null(GameObject.Find("ExitGame"));
    }
}
