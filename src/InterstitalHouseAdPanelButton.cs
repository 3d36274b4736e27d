/*
 * On pointer release, opens the house ad panel with the keyword and fallback options set on this
 * component, passing no close callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InterstitalHouseAdPanelButton : MonoBehaviour, IPointerUpHandler
{
    public bool showPublisherPage =false;
    public string analyticsKeyWord = string.Empty;
    public bool showMoreGamesWhileNoReady = true;

    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        InterstitalHouseAdPanel.Show(analyticsKeyWord, null, showMoreGamesWhileNoReady, showPublisherPage);
    }
    #endregion
}
