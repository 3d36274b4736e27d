/*
 * Plain value record for one ad banner: identifiers, store link, icon and image sources, featured
 * flag and message.
 */
using UnityEngine;

public struct AdBannerData
{
    public string BundleID;
    public string Name;
    public string MarketLink;
    public string IconURL;
    public string ImageURL;
    public int AdID;
    public bool IsFeatured;
    public string Message;
}
