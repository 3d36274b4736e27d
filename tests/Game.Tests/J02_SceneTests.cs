/*
 * Checks the ways the game leaves Cover for Garage, and the delayed extra load of CityScene.
 * StartInCover adds the build's scenes, loads Cover, runs a frame and makes an EnterSceneScript
 * aimed at Garage. With isLoad true a click goes through the Loading scene; with it false a
 * ChangeScene fade makes the change. Tests build a scene's objects through the Host.SceneLoaded
 * hook, advance time with Host.Frame or Host.Run, and read fill amounts, the changer's alpha, the
 * loaded level's name and event counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J02_SceneTests
{
    // The build's scenes, starting in Cover with a button that goes to Garage.
    static EnterSceneScript StartInCover(bool isLoad)
    {
        // Scenes are added without clearing the list first; each test calls Host.Reset before
        // this.
        Host.Scenes.AddRange(SRScenes.All.Select(s => s.name));
        Application.LoadLevel("Cover");
        Host.Frame();
        EnterSceneScript button = new GameObject("GarageButton").AddComponent<EnterSceneScript>();
        button.sceneName = "Garage";
        button.isLoad = isLoad;
        return button;
    }

    [Fact]
    public void J2_LoadingShowsRisingProgressThenOpensTheTarget()
    {
        Host.Reset();
        Image bar = null;
        // The Loading scene holds the loader and its bar.
        Host.SceneLoaded = name =>
        {
            if (name != "Loading") return;
            LoadingPos pos = new GameObject("LoadingBar").AddComponent<LoadingPos>();
            pos.loadvulae = new GameObject("Loading").AddComponent<Loading>();
            // pos.schledule and bar are the same Image, so bar shows whatever the loader writes to
            // it.
            pos.schledule = bar = pos.gameObject.AddComponent<Image>();
        };
        StartInCover(true).OnClick();
        Host.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        List<float> fills = new List<float>();
        // Runs at most 100 frames and stops once Loading is no longer the loaded level; if (bar)
        // skips sampling once the bar's object has been destroyed.
        for (int i = 0; i < 100 && Application.loadedLevelName == "Loading"; i++)
        {
            Host.Frame();
            if (bar) fills.Add(bar.fillAmount);
        }
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(fills.Count > 10, "the bar fills over about a second");
        // Zip pairs each sample with the next, so this checks that the fill never drops: 0.2, 0.5,
        // 0.5 passes, while 0.5, 0.4 fails.
        Assert.True(fills.Zip(fills.Skip(1), (a, b) => b >= a).All(x => x));
        Assert.InRange(fills.Last(), 0.9f, 1f);
    }

    [Fact]
    public void J2_ChangeSceneFadesToTheTargetRecordsTheSceneLeftAndFadesOut()
    {
        Host.Reset();
        EnterSceneScript button = StartInCover(false);
        button.OnClick();
        // A second click before any frame must not start a second change, since Single below fails
        // if two changers exist.
        button.OnClick();
        Host.Run(0.3f);
        ChangeScene changer = Object.FindObjectsOfType<ChangeScene>().Single();
        // After 0.3 the fade is partway, with its alpha between 0.4 and 0.7.
        Assert.InRange(changer.nowalpha, 0.4f, 0.7f);
        Host.Run(0.3f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal("Cover", ChangeScene.lastSceneName);
        // Unity's bool conversion of an object is false once it is destroyed; here the changer is
        // still alive after Garage has loaded.
        Assert.True(changer, "the changer outlives the load to fade out");
        Host.Run(0.6f);
        // After a further 0.6 the fade-out has ended and the changer is gone.
        Assert.False(changer);
    }

    [Fact]
    public void J2_TheCitySceneIsAddedOnceAfterTheDelay()
    {
        Host.Reset();
        Host.Scenes.AddRange(new[] { "Garage", "CityScene" });
        int loads = 0;
        Host.SceneLoaded = name => { if (name == "CityScene") loads++; };
        // There are two autoloaders, yet the count must reach only 1, so the second must not add
        // CityScene again.
        new GameObject("Auto1").AddComponent<CitySceneAutoLoad>();
        new GameObject("Auto2").AddComponent<CitySceneAutoLoad>();
        Host.Run(1.9f);
        Assert.Equal(0, loads);
        // The delayed load falls between 1.9 and 2.1 of run time and happens exactly once.
        Host.Run(0.2f);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void J2_ChangeSceneRaisesItsBlackEventOnceWhenTheScreenIsBlack()
    {
        Host.Reset();
        StartInCover(false).OnClick();
        ChangeScene changer = Object.FindObjectsOfType<ChangeScene>().Single();
        int black = 0;
        // Subscribed after the click but before any frame runs, so the first moment of black is
        // counted.
        changer.blackTriggerEvent.AddListener(() => black++);
        Host.Run(0.6f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, black);
        // The fade-out that follows does not fire the event again.
        Host.Run(0.6f);
        Assert.Equal(1, black);
    }
}
