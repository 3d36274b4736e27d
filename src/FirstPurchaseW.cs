/*
 * First-purchase panel widget whose only behavior is calling DestroyWidget when destroyed.
 */
using milaTor.Widget;
using UnityEngine;
using DG.Tweening;

public class FirstPurchaseW : Widget {
	
	
	protected override void Awake()
	{
		
		
		
	}

	void Start () {

	}
	
    void OnDestroy()
    {
        DestroyWidget();
    }

}
