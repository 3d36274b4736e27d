using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J09_MapTests
{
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
        go.SetActive(false);
        MainBackButton back = go.AddComponent<MainBackButton>();
        back.backButton = go.AddComponent<Button>();
        go.SetActive(true);
        Host.Frame();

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
