/*
 * Opens a link when the player taps a native notification. While enabled, it listens to
 * NativeNotificationAgent.OnNotificationClicked and acts on the notification's "action" and
 * "actioninfo" fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class NativeNotificationListener : MonoBehaviour {	
	public bool debug=true;
	private static bool _instanceFound = false;
	void Awake()
	{		
		NativeNotificationAgent.RetainGameObject(ref _instanceFound, this.gameObject);
	}
	
	void OnEnable()
	{
		NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
	}
	
	void OnDisable()
	{
		NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
	}
	
	private void OnNotificationClicked(Dictionary<string, string> notification)
	{
		// Both keys must be present; otherwise the click is ignored.
		if (!notification.ContainsKey("action") || !notification.ContainsKey("actioninfo"))
		{
			return;
		}
		if (notification ["action"] == "opengame")
		{
			Application.OpenURL("market://details?id="+notification ["actioninfo"]);
		}
		
		if (notification ["action"] == "openurl")
		{		
			Application.OpenURL(notification ["actioninfo"]);			
		}
		
	}			
}
