/*
 * Base class with empty virtual hooks for refresh, social posts, purchases and rewarded ads, so
 * subclasses override only the callbacks they need.
 */
using UnityEngine;

public class SDKComponent : MonoBehaviour {





    public virtual void FreashData()
    {
    }

    #region Twitter推送的成功回调
    public virtual void TwPostSucceeded()
    {
    }
    #endregion

    #region Facebook推送的成功回调
    public virtual void FBPostSucceeded()
    {
    }
    #endregion

    #region 购买的成功回调
    public virtual void BuySucceeded()
    {
    }
    #endregion

    #region 激励广告看完成功回调
    public virtual void OnRewardAdCompleted()
    {
    }
    #endregion
}
