/*
 * Restores previous purchases through SDKManager on pointer release; when hideButtonOnAndroid is
 * set, Start deactivates the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestorePurchaseButton : MonoBehaviour ,IPointerUpHandler {

    public bool hideButtonOnAndroid = true;

    public void Start()
    {
        if (hideButtonOnAndroid)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SDKManager.Instance().RestoreTransactions();
    }
}
