/*
 * Holds publisher identifiers and social links set in the Inspector and opens them as URLs.
 */
using UnityEngine;

/// <summary> 开发者发布信息 </summary>
public class PublisherInfos : MonoBehaviour {

    public string AndroidPublisherID;
    public string AndroidPublisherName;

    /// <summary> The publiser identifier. </summary>
    public string iOSPubliserID;

    public string facebookWebsiteLink;
    public string twitterWebsiteLink;

    public void GoToPublisherPage()
    {
        string publisherURL = string.Empty;

        // A non-empty Android ID opens the Play Store developer page. Otherwise a market search by
        // publisher name is used, and it is built even when the name is empty.
        if (!string.IsNullOrEmpty(AndroidPublisherID)) {
            publisherURL = "https://play.google.com/store/apps/dev?id=" + AndroidPublisherID;
        } else {
            publisherURL = "market://search?q=pub:" + AndroidPublisherName;
        }
        Debug.Log("Publisher Page:" + publisherURL);
        Application.OpenURL(publisherURL);
    }

    public void OpenFacebookWebsite()
    {
        Application.OpenURL(facebookWebsiteLink);
    }

    public void OpenTwitterWebsite()
    {
        Application.OpenURL(twitterWebsiteLink);
    }
}
