/*
 * Builds the level-selection window. Start gathers every key of the LevelData schema, asks maker
 * for one icon per level, and fills each icon with its number, stars and lock state. It then sets
 * the pager to the page holding the user's current level and creates one page-hint image per page.
 * Update moves the highlighted hint whenever Page.nowPage changes. Opening and closing play
 * WindowAnim, with the base close deferred until the hide animation finishes.
 */
using UnityEngine;
using milaTor.Widget;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : GameWindowInterface
{
    private List<Image> pagelist = new List<Image>();
    public LevelListMaker maker;
    public SelectType1 pageSelect;
    public float offectx = 10;
    public UITween WindowAnim;

    public Image pageHintImage;
    public Sprite pageActivateSprite;
    public Sprite pageNoActivateSprite;

    public SelectType1 Page;
    int nowPageIndex;
    void Start()
    {
        List<string> levels = new List<string>();

        // Keys come back in the data manager's order, and icon i is later paired with key i.
        List<string> levelkeys = Main.Sington().GetKeysBySchema("LevelData");

        foreach (string item in levelkeys)
        {
            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom<string, object, GDELevelDataData>(item, out data);
            levels.Add(item);
        }
        // Pages round up: 23 levels with 10 per page gives 2.3, so 3 pages.
        int pagecount = Mathf.CeilToInt((float)levels.Count / (float)maker.GetPageCountPer());

        pageSelect.maxPage = pagecount;
        pageSelect.nowPage = maker.GetLevelPage(Main.Sington().GetUserData().nowlevel);

        List<GameObject> set = maker.MakeList(levels.Count);
        for (int i = 0; i < set.Count; i++)
        {
            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom<string, object, GDELevelDataData>(levels[i], out data);
            // The level number is whatever follows the first five characters of the key, so
            // "level12" gives 12; a key with no number there makes int.Parse throw.
            set[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            set[i].GetComponent<LevelIcon>().starCount = data.nowStars;

            // Records with isunlcok false get the locked look; all others are unlocked.
            if (!data.isunlcok)
            {
                set[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                set[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }
        CreatePageHint();
    }


    public override void OpenWindow()
    {
        // Clears any callback left by an earlier CloseWindow, so that showing the window doesn't
        // end by closing it.
        WindowAnim.OnOver.RemoveAllListeners();
        base.OpenWindow();
        WindowAnim.SetShow();
        WindowAnim.Show();
    }

    public override void CloseWindow()
    {
        WindowAnim.OnOver.RemoveAllListeners();
        // base.CloseWindow runs only when the hide tween's OnOver fires, so the window stays until
        // the animation ends.
        WindowAnim.OnOver.AddListener(() => { base.CloseWindow(); });
        WindowAnim.Hide();
    }

    public void Back()
    {
        CloseWindow();
    }
    /// <summary>
    /// The existing pageHintImage serves as page 0, and copies for pages 1 to Page.maxPage-1 are
    /// spaced offectx apart along x; with offectx 10, page 2 sits 20 units to the right.
    /// </summary>
    public void CreatePageHint()
    {
        pagelist.Add(pageHintImage);
        for (int i = 1; i < Page.maxPage; i++)
        {
            Image image = Instantiate(pageHintImage.gameObject).GetComponent<Image>();
            image.transform.parent = pageHintImage.transform.parent;
            Vector3 pos = pageHintImage.GetComponent<RectTransform>().anchoredPosition;
            // Scale is reset because reparenting through transform.parent keeps world scale, which
            // can leave a distorted local scale.
            image.GetComponent<RectTransform>().localScale = Vector3.one;
            pos.x += offectx * i;
            image.GetComponent<RectTransform>().anchoredPosition = pos;
            pagelist.Add(image);
        }
        // nowPageIndex starts at 0, so the first hint is highlighted here, and Update then moves
        // the highlight to Page.nowPage.
        pagelist[nowPageIndex].sprite = pageActivateSprite;
        pagelist[nowPageIndex].SetNativeSize();
    }

    // Update is called once per frame
    void Update()
    {
        // Page.nowPage must stay within 0 to maxPage-1, or the pagelist index fails.
        if (nowPageIndex != Page.nowPage)
        {
            pagelist[nowPageIndex].sprite = pageNoActivateSprite;
            pagelist[nowPageIndex].SetNativeSize();
            nowPageIndex = Page.nowPage;
            pagelist[nowPageIndex].sprite = pageActivateSprite;
            pagelist[nowPageIndex].SetNativeSize();
        }
    }
}
