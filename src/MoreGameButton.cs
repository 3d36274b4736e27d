/*
 * Opens the more-games page through SDKManager on pointer release, passing whether to show the
 * publisher page and an analytics keyword. The static OpenMoreGames is also used by the house ad
 * panel fallback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoreGameButton : MonoBehaviour, IPointerUpHandler {


    public bool showPublisherPage = false;

    public string analyticsKeyWord = string.Empty;
    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        OpenMoreGames(showPublisherPage, analyticsKeyWord);
    }
    #endregion

    public static void OpenMoreGames(bool publisherPageFlag , string keyWrod = "")
    {
        SDKManager.Instance().OpenMoreGames(publisherPageFlag , keyWrod);
    }
}
