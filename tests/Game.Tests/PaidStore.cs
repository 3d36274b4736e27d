using System;
using System.Collections.Generic;
using System.Reflection;

// Test code alone: the store reports a completed purchase of the item, as a paid store would. The
// billing stand-in answers unpaid; this reaches its purchase counts and its event by reflection.
static class PaidStore
{
    const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;

    public static void CompletePurchase(string id)
    {
        PurchasableItem item = Unibiller.GetPurchasableItemById(id);
        Dictionary<string, int> counts = (Dictionary<string, int>)typeof(Unibiller).GetField("purchaseCounts", Static).GetValue(null);
        counts[id] = Unibiller.GetPurchaseCount(item) + 1;
        PurchaseEvent e = new PurchaseEvent { PurchasedItem = item, Receipt = "test receipt " + id };
        ((Action<PurchaseEvent>)typeof(Unibiller).GetField("onPurchaseCompleteEvent", Static).GetValue(null))?.Invoke(e);
    }
}
