/*
 * Shows a first-purchase reward button only to players who have completed enough levels and have
 * made no purchase. The first time the button becomes visible, it fires a one-time action, and
 * that state is saved in PlayerPrefs across launches.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class FirstPurchaseRewardButton : MonoBehaviour {


    public int requireLevelCount = 3;

    public UnityEvent firstShowAction = new UnityEvent();
    // Use this for initialization
    void Start () {
        DOVirtual.DelayedCall(0.5f, () => { CheckButtonState(); });
    }

    void Update()
    {
    }

    #region Check Reward Button State
    [ContextMenu("CheckButtonState")]
    public bool CheckButtonState()
    {
        bool state = false;

        // Example: with requireLevelCount 3, two completed levels hide the button, while three
        // levels and a purchase count of zero show it.
        if (RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
        {
            state = false;
        }
        else
        {
            state = true;
        }
        if (state)
        {
            if (SDKManager.Instance().TotalPurchaseCount() != 0)
            {
                state = false;
            }
        }
        Debug.Log(GetType().ToString() + " --> Check State : " + state);
        gameObject.SetActive(state);
        if (state)
        {
            CheckFirstShowAction();
        }
        return state;
    }

    public void CheckFirstShowAction()
    {
        // The key stays 1 after the first show, so firstShowAction runs once on a device until the
        // key is deleted.
        if (PlayerPrefs.GetInt("FirstPurchaseReward",0) == 0)
        {
            if (firstShowAction != null)
            {
                firstShowAction.Invoke();
            }
            PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        }
    }

    public static void CheckAllButtonState()
    {
        FirstPurchaseRewardButton[] targetButtons = FindObjectsOfType<FirstPurchaseRewardButton>();
        for (int i = 0; i < targetButtons.Length; i++)
        {
            targetButtons[i].CheckButtonState();
        }
    }
    #endregion
}
