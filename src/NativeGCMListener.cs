/*
 * Bridges the native push-notification agent to the game. On Awake it keeps one listener object
 * alive and creates the NativeGCM singleton; on Start it initialises that singleton with the
 * sender id from vg_interstitial and asks for device registration. While enabled, its handlers are
 * subscribed to the static NativeGCMAgent events. When registration succeeds, the returned id is
 * sent to the house-ads server together with the bundle id and the device's unique identifier.
 * Every other event only writes to the log when _debug is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NativeGCMListener : MonoBehaviour
{
	/// <summary>
	/// Gates only the logging in the handlers; the registration upload in OnDeviceRegistered runs
	/// whatever its value.
	/// </summary>
	private bool _debug = true;	

	/// <summary>
	/// Static, so it is shared by every listener instance, and passed by reference so
	/// NativeGCMAgent.RetainGameObject can read and change it.
	/// </summary>
	private static bool _instanceFound = false;
	void Awake()
	{		
		NativeGCMAgent.RetainGameObject(ref _instanceFound, this.gameObject);
		
		// The returned instance is discarded; calling it in Awake means the singleton already
		// exists when Start calls Init on it.
		NativeGCM.Instance ();
	}
	
	void Start()
	{
		// Init takes an array of sender ids; here it holds exactly one, filled from
		// vg_interstitial.GAndroidPushNotId before the call.
		string [] gAndroidPushNotId = {string.Empty};
		gAndroidPushNotId [0] = vg_interstitial.GAndroidPushNotId;
		Debug.Log("startup " + gAndroidPushNotId [0]);
		NativeGCM.Instance ().Init (gAndroidPushNotId, true, vg_interstitial.houseadslink); // `init` Should be called only once. Make sure of it.
		// RegisterDevice must follow Init; its outcome arrives later through OnDeviceRegistered or
		// OnFailedToRegisterDevice, not as a return value.
		NativeGCM.Instance ().RegisterDevice ();

	}
	
	void OnEnable()
	{
		NativeGCMAgent.OnDeviceRegistered += OnDeviceRegistered;
		NativeGCMAgent.OnFailedToRegisterDevice += OnFailedToRegisterDevice;
		
		NativeGCMAgent.OnDeviceUnregistered += OnDeviceUnregistered;
		NativeGCMAgent.OnFailedToUnregisterDevice += OnFailedToUnregisterDevice;
		
		NativeGCMAgent.OnMessageSentToCloud += OnMessageSentToCloud;
		NativeGCMAgent.OnFailedToSendMessageToCloud += OnFailedToSendMessageToCloud;
		
		NativeGCMAgent.OnDeviceRegistrationIdPosted += OnDeviceRegistrationIdPosted;
		NativeGCMAgent.OnFailedToPostDeviceRegistrationId += OnFailedToPostDeviceRegistrationId;
		
		NativeGCMAgent.OnNotificationReceived += OnNotificationReceived;				
	}
	
	void OnDisable()
	{
		// Each removal mirrors an addition in OnEnable; without them the static events would keep
		// calling this component after it is disabled or destroyed.
		NativeGCMAgent.OnDeviceRegistered -= OnDeviceRegistered;
		NativeGCMAgent.OnFailedToRegisterDevice -= OnFailedToRegisterDevice;
		
		NativeGCMAgent.OnDeviceUnregistered -= OnDeviceUnregistered;
		NativeGCMAgent.OnFailedToUnregisterDevice -= OnFailedToUnregisterDevice;
		
		NativeGCMAgent.OnMessageSentToCloud -= OnMessageSentToCloud;
		NativeGCMAgent.OnFailedToSendMessageToCloud -= OnFailedToSendMessageToCloud;
		
		NativeGCMAgent.OnDeviceRegistrationIdPosted -= OnDeviceRegistrationIdPosted;
		NativeGCMAgent.OnFailedToPostDeviceRegistrationId -= OnFailedToPostDeviceRegistrationId;		
		
		NativeGCMAgent.OnNotificationReceived -= OnNotificationReceived;
	}
	
	private void OnDeviceRegistered(string registrationId)
	{
		// The upload starts before the log line and does not depend on _debug.
		StartCoroutine (savecodenow(registrationId));
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnDeviceRegistered fired. registrationId -> " + registrationId);
		}		
	}
	
	IEnumerator savecodenow(string code)
	{
		
		// Sends a GET request to androidpush.php under the house-ads link, with the registration
		// id, bundle id and device unique identifier as query parameters; after the yield the
		// response is not read.
		WWW www=new WWW(vg_interstitial.houseadslink+"/androidpush.php?savedevicecode="+code+"&bid="+vg_interstitial.GBundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier);    
		yield return www; 
	}

	private void OnFailedToRegisterDevice(string err)
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnFailedToRegisterDevice fired. Error -> " + err);
		}		
	}
	
	private void OnDeviceUnregistered()
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnDeviceUnregistered fired.");
		}		
	}
	
	private void OnFailedToUnregisterDevice(string err)
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnFailedToUnregisterDevice fired. Error -> " + err);
		}		
	}
	
	private void OnMessageSentToCloud(string msgId)
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnMessageSentToCloud fired. msgId -> " + msgId);
		}		
	}
	
	private void OnFailedToSendMessageToCloud(string msgId, string err)
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnFailedToSendMessageToCloud fired. msgId -> " + msgId + ", Error -> " + err);
		}		
	}
	
	private void OnDeviceRegistrationIdPosted(string registrationId, string response)
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnDeviceRegistrationIdPosted fired. registrationId -> " + registrationId + ", response -> " + response);
		}		
	}
	
	private void OnFailedToPostDeviceRegistrationId(string registrationId, string err)
	{
		if(_debug)
		{
			Debug.Log(this.GetType().ToString() + "::OnFailedToPostDeviceRegistrationId fired. registrationId -> " + registrationId + ", Error -> " + err);
		}		
	}

	private void OnNotificationReceived(Dictionary<string, string> notification)
	{
		
		if(_debug)
		{
			
			Debug.Log(this.GetType().ToString() + "::OnNotificationReceived fired. notification.fields -> " + notification.Count);
			// The keys are copied into a list so they can be walked by index, and pairs whose key
			// or value is null are skipped, so only complete entries reach the log.
			List<string> k = new List<string> (notification.Keys); 
			for (int i=0; i<k.Count; i++)
			{
				string key = k[i]; 
				if (key == null)
					continue;
				string val = notification[key];
				if (val == null)
					continue;					
				
				Debug.Log("notification[\"" + key + "\"] -> " + val);	
			}				
		}
	}
}
