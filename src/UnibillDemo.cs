/*
 * Keeps one persistent billing listener alive across scenes, attaches logging and forwarding
 * handlers to Unibiller's events, then starts Unibiller. Successful purchases and restores are
 * passed on to SDKManager.Instance(), while the other callbacks only log.
 */
using UnityEngine;
using System;
using Unibill.Impl;
using System.IO;

/// <summary>
/// This script demonstrates how to initialise Unibill. It should be attached to a GameObject active in your initial scene.
/// This class demonstrates
/// 1. How to initialise and register for callbacks.
/// 2. How the restore process works.
/// </summary>
[AddComponentMenu("Unibill/UnibillDemo")]
public class UnibillDemo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
       // A second copy, for example from loading the first scene again, destroys itself at once,
       // so the handlers are attached only once.
       if(instance)
        {
		    DestroyImmediate(gameObject);
            return;
        }

        instance = this;
        
        DontDestroyOnLoad(gameObject);
        
       // Without the inventory resource, the object is deactivated and Unibiller is never
       // initialised.
       if(Resources.Load("unibillInventory.json") == null) {
            Debug.LogError("You must define your purchasable inventory within the inventory editor!");
            gameObject.SetActive(false);
            return;
        }

        // All handlers are attached before Initialise, so callbacks raised during initialisation
        // are not missed.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseDeferred += onDeferred;

		Unibiller.onDownloadProgressedEvent += delegate(string item, int download_progress) {
			Debug.Log (item + " " + download_progress);
		};
		Unibiller.onDownloadFailedEvent += delegate(string arg1, string arg2) {
			Debug.LogError (arg2);
		};
		Unibiller.onDownloadCompletedEventString += delegate(string obj, string dir) {
			Debug.Log("Completed download: " + obj);
			// Lists every file in the download directory and prints the text of those whose names
			// end in "txt" and that are shorter than 10000 bytes.
			foreach(FileInfo fi in new DirectoryInfo(dir).GetFiles()) {
				Debug.Log (fi.Name);
				if(fi.Name.EndsWith ("txt") && fi.Length < 10000) {
					Debug.Log (Util.ReadAllText(fi.FullName));
				}
			}
		};

        Unibiller.Initialise();
	}
	
    void onBillerReady(UnibillState state) {
        Debug.Log("onBillerReady:" + state);
    }

    void onTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");

        SDKManager.Instance().onTransactionsRestoredEvent(success);
    }

    /// <summary>
    /// This will be called after a call to Unibiller.initiatePurchase().
    /// </summary>
    void onPurchased(PurchaseEvent e)
    {
        // SDKManager is notified before the item, receipt and purchase count are logged.
        SDKManager.Instance().OnBuy();

        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);

        Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
    }

    void onCancelled(PurchasableItem item)    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    void onDeferred(PurchasableItem item)    {
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

    void onFailed(PurchasableItem item)    {
        Debug.Log("Purchase failed: " + item.Id);
    }

    /// <summary>
    /// Set by the first Start that runs, and null until then.
    /// </summary>
    private static UnibillDemo instance = null;
    public static UnibillDemo Instance {
        get {
            return instance;
        }
    }
}
