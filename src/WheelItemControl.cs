/*
 * Builds a repeating scroller list from the wheel_list of garage.cars[garage.nowCar], repeated
 * dataNumberMuti times, and shows it in CarItemsView cells. Start sets the delegate and loads
 * data. FreshView rebuilds the existing list after the current car changes. Each cell's number is
 * its index within one copy of the wheel list.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

public class WheelItemControl : MonoBehaviour, IEnhancedScrollerDelegate{
	private SmallList<GDEItemData> _data;
	
	public EnhancedScroller scroller ;
	public EnhancedScrollerCellView cellViewPrefab ;
	public Garage garage;
	public float CellViewSize = 113f;
	
	// Use this for initialization
	void Start () {
		scroller.Delegate = this;
		LoadData();
	}
	
	private void LoadData(){
		_data = new SmallList<GDEItemData> ();
		for (int i = 0; i < scroller.dataNumberMuti; i++) {
			for (int j = 0; j < garage.cars [garage.nowCar].wheel_list.Count; j++) {
				_data.Add (garage.cars [garage.nowCar].wheel_list [j]);
			}
		}
		scroller.ReloadData ();
	}
	
	public void JumpTo(int item_i){
		if (_data != null) {
			// With 6 wheels and dataNumberMuti 2 there are 12 entries, so JumpTo(3) goes to 3 - 2
			// + 6 = 7.
			scroller.JumpToDataIndex(item_i - 2 + _data.Count/scroller.dataNumberMuti);
		}
	}
	
	public void FreshView(bool reloadData = false){
		if (_data != null) {
			_data.Clear();
			for (int i = 0; i < scroller.dataNumberMuti; i++) {
				for (int j = 0; j < garage.cars [garage.nowCar].wheel_list.Count; j++) {
					_data.Add (garage.cars [garage.nowCar].wheel_list [j]);
				}
			}
		}
		
		// Pass true when the wheel count changes, so the scroller asks for the cell count and
		// layout again.
		if (reloadData)
			scroller.ReloadData ();
		
		scroller.RefreshActiveCellViews ();
	}
	
	public int GetNumberOfCells(EnhancedScroller scroller) {
		return _data.Count;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex){
		return CellViewSize;
	}
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex){
		CarItemsView cellView = scroller.GetCellView (cellViewPrefab) as CarItemsView;
		cellView.name = "Cell_" + dataIndex + "_" + dataIndex % (_data.Count/scroller.dataNumberMuti);
		
		// With 12 entries and dataNumberMuti 2, dataIndex 8 maps to wheel 8 % 6 = 2.
		cellView.number = dataIndex % (_data.Count/scroller.dataNumberMuti);
		
		cellView.parentEnhancedScroller = scroller;
		cellView.garage = garage;
		cellView.SetData (_data [dataIndex]);
		return cellView;
	}
}
