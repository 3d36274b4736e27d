/*
 * Forwards banner lock and unlock requests for its own GameObject, or for a given one, to
 * SDKManager. When the auto flags are set, it does so as the object is enabled or disabled.
 */
using UnityEngine;

public class BannerToggler : MonoBehaviour {

    public bool autoLockBanner;
    public bool autoUnLockBanner;

    void Start () {
	
	}

    public void OnEnable()
    {
        if (autoLockBanner)
        {
            LockBanner();
        }
    }

    public void OnDisable()
    {
        if (autoUnLockBanner)
        {
            UnLockBanner();
        }
    }

    public void LockBanner()
    {
        LockBanner(gameObject);
    }

    public void UnLockBanner()
    {
        UnLockBanner(gameObject);
    }

    public void LockBanner(GameObject item)
    {
        SDKManager.LockBanner(item);
    }

    public void UnLockBanner(GameObject item)
    {
        SDKManager.UnLockBanner(item);
    }
}
