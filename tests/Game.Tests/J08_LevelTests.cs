/*
 * Drives the level-select page opened from the Garage. It checks which LevelIcons are locked, how
 * many stars they show, and which page and page hints appear. It also checks that level 1 starts
 * through the Loading scene into ingame. InGarage registers the SRScenes names and adds a Loading
 * component whenever the Loading scene loads, so that scene has a loader to move on. A last test
 * checks LevelListMaker's tile layout on its own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J08_LevelTests
{
    // The Garage scene with its window buttons; the Loading scene holds the loader.
    static TestWindow InGarage()
    {
        Host.Scenes.AddRange(SRScenes.All.Select(s => s.name));
        Host.SceneLoaded = name => { if (name == "Loading") new GameObject("Loading").AddComponent<Loading>(); };
        Application.LoadLevel("Garage");
        Host.Frame();
        TestWindow buttons = new GameObject("Buttons").AddComponent<TestWindow>();
        // An empty LevelsHideOBJ array, so opening the level window has nothing to hide.
        buttons.LevelsHideOBJ = new GameObject[0];
        return buttons;
    }

    static LevelIcon Icon(int level)
    {
        return Object.FindObjectsOfType<LevelIcon>().Single(i => i.level == level);
    }

    [Fact]
    public void J8_TheLevelPageShowsLevelOneOpenAndLevelTwoLockedAndLevelOneStartsIngame()
    {
        Host.Reset();
        InGarage().OpenLevelWindow();
        Host.Run(0.6f);
        LevelIcon one = Icon(1), two = Icon(2);
        Assert.Equal("1", one.levelText.text);
        Assert.False(one.lockImage.activeSelf);
        Assert.True(two.lockImage.activeSelf);
        // 64 icons in all, across every page.
        Assert.Equal(64, Object.FindObjectsOfType<LevelIcon>().Length);

        // Tapping locked level 2 does nothing and the scene stays Garage. Tapping level 1 goes to
        // Loading, and after 2 more it reaches ingame with nowlevel 1.
        two.GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        Assert.Equal("Garage", Application.loadedLevelName);
        one.GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Host.Run(2f);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, Main.Sington().GetUserData().nowlevel);
    }

    [Fact]
    public void J8_AWonLevelShowsItsStarsUnlocksTheNextAndThePageFollowsTheLastLevelPlayed()
    {
        Host.Reset();
        // What winning level 1 saves, then level 12 played last.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        Main.Sington().GetUserData().nowlevel = 12;
        InGarage().OpenLevelWindow();
        Host.Run(0.6f);
        // nowStars = 2 lights the first two of the three star objects.
        Assert.Equal(new[] { true, true, false }, Icon(1).stars.Select(s => s.activeSelf));
        Assert.False(Icon(2).lockImage.activeSelf);
        Assert.True(Icon(3).lockImage.activeSelf);
        LevelSelect window = Object.FindObjectOfType<LevelSelect>();
        // With level 12 played last, nowPage is 1 of 7 pages and the second hint from the left is
        // the lit one, so the page index counts from 0.
        Assert.Equal(1, window.Page.nowPage);
        Assert.Equal(7, window.Page.maxPage);
        Image[] hints = Object.FindObjectsOfType<Image>().Where(i => i.name.StartsWith("Hint"))
            .OrderBy(i => i.rectTransform.anchoredPosition.x).ToArray();
        Assert.Equal(7, hints.Length);
        Assert.Same(window.pageActivateSprite, hints[1].sprite);
        Assert.Same(window.pageNoActivateSprite, hints[0].sprite);
    }

    [Fact]
    public void J8_AListMadeOnItsOwnStartsItsTilesWhereTheTemplateStands()
    {
        Host.Reset();
        GameObject page = new GameObject("Page");
        // The page stays inactive so autoMaker runs only once every field below is set.
        page.SetActive(false);
        LevelListMaker maker = page.AddComponent<LevelListMaker>();
        maker.copyLevel = new GameObject("Level");
        maker.copyLevel.AddComponent<RectTransform>().anchoredPosition = new Vector2(-200, 100);
        maker.copyLevel.transform.SetParent(page.transform);
        maker.autoMaker = true;
        maker.makeNumber = 3;
        maker.tileX = 2;
        maker.tileXDistance = 150;
        maker.tileYDistance = -120;
        page.SetActive(true);
        Vector2[] tiles = Enumerable.Range(0, 3).Select(i => page.transform.Find("Level_" + i).GetComponent<RectTransform>().anchoredPosition).ToArray();
        // Tiles start at the template's (-200, 100). tileX = 2 puts two on a row, the second 150
        // to the right at -50. The third wraps to the next row, 120 lower: 100 - 120 = -20.
        Assert.Equal(new[] { new Vector2(-200, 100), new Vector2(-50, 100), new Vector2(-200, -20) }, tiles);
    }
}
