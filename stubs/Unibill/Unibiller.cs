// Stand-in for Unibill (the in-app purchase plugin: Unibiller, PurchasableItem, PurchaseEvent ...);
// not that library. No store is reached and nobody has paid: the items come from
// Resources/unibillInventory.json ({"purchasableItems": [{"id", "name", "purchaseType"}]}), every
// purchase fails, a restore succeeds with nothing owned and every purchase count is 0. As with the
// plugin's messages, an exception in a handler is logged, not thrown at the caller. Host.Reset
// clears it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Initialise fills AllPurchasableItems and raises onBillerReady with SUCCESS before it returns.
/// initiatePurchase raises onPurchaseFailed for a known item and nothing for an unknown id, so
/// onPurchaseCompleteEvent is never raised here, unlike the plugin, which reports paid purchases
/// through it. Each event goes through Raise. The Host.Resetting handler empties the items and
/// counts, drops every handler and sets Initialised back to false.
/// </summary>
public enum PurchaseType { Consumable, NonConsumable, Subscription }

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id { get; internal set; }
    public string name { get; internal set; }
    public PurchaseType PurchaseType { get; internal set; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; internal set; }
    public string Receipt { get; internal set; }
}

public static class Unibiller
{
    static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    // Never raised here: no store dialog to cancel, no parent to ask, no downloads.
    public static event Action<PurchasableItem> onPurchaseCancelled { add { } remove { } }
    public static event Action<PurchasableItem> onPurchaseDeferred { add { } remove { } }
    public static event Action<string, int> onDownloadProgressedEvent { add { } remove { } }
    public static event Action<string, string> onDownloadFailedEvent { add { } remove { } }
    public static event Action<string, string> onDownloadCompletedEventString { add { } remove { } }

    static Unibiller()
    {
        Host.Resetting += () =>
        {
            Initialised = false;
            AllPurchasableItems = new PurchasableItem[0];
            purchaseCounts.Clear();
            onBillerReady = null;
            onTransactionsRestored = null;
            onPurchaseFailed = null;
            onPurchaseCompleteEvent = null;
        };
    }

    public static bool Initialised { get; private set; }

    public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

    public static void Initialise()
    {
        List<PurchasableItem> items = new List<PurchasableItem>();
        TextAsset inventory = Resources.Load<TextAsset>("unibillInventory.json");
        using (JsonDocument doc = JsonDocument.Parse(inventory.text))
            foreach (JsonElement e in doc.RootElement.GetProperty("purchasableItems").EnumerateArray())
                items.Add(new PurchasableItem
                {
                    Id = e.GetProperty("id").GetString(),
                    name = e.GetProperty("name").GetString(),
                    PurchaseType = Enum.Parse<PurchaseType>(e.GetProperty("purchaseType").GetString())
                });
        AllPurchasableItems = items.ToArray();
        Initialised = true;
        Raise(() => onBillerReady?.Invoke(UnibillState.SUCCESS));
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        return Array.Find(AllPurchasableItems, item => item.Id == id);
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        purchaseCounts.TryGetValue(item.Id, out int count);
        return count;
    }

    public static void initiatePurchase(string id)
    {
        PurchasableItem item = GetPurchasableItemById(id);
        if (item == null)
        {
            Debug.LogError("Unibill: unknown purchasable item " + id);
            return;
        }
        Debug.Log("Unibill: purchase of " + id + " failed, not paid (stand-in)");
        Raise(() => onPurchaseFailed?.Invoke(item));
    }

    public static void restoreTransactions()
    {
        Debug.Log("Unibill: restore, nothing owned (stand-in)");
        Raise(() => onTransactionsRestored?.Invoke(true));
    }

    static void Raise(Action message)
    {
        try { message(); }
        catch (Exception ex) { Debug.LogException(ex); }
    }
}

namespace Unibill.Impl
{
    public static class Util
    {
        public static string ReadAllText(string path) { return File.ReadAllText(path); }
    }
}
