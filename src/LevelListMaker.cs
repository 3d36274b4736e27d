/*
 * Builds a paged grid of level buttons by cloning the copyLevel template. Clones are laid out row
 * by row within a page, page after page, offset from the template's anchored position, and one
 * pagebg clone is added for each page. Awake records that position and builds automatically when
 * autoMaker is set. After building, the template and background originals are destroyed, so
 * MakeList works only once per instance. With freashPosition set, Update lays the clones out again
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelListMaker : MonoBehaviour
{
    public GameObject copyLevel;
    public GameObject pagebg;
    public int tileX = 5;
    public int tileY = 2;
    public float tileXDistance = 10;
    public float tileYDistance = 10;
    public float pageDistance =1280;
    public bool autoMaker;
    public bool freashPosition;
    public bool useYDir;
    public int makeNumber = 30;
	[HideInInspector]
    public Vector2 positionOffset;
    List<GameObject> list = new List<GameObject>();
    void Awake()
    {
        positionOffset =copyLevel.GetComponent<RectTransform>().anchoredPosition;
        if (autoMaker)
        {
            MakeList(makeNumber);
        }
    }

    /// <summary>
    /// Items per page, e.g. 5 × 2 = 10.
    /// </summary>
    public int GetPageCountPer()
    {
        return tileX * tileY;
    }

    /// <summary>
    /// The integer division runs before CeilToInt, so the result is rounded down: with 10 per page,
    /// levels 1–10 give page 0 and level 11 gives page 1.
    /// </summary>
    public int GetLevelPage(int nowlevel)
    {
        return Mathf.CeilToInt((nowlevel-1) / GetPageCountPer());
    }

    public List<GameObject> MakeList(int number)
    {
        list.Clear();
        int p=0;
        int index=0;
        // The bound only caps the loop; the real exit is the return once number clones exist.
        for (int i = 0; i < 1000000; i++)
        {

            var newOBJ = GameObject.Instantiate(copyLevel);
            newOBJ.transform.SetParent(copyLevel.transform.parent);
            newOBJ.transform.localScale = copyLevel.transform.localScale;
            newOBJ.name = copyLevel.name + "_" + i;
            list.Add(newOBJ);
            p++;
            // The check follows the instantiation, so a number of 0 or less still produces one
            // clone.
            if (number <= p )
            {
                FreashPosition();
                Destroy(copyLevel);
                Destroy(pagebg);
                return list;
            }
			// With 10 per page, i = 0 makes background 0 and i = 9 makes background 1. Because the
			// return above comes first, a page background is made only when another clone will
			// follow.
			if (pagebg != null && (i+1)  / (tileX * tileY) == index) {
                var newbg = GameObject.Instantiate(pagebg);
                newbg.transform.parent = pagebg.transform.parent;
                newbg.transform.localScale = pagebg.transform.localScale;
                newbg.name = pagebg.name + "_" + index;
                if (useYDir)
                {
                    newbg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, index * pageDistance);
                }
                else
                {
                    newbg.GetComponent<RectTransform>().anchoredPosition = new Vector2(index * pageDistance, 0);
                }

                // Sibling index 0 draws backgrounds behind the level clones.
                newbg.GetComponent<RectTransform>().SetSiblingIndex(0);

                index++;
            }
        }
        return list;
    }

    /// <summary>
    /// Fills mx first, then my, then the next page. With a 5×2 grid, item 7 lands at page 0, my 1,
    /// mx 2, i.e. (2·tileXDistance, tileYDistance) plus the offset.
    /// </summary>
    void FreashPosition()
    {
        int itemIndex = 0;
        for (int pageID = 0; pageID < 1000000; pageID++)
        {
            for (int my=0;my< tileY; my++)
            {
                for (int mx = 0; mx < tileX; mx++)
                {
                    if (useYDir)
                    {
                        list[itemIndex].GetComponent<RectTransform>().anchoredPosition = new Vector2(tileXDistance * mx, pageDistance * pageID + tileYDistance * my)+ positionOffset;
                    }
                    else
                    {
                        list[itemIndex].GetComponent<RectTransform>().anchoredPosition = new Vector2(pageDistance * pageID + tileXDistance * mx, tileYDistance * my)+ positionOffset;
                    }
                    itemIndex++;
                    if (itemIndex>= list.Count)
                    {
                        return;
                    }
                }
            }
        }
    }
    void Update()
    {
        // FreashPosition starts by indexing list[0], so it only runs after MakeList has filled the
        // list.
        if (list.Count == 0)
        {
            return;
        }
        if(freashPosition)
        FreashPosition();
    }
}
