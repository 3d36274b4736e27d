/*
 * Drives one entry in a shop list of paints, wheels or cars. ItemListCtrl sets its index and
 * owning list, then calls LoadData, which draws the locked or unlocked look. Clicks go through
 * OnClick. OnClick highlights the entry through the list, then either applies an unlocked item or,
 * for a locked paint or wheel, opens the shared purchase prompt. That prompt calls back into
 * BuyYes, which pays with cash, or WatchBuyOk, which unlocks with no charge.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class ItemBuyButton : MonoBehaviour {

   /// <summary>
   /// Set by ItemListCtrl when it clones this entry, and must be set before OnClick runs.
   /// </summary>
   [HideInInspector]
    public ItemListCtrl datalist;
   
    public int nowIndex;

    public  Image SelectImage;

    public Image paintColor;

    public Image button;

    public Image carlock;

    public Text needmoney;

    public  GDEItemData data;

    public enum ItemType{
        wheel,
        paint,
        car
    }
    public ItemType type;
    public NewUnlockItem buyUnlcokButton;
    void Start()
    {
    }
   
  
    public void LoadData(GDEItemData ndata)
    {
        data = ndata;

        if (data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }


    }

    /// <summary>
    /// Cars take two clicks. The first click on a car that is not the list's current one only
    /// records its index, and a second click on the same car applies it.
    /// </summary>
    public void OnClick(bool isSound=true)
    {
       
        datalist.CheckSelect(this);
        if (data.isunlcok)
        {
            if (type == ItemType.car)
            { 
                //选择车辆的时候要特殊处理
                if (datalist.NowItemIndex != nowIndex)
                {
                    datalist.NowItemIndex = nowIndex;
                }
                else
                {
                    ChangeData(this, isSound);
                }

            }
            else
            {
                ChangeData(this , isSound);
            }
            buyUnlcokButton.HideButton();
        }
        else //这里是购买界面  那这里要判断是点击了什么
        {
            if (type == ItemType.car)
            { 
                //选择车辆的时候要特殊处理
                if (datalist.NowItemIndex != nowIndex)
                {
                    datalist.NowItemIndex = nowIndex;
                }
            }
            else
            {//点击车辆材料的时候 应该有解锁的询问框 
                // BuyYes charges the price before unlocking, while WatchBuyOk unlocks directly.
                buyUnlcokButton.SetMoneyButton(data.money.ToString()  ,new System.Action(BuyYes),new System.Action(WatchBuyOk));
                
            }
        }
    }
    /// <summary>
    /// Unlocks, redraws the entry, applies it and plays the "Buy" sound.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData(this, true);
        buyUnlcokButton.HideButton();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }
    void ChangeData(ItemBuyButton item , bool isSound)
    {
            // Only paint does anything here: it replaces the data field with whatever the game
            // data holds under the same key.
            if (type == ItemType.paint)
            {
                //需要对材料特殊发送一次信息
                Main.Sington().GetGameDate().TryGetCustom(data.Key, out data);
            }
    }
    void BuyYes()
    {
        if (Main.Sington().GetUserData().money < data.money)
        {
            // The third argument is the string "GoShop", which matches this class's GoShop method
            // name.
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
            return;
        }
        else
        {
            // Money is deducted only after the balance check passes, so the balance never goes
            // below zero here.
            Main.Sington().GetUserData().money -= data.money;
            WatchBuyOk();
        }
    }
    void GoShop()
    {
       

        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }

    void SetLock()
    {
        // Starts from the paint colour, so a paint swatch shows its real colour even while locked.
        Color cr = data.paintcolor;
        if (type == ItemType.paint)
        {
            cr.a = 1;
            paintColor.color = cr;
        }
        if (type == ItemType.wheel)
        {
            cr = Color.white * 0.5f;
            cr.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        if (type == ItemType.car)
        {
            cr = Color.white * 0.5f;
            cr.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        // Color.white * 0.5f gives (0.5, 0.5, 0.5, 0.5), and forcing alpha to 1 yields an opaque
        // mid grey that dims the button.
        cr = Color.white * 0.5f;
        cr.a = 1;
        button.color = cr;
        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.money;

    }
    void SetUnLock()
    {
        // Wheels and cars then swap in their icon with a white tint, so the sprite shows in its
        // own colours instead of being tinted by the paint colour.
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);

    }


}
