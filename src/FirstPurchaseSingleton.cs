/*
 * A persistent single instance that decides whether first-purchase entry points are shown and
 * grants a one-time reward after the first purchase. The first instance to run Start survives
 * scene loads, and later copies destroy themselves before subscribing. One second after each
 * completed Unibiller purchase it checks the reward and re-checks every active
 * FirstPurchaseCheckButton. instance stays null until that first Start.
 */
using UnityEngine;
using DG.Tweening;
using milaTor.Widget;
using UnityEngine.Events;

public class FirstPurchaseSingleton : MonoBehaviour {
    public UnityEvent firstShowAction = new UnityEvent();
    public int requireLevelCount = 3;
    static FirstPurchaseSingleton _instance = null;

    public static FirstPurchaseSingleton instance
    {
        get
        {
            return _instance;
        }
    }

    [ContextMenu("CheckButtonState")]
	public bool CheckButtonState()
    {
        // The result is true only with at least requireLevelCount levels played and no purchases.
        // For example, 2 levels gives false, 3 levels with 0 purchases gives true, and 5 levels
        // with 1 purchase gives false.
        bool state = false;
        //检查是否显示
        if (RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
        {
            state = false;
        }
        else
        {
            state = true;
        }

        if (state == true)
        {
            if(SDKManager.Instance().TotalPurchaseCount() != 0)
            {
                state = false;
            }
        }

        Debug.Log(GetType() + " --> Check State : " + state);
        return state;
    }

    void Start()
    {
        if(_instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            Unibiller.onPurchaseCompleteEvent += onPurchased;
        }
    }

    void onPurchased(PurchaseEvent e)
    {
        DOVirtual.DelayedCall(1.0f, ()=>{
            CheckFirstShowAction();
            FirstPurchaseCheckButton.CheckAllButtonState();
        });
    }

    public void CheckFirstShowAction()
    {
        // The FirstPurchaseReward preference is set to 1 after granting, so later purchases on the
        // same device skip the reward.
        if (PlayerPrefs.GetInt("FirstPurchaseReward", 0) == 0)
        {
            if (SDKManager.Instance().TotalPurchaseCount() != 0)
            {
                GetFirstPurchaseReward();
                PlayerPrefs.SetInt("FirstPurchaseReward", 1);
            }
        }
    }

    public void GetFirstPurchaseReward()
    {
        // After 0.5 s the tip panel is pushed and firstShowAction fires right away, while PlayAnim
        // waits a further second.
        DOVirtual.DelayedCall(0.5f, () => {
            wSingleton<WidgetManager>.Instance.Push(WidgetName.FirstPuechaseTipPanel, true, false, false);
            FirstPurchaseTipW widget = wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel) as FirstPurchaseTipW ;
            DOVirtual.DelayedCall(1.0f, () => {
                widget.PlayAnim();
            });
            if (firstShowAction != null)
            {
                firstShowAction.Invoke();
            }
        });
    }
}
