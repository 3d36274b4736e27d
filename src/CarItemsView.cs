/*
 * One cell type serves both the paint and wheel scrollers, and type decides between tinting the
 * image with paintcolor and loading an icon sprite. Clicking an unlocked item closes the info
 * window. Clicking a locked one opens a dialog priced at the item's money, whose answers come back
 * through the BuyYes and WatchBuyOk names. Every click then posts ChangeColor or ChangeWheel.
 * OnClick_Jump centres the cell, and JumpOver passes the index to the garage.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using GameDataEditor;

public class CarItemsView : EnhancedScrollerCellView
{
	public enum ItemType{
		wheel,
		paint,
	}
	public GDEItemData _data;

	public Image view ;

	public GameObject lockObj ;

	public ItemType type;

	public Garage garage;

	public int number ;

	private int _number ;

	public void SetData(GDEItemData data){
		_data = data;
		RefreshCellView ();
	}

	public override void RefreshCellView(){
		SetLock (!_data.isunlcok);
		
		if (type == ItemType.paint) {
			
			view.color = _data.paintcolor;
		} else {
			view.overrideSprite = Resources.Load <Sprite> ("Icon/" + _data.icon);
			view.SetNativeSize ();
		}
	}

	public void SetLock(bool isLock = true){
		lockObj.SetActive (isLock);
	}

	public void OnClick(){
		if (_data.isunlcok) {
						InfoWindowsCtrl.CloseInfo ();
				} else {
			switch(type)
			{
			case ItemType.paint:
				// The last two arguments name the private methods below. The dialog calls them by
				// name on this gameObject.
				InfoWindowsCtrl.AddWatchADInfo(this.gameObject, "Do you wanna unlock this paint?",_data.money.ToString(),"BuyYes","WatchBuyOk");
				break;
			default:
				InfoWindowsCtrl.AddWatchADInfo(this.gameObject, "Do you wanna unlock this tyre?",_data.money.ToString(),"BuyYes","WatchBuyOk");
				break;
			}
		}

		ChangeData ();
	}
	
	private void ChangeData()
	{
		if(type == ItemType.paint)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
		}
		
		if(type == ItemType.wheel)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
		}
	}
	
	
	private void WatchBuyOk()
	{
		// This ad path unlocks the item without touching the player's money.
		_data.isunlcok = true;
		SetLock(false);
		ChangeData ();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
	}

	private void BuyYes()
	{
		// Money is deducted only when it covers the price. With 500 cash and a price of 300, the
		// item unlocks and 200 remains. Otherwise a shop offer opens, with GoShop as its callback.
		if(Main.Sington().GetUserData().money >= _data.money)
		{
			Main.Sington().GetUserData().money -= _data.money;
			_data.isunlcok = true;
			SetLock(false);
			ChangeData ();
			DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
		}
		else
		{
			InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?" ,"GoShop",false,"OnClick",string.Empty);
		}
	}

	private void GoShop()
	{
		milaTor.Widget.wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(milaTor.Widget.WidgetName.ShopPanle, true, false, false, false);
	}

	public void OnClick_Jump(){
		// This uses the same centring and wrap as the buy-car cell: dataIndex 0, centerNumber 2
		// and 12 cells give -2 + 12 = 10.
		int jumpIndex = dataIndex - parentEnhancedScroller.centerNumber;

		if(jumpIndex < 0)
		{	
			jumpIndex = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
		}
		
		_number = number;
		parentEnhancedScroller.JumpToDataIndex (jumpIndex, 0f, 0f, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
	}
	
	public void JumpOver(){
		// Only the garage handler that matches this cell's type receives the index.
		if (type == ItemType.paint) {
			garage.PaintDragEnd (_number);
		}
		if (type == ItemType.wheel) {
			garage.WheelDragEnd (_number);
		}
	}
}
