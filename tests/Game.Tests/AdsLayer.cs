using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Host.Reset starts the engine anew; the ads layer also keeps state in statics, which a new start
// of the game clears as well.
static class AdsLayer
{
    public static void Fresh()
    {
        Set(typeof(IronSourceAdsManagers), "firstInit", true);
        Set(typeof(IronSourceAdsManagers), "isBannerWantShowNow", false);
        Set(typeof(IronSourceAdsManagers), "bannerLoaded", false);
        Set(typeof(IronSourceAdsManagers), "preBannerShowOptions", new BannerShowOptions());
        Set(typeof(SDKBannerAdComponent), "hasInitAdmob", false);
    }

    static void Set(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    // The menus' house-ad panel as a scene holds it: the panel, its root and the image.
    public static InterstitalHouseAdPanel HouseAdPanel()
    {
        InterstitalHouseAdPanel panel = new GameObject("HouseAdPanel").AddComponent<InterstitalHouseAdPanel>();
        panel.itemRoot = new GameObject("ItemRoot");
        panel.itemRoot.transform.SetParent(panel.transform);
        panel.newGamePanelImage = new GameObject("Image").AddComponent<Image>();
        panel.newGamePanelImage.transform.SetParent(panel.itemRoot.transform);
        return panel;
    }
}
