/*
 * Connects FirstPurchaseItem buttons with parallel setup lists. GetCashButtons collects the child
 * items in hierarchy order. FillInfos copies the i-th purchase key, price, icon and header text
 * into the i-th button. CheckItemUnlock marks a button unavailable once its car or scene is
 * already unlocked. The first two methods can also be run from the inspector's context menu.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class FirstPurchaseFill : MonoBehaviour {
    public List<FirstPurchaseItem> cashButtons = new List<FirstPurchaseItem>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> headerInfo = new List<string>();
    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<FirstPurchaseItem>());
        cashButtons.Sort(delegate(FirstPurchaseItem a, FirstPurchaseItem b)
        {
            // Subtracting sibling indexes sorts the buttons in ascending hierarchy order, which
            // keeps them aligned with the list positions used by FillInfos.
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }

    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Each parallel list needs at least cashButtons.Count entries, because a shorter list
        // throws on index i.
        for (int i = 0; i < cashButtons.Count; i++)
        {
            if (cashButtons[i] != null)
            {
                cashButtons[i].purchaseId   = itemsPurchaseKey[i];
                cashButtons[i].price        = itemsPurchasePrice[i];

                // The "f2" format fixes two decimals, so 4.99f shows as $4.99.
                cashButtons[i].priceText.text = "$" + itemsPurchasePrice[i].ToString("f2");

                cashButtons[i].icon.sprite = cashButtonsIcons[i];
                cashButtons[i].icon.SetNativeSize();

                cashButtons[i].addText.text = headerInfo[i];
            }
        }
    }

    public void CheckItemUnlock()
    {
        for (int i = 0; i < cashButtons.Count; i++)
        {
            if (cashButtons[i] != null)
            {
                // LimitedItem returns true for owned content, and that owned content makes the
                // button unavailable.
                cashButtons[i].SetAvailableState(!LimitedItem(cashButtons[i]));
            }
        }
    }

    public bool LimitedItem(FirstPurchaseItem item)
    {
        // The key is matched by case-sensitive substring, and the "car" test runs first. Keys
        // containing neither "car" nor "scene" are never limited.
        if(item.itemDataKey.Contains("car"))
        {
            GDECarData data = null;
            
            Main.Sington().GetGameDate().TryGetCustom(item.itemDataKey, out data);

            // An empty Key is treated as no record found, so the item stays available.
            if(data != null && !string.IsNullOrEmpty(data.Key))
            {
                if(data.isunlcok == true)
                {
                    return true;
                }
            }
        }
        else if (item.itemDataKey.Contains("scene"))
        {
            GDESceneDataData data = null;

            Main.Sington().GetGameDate().TryGetCustom(item.itemDataKey, out data);

            if (data != null && !string.IsNullOrEmpty(data.Key))
            {
                if (data.isunlcok == true)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
