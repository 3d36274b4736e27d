/*
 * A cell in the car-buying strip shows its car's icon, lock overlay and gift badge. On click it
 * tweens the scroller so that this cell sits at centerNumber, and when the tween finishes it
 * reports its car index to the garage.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class BuyCarItemView : EnhancedScrollerCellView
{
	private GameDataEditor.GDECarData _data;
	
	public Image view ;
	
	public GameObject lockObj ;

	public GameObject giftImage;
	
	public Garage garage;
	
	public int number ;
	
	private int _number ;

	public void SetData(GameDataEditor.GDECarData data){
		_data = data;
		RefreshCellView ();
	}

	public override void RefreshCellView(){
		SetLock (!_data.isunlcok);

		// The icon file is the car's number plus one, so number 0 loads Icon/CarIcons/1.
		view.overrideSprite = Resources.Load <Sprite> ("Icon/CarIcons/" + (_data.number+1));
		view.SetNativeSize ();

		if(_data.buycarneedrealmoney == "gift")
		{
			giftImage.SetActive(true);
		}
		else
		{
			giftImage.SetActive(false);
		}
	}

	public void SetLock(bool isLock = true){
		lockObj.SetActive (isLock);
	}

	public void OnClick(){
		// Subtracting centerNumber puts this cell at the centre slot. A negative result wraps by
		// the cell count: dataIndex 1, centerNumber 2 and 15 cells give -1 + 15 = 14.
		int jumpIndex = dataIndex - parentEnhancedScroller.centerNumber;

		if(jumpIndex < 0)
		{	
			jumpIndex = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
		}
		
		// The index is stored here for JumpOver, which runs after the 0.2 s tween.
		_number = number;
		parentEnhancedScroller.JumpToDataIndex (jumpIndex, 0f, 0f, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
	}

	public void JumpOver(){
		garage.BuyCarDragEnd (_number);
	}
}
