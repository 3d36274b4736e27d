/*
 * Starts the game from a reset engine the way a player's launch does, then checks what the player
 * sees over time. StartGame fills the scene list from SRScenes.All and hooks each load of Cover so
 * that Program.BuildCover builds its objects with the given first start-up scene. It then loads
 * scene 0 and runs one frame. The tests advance play with Host.Run and read each logo clone's
 * alpha and the loaded level's name. One test checks that the two logos fade in one after the
 * other and that Garage opens only after both; the other checks that the first start-up scene is
 * used only on the first start within one reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J01_StartTests
{
    // Starts the game as the player does: the build's scenes, then Cover with its objects.
    static void StartGame(string firstStartUpScene)
    {
        // Clearing first lets one test call StartGame twice without listing each scene twice.
        Host.Scenes.Clear();
        Host.Scenes.AddRange(SRScenes.All.Select(s => s.name));
        // The hook runs on every load of Cover, so a second StartGame builds Cover again with its
        // own argument.
        Host.SceneLoaded = name => { if (name == "Cover") Program.BuildCover(firstStartUpScene); };
        Application.LoadLevel(0);
        Host.Frame();
    }

    static float[] LogoAlphas()
    {
        // Sorting by sibling index puts the logos in hierarchy order, so entry 0 is the first logo
        // and entry 1 the second.
        return Object.FindObjectsOfType<Image>().Where(i => i.name == "Logo(Clone)")
            .OrderBy(i => i.transform.GetSiblingIndex()).Select(i => i.color.a).ToArray();
    }

    [Fact]
    public void J1_LogosFadeInOrderAndGarageFollowsBothTheLogosAndTheLoad()
    {
        Host.Reset();
        StartGame("");
        Host.Run(0.8f, 0.1f);
        // Exactly 1 and 0: the first logo is fully in and the second has not started yet.
        Assert.Equal(new[] { 1f, 0f }, LogoAlphas());
        Host.Run(0.9f, 0.1f);
        float[] alphas = LogoAlphas();
        Assert.True(alphas[1] > 0.5f, "the second logo fades in after the first one's fade and hold");
        // The load has reached its holding point by now, but the logos are not done.
        Assert.Equal("Cover", Application.loadedLevelName);
        // Only after this third run, 0.8 + 0.9 + 1 = 2.7 in all, has Garage replaced Cover.
        Host.Run(1f, 0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void J1_FirstStartUpSceneOnlyOnTheVeryFirstStart()
    {
        Host.Reset();
        StartGame("ingame");
        Host.Run(3f, 0.1f);
        Assert.Equal("ingame", Application.loadedLevelName);
        // There is no Reset between the starts, so this second start in the same session goes to
        // Garage even with the same argument.
        StartGame("ingame");
        Host.Run(3f, 0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }
}
