/*
 * Feeds an EnhancedScroller with the garage's car list repeated dataNumberMuti times in a row, and
 * each cell's number is its position within one copy. Start makes this component the scroller's
 * delegate and then fills the list once. freshData rebuilds the same list in place and redraws the
 * visible cells. JumpTo scrolls to a car by its index.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate{
	private SmallList<GameDataEditor.GDECarData> _data;
	
	public EnhancedScroller scroller ;
	public EnhancedScrollerCellView cellViewPrefab ;
	public Garage garage;
	public float CellViewSize = 113f;

	// Use this for initialization
	void Start () {
		scroller.Delegate = this;
		LoadData();
	}

	public void JumpTo(int item_i){
		if (_data != null) {
			// The target index lands in the second copy, offset by two. For example, with 5 cars
			// and dataNumberMuti 3 there are 15 entries, so JumpTo(1) goes to 1 - 2 + 5 = 4.
			scroller.JumpToDataIndex(item_i - 2 + _data.Count/scroller.dataNumberMuti);
		}
	}
	
	private void LoadData(){
		// This guard means the list is built only once, whether Start or Init calls first.
		if (_data == null) {
			_data = new SmallList<GameDataEditor.GDECarData> ();
			for (int i = 0; i < scroller.dataNumberMuti; i++) {
				for (int j = 0; j < garage.cars.Count; j++) {
					_data.Add (garage.cars [j]);
				}
			}
			scroller.ReloadData ();
		}
	}
	public void Init()
	{
	    if (_data == null)
	    {
	        LoadData();
	    }
	}
	public void freshData()
	{
		if (_data != null) {
			_data.Clear();
			for (int i = 0; i < scroller.dataNumberMuti; i++) {
				for (int j = 0; j < garage.cars.Count; j++) {
					_data.Add (garage.cars [j]);
				}
			}
		}
		// Visible cells redraw from the car objects they already hold, so unlock changes on those
		// cars show without a ReloadData.
		scroller.RefreshActiveCellViews ();
	}
	
	public int GetNumberOfCells(EnhancedScroller scroller) {
		return _data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex){
		return CellViewSize;
	}
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex){
		BuyCarItemView cellView = scroller.GetCellView (cellViewPrefab) as BuyCarItemView;
		// The car index is dataIndex modulo the size of one copy. With 15 entries and
		// dataNumberMuti 3, dataIndex 7 gives 7 % 5 = 2.
		cellView.name = "Cell_" + dataIndex + "_" + dataIndex % (_data.Count/scroller.dataNumberMuti);

		cellView.number = dataIndex % (_data.Count/scroller.dataNumberMuti);

		cellView.parentEnhancedScroller = scroller;
		cellView.garage = garage;
		cellView.SetData (_data [dataIndex]);
		return cellView;
	}
}
