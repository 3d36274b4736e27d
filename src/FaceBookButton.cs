/*
 * Opens the Facebook target through SDKManager when a pointer is released on this object, or when
 * OpenFacebook is called statically.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FaceBookButton : MonoBehaviour, IPointerUpHandler
{
    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        OpenFacebook();
    }
    #endregion

    public static void OpenFacebook()
    {
        SDKManager.Instance().OpenFacebook();
    }
}
