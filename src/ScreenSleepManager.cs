/*
 * Keeps the screen awake while the app has focus and returns the timeout to the system setting on
 * pause, focus loss or quit. One instance survives scene loads, and the two serialized flags gate
 * the awake and restore halves separately.
 */
using UnityEngine;

public class ScreenSleepManager : MonoBehaviour
{
	[SerializeField] private bool disableScreenSleepWhenFocuson = true;
	[SerializeField] private bool enableScreenSlepWhenQuit = true; 

	private static ScreenSleepManager _instance = null;

	/// <summary>
	/// Runs when the component is added or reset in the editor, naming the object after the type.
	/// </summary>
	private void Reset()
	{
		gameObject.name = typeof(ScreenSleepManager).ToString();
	}

	private void Start()
	{
		// Later copies destroy their whole GameObject, so nothing else should share that object.
		if (_instance != null)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			SetScreenNeverSleep();
		}
		else
		{
			SetScreenSleepWithSystemSetting(); 
		}
		Debug.Log("OnApplicationPause : " + pauseStatus + " Sleep Time Out " + Screen.sleepTimeout);
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus)
		{
			SetScreenNeverSleep();
		}
		else
		{
			SetScreenSleepWithSystemSetting(); 
		}
		Debug.Log("OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout);
	}

	private void OnApplicationQuit()
	{
		SetScreenSleepWithSystemSetting(); 
		Debug.Log("OnApplicationQuit :  Sleep Time Out " + Screen.sleepTimeout);
	}


	public void SetScreenNeverSleep()
	{
		if (disableScreenSleepWhenFocuson)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}

	public void SetScreenSleepWithSystemSetting()
	{
		if (enableScreenSlepWhenQuit)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
}
