using UnityEngine;
using milaTor.Widget;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Opens the shop panel on release, but only while the interstitial-ad flag is on; when the flag is
/// off, Start greys the button to half brightness.
/// </summary>
public class RemoveAdButton : MonoBehaviour,IPointerUpHandler {
    public void OnPointerUp(PointerEventData eventData)
    {
        if (SDKManager.Instance().isAdmobInterstitialOpen)
        {
            WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
        }
    }

	// Use this for initialization
	void Start () {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1);
        }
	}
}
