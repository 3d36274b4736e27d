/*
 * Builds and manages a vertical or horizontal list of ItemBuyButton entries cloned from a hidden
 * template. CreatList or CreateCarList builds the list once and sets isFreash. Later CreatList
 * calls only reload data into the existing buttons by position. Buttons report clicks back through
 * CheckSelect to keep a single highlight, and read and write NowItemIndex to track the current
 * car.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour {
   

  
    public RectTransform plane   ;
    public GameObject copyobj;
    Vector2 startpos;
    public Vector2 offectDistance;
    /// <summary>
    /// When true, the container is resized to fit every entry, which lets it scroll.
    /// </summary>
    public bool isScroll = false;
    /// <summary>
    /// Becomes true after the first build. From then on, CreatList refreshes the existing buttons
    /// instead of cloning new ones.
    /// </summary>
    public bool isFreash;
    public enum ItemType
    {
        paint,
        wheel, 
        car
    }
    public ItemType itemType;
    [HideInInspector]
    public List<GameObject> list = new List<GameObject>();

    [HideInInspector]
    public int NowItemIndex=-1;
    [HideInInspector]
    public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();
  
    
    
	// Use this for initialization
	void Start () {
        copyobj.SetActive(false);
    
    }
    public void DefaultOnCilic(int index)
    {
        // Simulates a click with sound off, used to preselect an entry.
        itemlist[index].OnClick(false);
    }

    public void DefaultOnCilic(GDEItemData item)
    {
        // Falls back to index 0 if no entry has a matching Key.
        int i=0;
        for (int j = 0; j < itemlist.Count; j++)
        {
            if (itemlist[j].data.Key == item.Key)
            {
                i = j;
                break;
            }
        }
        DefaultOnCilic(i); 
    }
    public void CreatList(List<GDEItemData> datas)
    {
        //在这里要先判断之前有没有创建好的东西 如果有的话 就不再创建了 直接刷新
        if (isFreash)
        {
            FreashData(datas);
            return;
        }
        list = new List<GameObject>();
        startpos =  copyobj.GetComponent<RectTransform>().anchoredPosition;
        if (isScroll)
        {
            // Height is count times the step. For example, 5 items with offectDistance.y = -120
            // give a 140 by 600 container.
            plane.sizeDelta =new Vector2( 140,datas.Count*Mathf.Abs( offectDistance.y));
            plane.GetComponent<Image>().enabled = false;
        }
        for (int i = 0; i < datas.Count; i ++)
        {
            GameObject g = Instantiate(copyobj);
            g.transform.SetParent(plane);
            // Resets scale after reparenting so the clone keeps the template's size under the
            // container.
            g.transform.localScale = Vector3.one;
            g.SetActive(true);
            g.name = "ItemListInfo_[" + i + "]";
            // Entry i sits i steps from the template, so with a step of (0, -120) the third entry
            // (i = 2) is 240 units below it.
            g.GetComponent<RectTransform>().anchoredPosition = new Vector2(startpos.x + i * offectDistance.x, startpos.y + i * offectDistance.y);
            ItemBuyButton datascript = g.GetComponent<ItemBuyButton>();

            datascript.nowIndex = i;
            datascript.datalist = this;


            list.Add(g);
            itemlist.Add(datascript);
            // LoadData comes last because index and owner must already be set on the button.
            datascript.LoadData(datas[i]);

          

        }
        isFreash = true;
       


    }

    public void FreashData(List<GDEItemData> datas)
    {
       isFreash = true;

        // Matches data to buttons by position. datas must not hold more entries than itemlist.
        for (int i = 0; i < datas.Count; i++)
        {
            itemlist[i].LoadData(datas[i]);
        }
    }

    public void CreateCarList(List<GDECarData> datas,int index = 0)
    {
        // Once the list is built, later calls go to FreashCarData and return without rebuilding or
        // reselecting.
        if (isFreash)
        {
            FreashCarData();
            return;
        }
        List<GDEItemData> tempdatas = new List<GDEItemData>();

        for(int i = 0;i < datas.Count;i ++)
        {
            tempdatas.Add(CreateItemData(datas[i]));
        }
        CreatList(tempdatas);
        DefaultOnCilic(index);

    }
    public void FreashCarData()
    {
    }
    public GDEItemData CreateItemData(GDECarData data)
    {
        // The car Key doubles as the icon name, so the button loads "Icon/" plus the Key. White
        // paint leaves the icon untinted.
        return new GDEItemData(data.Key) { isunlcok = data.isunlcok, money = data.money, paintcolor = Color.white, icon = data.Key };
    }
    public void CheckSelectItem()
    {
    }

    public void CheckSelect(ItemBuyButton item)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            // Exactly the clicked entry is highlighted. If the item is not in this list, every
            // highlight is turned off.
            if (item == itemlist[i])
            {
                itemlist[i].SelectImage.enabled = true;
            }
            else
            {
                itemlist[i].SelectImage.enabled = false;
            }
        }

    }



}
