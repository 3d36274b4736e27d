/*
 * When the pointer is released on this object, plays a click sound and asks SDKManager to open the
 * game's rating page.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 评价脚本
/// </summary>
public class RateShowScrpit : MonoBehaviour, IPointerUpHandler {
    public void OnPointerUp(PointerEventData eventData)
    {

        DarkTonic.MasterAudio.MasterAudio.PlaySound("Menu_Click01");
        SDKManager.Instance().ShowGameRatePage();
    }
}
