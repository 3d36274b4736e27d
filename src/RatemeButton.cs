/*
 * Opens the game's rating page through SDKManager on pointer release, or via the static
 * ShowGameRatePage.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RatemeButton : MonoBehaviour , IPointerUpHandler {
    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        ShowGameRatePage();
    }

    #endregion

    public static void ShowGameRatePage()
    {
        SDKManager.Instance().ShowGameRatePage();
    }
}
