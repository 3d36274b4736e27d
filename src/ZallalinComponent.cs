/*
 * Base for components that ZallalinSDK notifies after data refreshes, purchases and rewarded
 * videos; every callback is an empty virtual, so subclasses override only what they need.
 */
using UnityEngine;

public class ZallalinComponent : MonoBehaviour 
{
	public virtual void FreashData()
	{		
	}
	
	public virtual void TwPostSucceeded ()
	{		
	}
	
	public virtual void FBPostSucceeded ()
	{		
	}
	
	public virtual void BuySucceeded ()
	{
	}
	public virtual void OnUnityVideoAdCompleted()
	{		
	}
}
