/*
 * Shows or hides its own GameObject based on FirstPurchaseSingleton.CheckButtonState. The check
 * runs 0.5 s after Start and again whenever CheckAllButtonState is called.
 */
using UnityEngine;
using DG.Tweening;

public class FirstPurchaseCheckButton : MonoBehaviour {
    void Start (){
        DOVirtual.DelayedCall(0.5f, ()=>{
            CheckButtonState();
        });
    }
	public void CheckButtonState()
    {
        bool State = false;
    
        State = FirstPurchaseSingleton.instance.CheckButtonState();

        this.gameObject.SetActive(State);
    }

    public static void CheckAllButtonState()
    {
        // FindObjectsOfType returns only active objects, so a button hidden by an earlier check is
        // not re-evaluated here.
        FirstPurchaseCheckButton[] CheckButtons = FindObjectsOfType<FirstPurchaseCheckButton>();

        foreach (FirstPurchaseCheckButton button in CheckButtons)
        {
            button.CheckButtonState();
        }

    }
}
