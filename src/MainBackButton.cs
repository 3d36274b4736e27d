/*
 * Back button that steps back one level per click. It pops the top widget if there is one,
 * otherwise hides the level and scene panel if it is shown, otherwise calls
 * ChangeScene.StartChange with backSceneName and 2f. Clicks within clickMinInterval real-time
 * seconds of the last accepted click are ignored. Each accepted click posts SetAllUnchoosed so the
 * top bar buttons clear.
 */
using System;
using UnityEngine;
using Random = System.Random;
using UnityEngine.UI;
using milaTor.Widget;

public class MainBackButton : MonoBehaviour
{
	public Button backButton;
	public string backSceneName = "Cover";

	public float clickMinInterval = 1f;
	public float lastClickTime = -1f;

	void Start()
	{
		backButton.onClick.AddListener (OnBackClick);
	}
	void Reset()
	{
		backButton = GetComponent<Button> ();
	}

	void OnDestroy()
	{
		backButton.onClick.RemoveListener(OnBackClick);
	}

	public void OnBackClick()
	{
		// Starting lastClickTime at -1 lets the first click through whenever clickMinInterval is
		// at most 1 second.
		if (Time.realtimeSinceStartup - lastClickTime < clickMinInterval) {
			Debug.LogError ("Ignore Double Click");
			return;
		}
		lastClickTime = Time.realtimeSinceStartup;
	    

        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.Pop(true);
        }
		else if (LevelAndScenePanelControl.instance.isShow) {
			LevelAndScenePanelControl.instance.Hide ();
		}
		else {
			Debug.Log("Back To Cover!!");
			ChangeScene.StartChange(backSceneName, 2f);
		}

		NotificationCenter.DefaultCenter.PostNotification (this, "SetAllUnchoosed");
	}


}
