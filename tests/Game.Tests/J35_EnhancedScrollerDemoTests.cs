/*
 * A controller in the test acts as the scroller's delegate, the way the super simple demo wires
 * it. It reports the row count and a fixed cell size and builds cells from a prefab. The test
 * checks that each data entry's text reaches a cell, in order.
 */
using System.Collections.Generic;
using System.Linq;
using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J35_EnhancedScrollerDemoTests
{
    // The super simple demo's controller as its scene holds it: it hands its data to the scroller.
    class Controller : MonoBehaviour, IEnhancedScrollerDelegate
    {
        public EnhancedScroller scroller;
        public CellView cellViewPrefab;
        public List<Data> data = new List<Data>();

        void Start()
        {
            // The delegate is attached only in Start, so the scroller has none until the first
            // frame has run.
            scroller.Delegate = this;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return data.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell reports the same size of 100.
            return 100f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Cells come from the scroller from the shared prefab, and each is filled with the
            // entry at dataIndex before it is returned.
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
            cellView.SetData(data[dataIndex]);
            return cellView;
        }
    }

    [Fact]
    public void J35_TheSuperSimpleDemoFillsACellPerDataEntry()
    {
        Host.Reset();
        CellView cell = GarageScene.Make<CellView>("CellView");
        cell.someTextText = GarageScene.Make<Text>("Text", cell);
        cell.gameObject.SetActive(false);
        Controller controller = GarageScene.Make<Controller>("Controller");
        controller.scroller = GarageScene.Make<EnhancedScroller>("Scroller");
        controller.cellViewPrefab = cell;
        for (int i = 0; i < 4; i++) controller.data.Add(new Data { someText = "Row " + i });
        Host.Frame();
        // The first frame runs Start and attaches the delegate; the second gives the scroller a
        // frame with the delegate in place before the cells are read.
        Host.Frame();

        CellView[] cells = GarageScene.Cells<CellView>(controller.scroller);
        Assert.Equal(new[] { "Row 0", "Row 1", "Row 2", "Row 3" }, cells.Select(c => c.someTextText.text));
    }
}
